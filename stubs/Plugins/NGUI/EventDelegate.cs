// Stand-in of NGUI's EventDelegate (Tasharen Entertainment), written from the calls in src/; not NGUI's code.
// A call to make: either a callback given in code, or a method named on a target script, as a scene sets it up
// (target and methodName are serialized, so Instantiate copies them). Two delegates are equal when they have
// equal callbacks, or the same target and method name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;

    [NonSerialized]
    private Callback callback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    // Calls the callback, or else the target's method of that name (any access, no parameters).
    public bool Execute()
    {
        if (callback != null)
        {
            callback();
            return true;
        }
        if (target == null || string.IsNullOrEmpty(methodName))
        {
            return false;
        }
        MethodInfo method = FindMethod(target.GetType(), methodName);
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
            return false;
        }
        try
        {
            method.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    // Executes each delegate of the list in turn; a delegate may remove itself or others from the list meanwhile.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count)
                {
                    break;
                }
                if (list[i] != del)
                {
                    continue;
                }
            }
            i++;
        }
    }

    private static MethodInfo FindMethod(Type type, string name)
    {
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition)
                {
                    return m;
                }
            }
        }
        return null;
    }

    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null)
        {
            return false;
        }
        if (callback != null || other.callback != null)
        {
            return Equals(callback, other.callback);
        }
        return target == other.target && methodName == other.methodName;
    }

    public override int GetHashCode()
    {
        return callback != null ? callback.Method.GetHashCode() : (methodName ?? "").GetHashCode();
    }
}
