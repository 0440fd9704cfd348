using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Conditional task configured with a view angle in degrees, a target tag and a shared slot for the
/// found target.
/// </summary>
public class WithInSight : Conditional
{
    public float fieldOfViewAngle;          // The field of view angle of the agent (in degrees).
    public string targetTag;                 // Set target tag to find
    public SharedTransform target;          // The variable to store the target

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override TaskStatus OnUpdate()
    {
        return base.OnUpdate();
    }
}
