using UnityEngine;

namespace BridaFen.Concurrency.Unity
{
    /// <summary>
    /// Makes contexts that run their coroutines in Unity's player loop, on components of one game
    /// object; a context ends with that object.
    /// </summary>
    public class UnityConcurrencyContextFactory : IConcurrencyContextFactory
    {
        private readonly GameObject _host;

        public UnityConcurrencyContextFactory(GameObject host)
        {
            if (host == null)
                throw new System.ArgumentNullException("host");
            _host = host;
        }

        /// <summary>
        /// Each context is a component of its own on the host, so disposing one stops only its
        /// coroutines.
        /// </summary>
        public IConcurrencyContext Create(string name)
        {
            var context = _host.AddComponent<UnityConcurrencyContext>();
            context.Name = name;
            return context;
        }
    }
}
