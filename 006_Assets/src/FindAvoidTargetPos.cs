using System.Collections.Generic;
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Same search as FindAttackPos, but the result is turned into a point away from the nearest rival.
/// </summary>
public class FindAvoidTargetPos : Conditional
{
    public SharedVector3 TargetPosition;

    private HeroBaseController _controller;
    private float _maxRange = 11;
    
    public override void OnAwake()
    {
        _controller = GetComponent<HeroBaseController>();
    }

    // Use this for initialization
    public override void OnStart()
    {
        base.OnStart();
    }

    // Update is called once per frame
    public override TaskStatus OnUpdate()
    {
        List<HeroBaseController> others = HeroManager.Instance.GetOthers(_controller.UID);

        // With no rival closer than 11 units, TargetPosition keeps its old value and the flee
        // point below is built from it.
        float minDis = 11;

        Vector3 pos = transform.position;
        float distance = Vector3.Distance(Vector3.zero, pos);
        if (distance > _maxRange - 3)
        {
            TargetPosition = Vector3.zero;
            return TaskStatus.Success;
        }

        foreach (var other in others)
        {
            float dis = Vector2.Distance((Vector2)other.transform.position, (Vector2)_controller.transform.position);
            if (dis < minDis)
            {
                minDis = dis;
                TargetPosition = other.transform.position;
            }
        }

        // The result is the vector from the rival to this hero, not a world position: hero at
        // (3,0) and rival at (1,0) give (2,0).
        TargetPosition = _controller.transform.position - TargetPosition.Value;
        return TaskStatus.Success;

    }
}
