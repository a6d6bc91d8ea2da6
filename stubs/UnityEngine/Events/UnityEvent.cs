// Engine stand-in: UnityEvent with runtime listeners and the persistent (inspector-wired) ones, which
// Instantiate copies and points at the copied targets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName = "";
        // The inspector's one static argument, in place of the event's: an int, a bool or an object.
        public bool hasArgument;
        public int intArgument;
        public bool isBool, boolArgument;
        public Object objectArgument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] protected List<Delegate> m_Listeners = new List<Delegate>();

        internal void AddPersistentListener(Object target, string methodName)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        internal void AddPersistentListener(Object target, string methodName, object argument)
        {
            // An argument that is not an int, a bool or an Object, such as a float or a string, is
            // kept here as int 0. Unity's persistent calls also store float and string arguments.
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, hasArgument = true,
                intArgument = argument is int ? (int)argument : 0, isBool = argument is bool, boolArgument = argument is bool && (bool)argument,
                objectArgument = argument as Object });
        }

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        public void RemoveAllListeners() { Listeners.Clear(); }

        protected List<Delegate> Listeners { get { return m_Listeners ?? (m_Listeners = new List<Delegate>()); } }

        protected void InvokeAll(object[] args)
        {
            foreach (var call in m_PersistentCalls.ToList())
            {
                if (call.target == null) continue;
                var callArgs = call.hasArgument ? new object[] { call.objectArgument != null ? call.objectArgument : call.isBool ? call.boolArgument : (object)call.intArgument } : args;
                // The method is matched by name and parameter count only. The overload with the
                // most parameters that fits the argument count is chosen, whatever the parameter
                // types. Unity matches a persistent call by its exact parameter types.
                var method = FindMethod(call.target.GetType(), call.methodName, callArgs.Length);
                if (method != null) method.Invoke(call.target, method.GetParameters().Length == 0 ? new object[0] : callArgs);
            }
            foreach (var listener in Listeners.ToList()) listener.DynamicInvoke(args);
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= argCount)
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) return found;
            }
            return null;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { Listeners.Remove(call); }
        public void Invoke() { InvokeAll(new object[0]); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Listeners.Remove(call); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
    }
}
