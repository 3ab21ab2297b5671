using System.Collections.Generic;
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Picks the nearest rival within 11 units as the target, or the origin when this hero is too far
/// out.
/// </summary>
public class FindAttackPos : Conditional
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

        // Rivals 11 units away or more are never chosen; if none is closer, TargetPosition keeps
        // its previous value.
        float minDis = 11;

        Vector3 pos = transform.position;
        float distance = Vector3.Distance(Vector3.zero, pos);
        if (distance > _maxRange - 3)
        {
            TargetPosition.Value = Vector3.zero;
            return TaskStatus.Success;
        }

        foreach (var other in others)
        {
            // Distance is measured in the XY plane only, so depth differences never affect the
            // choice.
            float dis = Vector2.Distance((Vector2)other.transform.position, (Vector2)_controller.transform.position);
            if (dis < minDis)
            {
                minDis = dis;
                TargetPosition.Value = other.transform.position;
            }
        }

        return TaskStatus.Success;

    }
}
