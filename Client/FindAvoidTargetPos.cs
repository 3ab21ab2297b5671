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

        // With no rival closer than 11 units, the flee point below is this hero's own position.
        float minDis = 11;
        Vector3 rivalPos = _controller.transform.position;

        Vector3 pos = transform.position;
        float distance = Vector3.Distance(Vector3.zero, pos);
        if (distance > _maxRange - 3)
        {
            TargetPosition.Value = Vector3.zero;
            return TaskStatus.Success;
        }

        foreach (var other in others)
        {
            float dis = Vector2.Distance((Vector2)other.transform.position, (Vector2)_controller.transform.position);
            if (dis < minDis)
            {
                minDis = dis;
                rivalPos = other.transform.position;
            }
        }

        // The result is a world position on the far side of this hero from the rival: hero at
        // (3,0) and rival at (1,0) give (5,0).
        TargetPosition.Value = _controller.transform.position + (_controller.transform.position - rivalPos);
        return TaskStatus.Success;

    }
}
