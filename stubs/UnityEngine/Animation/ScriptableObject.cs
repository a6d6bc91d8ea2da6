// Part of the engine stand-in: ScriptableObject, an asset made in code; CreateInstance calls its Awake and OnEnable
// (one that a registered resource's builder makes, once the builder has set its inspector values, as Unity loads one).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        static readonly List<ScriptableObject> s_Building = new List<ScriptableObject>();

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            if (Engine.BuildingAsset) s_Building.Add(instance);
            else instance.Wake();
            return instance;
        }

        /// <summary>The assets that the resource's builder made wake (Engine.BuildAsset calls it at its end).</summary>
        internal static void AssetBuilt()
        {
            var built = s_Building.ToArray();
            s_Building.Clear();
            foreach (var asset in built) asset.Wake();
        }

        void Wake()
        {
            Message("Awake");
            Message("OnEnable");
        }

        void Message(string methodName)
        {
            for (var t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(this, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }
    }
}
