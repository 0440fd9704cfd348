// Stand-in for the Behavior Designer plug-in (BehaviorDesigner.Runtime), which is not on these
// machines: the task base classes and shared variables that the tasks use. The tree that runs the
// tasks is the caller's.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Success,
        Failure
    }

    public abstract class Task
    {
        /// <summary>The agent's transform.</summary>
        public Transform transform;

        public virtual void OnAwake()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }

    public abstract class Action : Task
    {
    }

    public abstract class Conditional : Task
    {
    }
}

namespace BehaviorDesigner.Runtime
{
    public class SharedString
    {
        public string Value;

        public object GetValue() => Value;
    }

    public class SharedTransform
    {
        public Transform Value;

        public object GetValue() => Value;
    }
}
