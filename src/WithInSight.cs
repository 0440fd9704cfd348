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
    private GameObject[] possibleTargets;    // The tagged objects, kept on awake

    public override void OnAwake()
    {
        base.OnAwake();
        possibleTargets = GameObject.FindGameObjectsWithTag(targetTag);
    }

    public override TaskStatus OnUpdate()
    {
        // The first target less than half the view angle away from the agent's forward is stored.
        for (int i = 0; i < possibleTargets.Length; i++)
        {
            Vector3 direction = possibleTargets[i].transform.position - transform.position;
            if (Vector3.Angle(direction, transform.forward) < fieldOfViewAngle * 0.5f)
            {
                target.Value = possibleTargets[i].transform;
                return TaskStatus.Success;
            }
        }
        return TaskStatus.Failure;
    }
}
