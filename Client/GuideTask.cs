/*
 * Defines guide steps as tasks that test a completion condition on each CheckTaskStatus call and
 * raise OnTaskFinish when the condition holds. The base check does nothing, and each subclass
 * reads its inputs from the two untyped content fields, whose expected types differ by subclass.
 */
using System;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

internal class GuideTask
{
    public GuideType Type;
    public object TaskContent2;
    public object TaskContent1;
    public event Action OnTaskFinish;

    public virtual void CheckTaskStatus()
    {

    }

    public void HandleTaskFinish()
    {
        if (OnTaskFinish != null)
            OnTaskFinish();
    }
}

internal class MoveGuideTask : GuideTask
{
    public override void CheckTaskStatus()
    {
        var firstPos = (this.TaskContent1 as GameObject).transform.position;
        var secondPos = (this.TaskContent2 as GameObject).transform.position;
        // Vector2.Distance drops the z of both positions, so only the XY gap counts; the event
        // fires again on every check that stays within 2 units.
        if(Vector2.Distance(firstPos, secondPos) < 2)
        {
            HandleTaskFinish();
        }
    }
}

internal class MoveCameraTask : GuideTask
{
    public override void CheckTaskStatus()
    {
        var firstPos = (this.TaskContent1 as GameObject).transform.position;
        var secondPos = ProCamera2D.Instance.GameCamera.transform.position;
        // The camera's z is ignored too; it counts as arrived within 0.1 units in XY.
        if(Vector2.Distance(secondPos, firstPos) < 0.1f)
        {
            HandleTaskFinish();
        }
    }
}

internal class StarBoxGuideTask : GuideTask
{
    public override void CheckTaskStatus()
    {
        // TaskContent1 holds the target state as a boxed int, and the task ends when the hero's
        // current state, cast to int, equals it.
        int state = (int)this.TaskContent1;
        var controller = this.TaskContent2 as HeroNetController;
        if(state == (int)controller.MyStateMachine.CurrentState)
        {
            HandleTaskFinish();
        }
    }
}

public class GuideProperty
{
    public int MaxStep;
    public System.Action StartFunc;
}
