/*
 * Behavior Designer action that logs the shared Food value and reports success on every update.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class Sleep : Action
{
    public SharedString Food;//注意不能引用同名的变量类型
    public override TaskStatus OnUpdate()
    {
        Debug.Log("eat: "+Food.GetValue());
        return TaskStatus.Success;
    }
}
