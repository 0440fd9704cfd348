/*
 * Behavior Designer action whose update just returns the base Action result.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class Eat : Action
{

    public override TaskStatus OnUpdate()
    {
        return base.OnUpdate();
    }
}
