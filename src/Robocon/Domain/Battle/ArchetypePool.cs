using System;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle
{
    /// <summary>
    /// A pool of clones of one archetype. It starts with size clones; when they are all out, an
    /// auto-increasing pool doubles, and any other pool throws.
    /// </summary>
    public class ArchetypePool<T> where T : class, ICloneable
    {
        private readonly T _archetype;
        private readonly bool _autoIncrease;
        private readonly Stack<T> _free;

        public ArchetypePool(T archetype, int size, bool autoIncrease)
        {
            if (archetype == null)
                throw new ArgumentNullException("archetype");
            if (size < 0)
                throw new ArgumentOutOfRangeException("size");
            _archetype = archetype;
            _autoIncrease = autoIncrease;
            _free = new Stack<T>(size);
            Resize(size);
        }

        /// <summary>
        /// Clones made so far, handed out or not.
        /// </summary>
        public int Size { get; private set; }

        public T GetObject()
        {
            if (_free.Count == 0)
            {
                if (!_autoIncrease)
                    throw new InvalidOperationException(string.Format("The pool of {0} is empty!", _archetype));
                Resize(Math.Max(1, Size * 2));
            }
            return _free.Pop();
        }

        /// <summary>
        /// Takes back a clone that GetObject handed out.
        /// </summary>
        public void Return(T item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            _free.Push(item);
        }

        /// <summary>
        /// Makes clones until the pool has size of them; a pool never shrinks.
        /// </summary>
        public void Resize(int size)
        {
            while (Size < size)
            {
                _free.Push((T)_archetype.Clone());
                Size++;
            }
        }
    }
}
