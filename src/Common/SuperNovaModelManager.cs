using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BridaFen.Common
{
    /// <summary>
    /// Keeps one shared model of each type. Every Set counts as a change, the same object stored
    /// again too, since models are often changed in place. A model is also found by name: the name
    /// of its type, ignoring case, as the server names the models of its JSON patches.
    /// </summary>
    public class SuperNovaModelManager : ISupernovaModelHandler
    {
        static SuperNovaModelManager _instance;

        readonly Dictionary<Type, object> _models = new Dictionary<Type, object>();
        readonly Dictionary<Type, int> _versions = new Dictionary<Type, int>();

        public static SuperNovaModelManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SuperNovaModelManager();
                }
                return _instance;
            }
        }

        public void Set<T>(T model) where T : class
        {
            Set(model, typeof(T));
        }

        public void Set(object model, Type type)
        {
            _models[type] = model;
            int version;
            _versions.TryGetValue(type, out version);
            _versions[type] = version + 1;
        }

        /// <summary>
        /// Null when no model of the type was stored.
        /// </summary>
        public T Get<T>() where T : class
        {
            object model;
            return _models.TryGetValue(typeof(T), out model) ? model as T : null;
        }

        public object Get(string name, out Type type)
        {
            type = _models.Keys.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
            return type == null ? null : _models[type];
        }

        /// <summary>
        /// Reports the stored model at once when there is one, then after each change, checking every
        /// pollDelay seconds. Runs until the coroutine is stopped.
        /// </summary>
        public IEnumerator OnChange<T>(float pollDelay, Action<T> onChange) where T : class
        {
            int seen = 0;
            while (true)
            {
                int version;
                _versions.TryGetValue(typeof(T), out version);
                if (version != seen)
                {
                    seen = version;
                    var model = Get<T>();
                    if (model != null && onChange != null)
                    {
                        onChange(model);
                    }
                }
                yield return new WaitForSeconds(pollDelay);
            }
        }
    }
}
