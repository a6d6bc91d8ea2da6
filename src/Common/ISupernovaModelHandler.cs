/*
 * Contract storing class-typed models by type, reading them by type or by name with the Type
 * returned, and polling for changes in a coroutine.
 */
using System;
using System.Collections;

namespace BridaFen.Common
{
    public interface ISupernovaModelHandler
    {
        void Set<T>(T model) where T : class;
        void Set(object model, Type type);
        T Get<T>() where T : class;
        object Get(string name, out Type type);
        IEnumerator OnChange<T>(float pollDelay, Action<T> onChange) where T : class;
    }
}
