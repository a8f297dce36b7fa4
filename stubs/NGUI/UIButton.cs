// Stand-in for NGUI (UI library): buttons and the callbacks the scene wires to their clicks.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    /// <summary>
    /// A plain flag here, where NGUI's isEnabled also follows and toggles the button's collider;
    /// NGUI's OnClick also sets UIButton.current, which this stub lacks.
    /// </summary>
    public bool isEnabled { get; set; } = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Sent to the button's GameObject by a click.
    public void OnClick()
    {
        if (!isEnabled)
            return;
        foreach (EventDelegate d in onClick.ToArray())
            d.Execute();
    }
}

[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public object[] parameters = new object[0];

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters)
    {
        this.target = target;
        this.methodName = methodName;
        this.parameters = parameters;
    }

    public void Execute()
    {
        if (target == null)
            return;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = Array.Find(t.GetMethods(flags), x => x.Name == methodName && x.GetParameters().Length == parameters.Length);
            if (m != null)
            {
                try { m.Invoke(target, parameters); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return;
            }
        }
        Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
    }
}
