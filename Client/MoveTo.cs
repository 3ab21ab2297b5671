/*
 * A behavior-tree action that steers the hero toward the shared target by setting its move
 * direction. Beyond 8 units from the origin, it steers back toward the center instead.
 */
using System;
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class MoveTo : BehaviorDesigner.Runtime.Tasks.Action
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
        Vector3 pos = transform.position;
        float distance = Vector3.Distance(Vector3.zero, pos);
        if (distance > _maxRange - 3)
        {
            _controller.TargetMoveDir = (Vector3.zero - transform.position).normalized;
            return TaskStatus.Success;
        }

        if (TargetPosition == null)
        {
            return TaskStatus.Failure;
        }

        // A squared distance under 2 (about 1.41 units) counts as arrival: from (0,0) to (1,1) the
        // result is exactly 2, so the action keeps running.
        if (Vector3.SqrMagnitude(transform.position - TargetPosition.Value) < 2)
        {
            return TaskStatus.Success;
        }

        // The vector is normalized before z is dropped, so any z difference makes the 2D direction
        // shorter than one unit.
        Vector2 dir = (TargetPosition.Value - transform.position).normalized;

        _controller.TargetMoveDir = dir;

        return TaskStatus.Running;
    }
}
