// Stand-in for the Behavior Designer plug-in (BehaviorDesigner.Runtime, .Tasks): the tree component
// and the task base classes; no tree is run. A task's owner is set through its gameObject.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour { }

    public class SharedVector3
    {
        public Vector3 Value;

        public static implicit operator SharedVector3(Vector3 value)
        {
            return new SharedVector3 { Value = value };
        }
    }
}

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    public abstract class Task
    {
        public GameObject gameObject { get; set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public virtual void OnAwake() { }
        public virtual void OnStart() { }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }

    public abstract class Action : Task { }

    public abstract class Conditional : Task { }
}
