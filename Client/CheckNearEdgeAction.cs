/*
 * A behavior-tree check that succeeds and sets the shared target to the world origin once the
 * agent is far from the center.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CheckNearEdgeAction : Conditional
{
    public SharedVector3 TargetPosition;

    private float _maxRange = 11;
    

    public override TaskStatus OnUpdate()
    {
        Vector3 pos = transform.position;
        float distance = Vector3.Distance(Vector3.zero, pos);
        // The limit is 11 - 3 = 8 units from the origin: at 9 units it succeeds; at 5 it fails and
        // leaves TargetPosition unchanged.
        if (distance > _maxRange - 3)
        {
            TargetPosition.Value = Vector3.zero;
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart()
    {
        base.OnStart();
    }


}
