/*
 * Stack held in a LinkedList whose last node is the top, paired with a dictionary from each item
 * to its node. The dictionary makes Contains and removing any item constant-time, so items can be
 * taken from the middle as well as popped from the top. Items serve as dictionary keys, so each
 * must be unique and non-null.
 */
using System;
using System.Collections.Generic;

namespace BridaFen.MVP.Common
{
    public class LinkedStack<T>
    {
        private LinkedList<T> _linkedList;
        private Dictionary<T, LinkedListNode<T>> _referenceDictionary;

        public LinkedStack()
        {
            _linkedList = new LinkedList<T>();
            _referenceDictionary = new Dictionary<T, LinkedListNode<T>>();
        }

        public int Count
        {
            get { return _linkedList.Count; }
        }

        public void Clear()
        {
            _linkedList.Clear ();
            _referenceDictionary.Clear ();
        }

        /// <summary>
        /// Copies the items bottom to top: index 0 is the oldest push and the last element is the
        /// one Peek returns.
        /// </summary>
        public List<T> GetList()
        {
            List<T> list = new List<T> ();

            for (var node = _linkedList.First; node != null; node = node.Next)
            {
                list.Add (node.Value);
            }

            return list;
        }

        public bool Contains(T item)
        {
            return _referenceDictionary.ContainsKey (item);
        }

        public bool ContainsInside(Func<T, bool> validCondition)
        {
            for (var node = _linkedList.First; node != null; node = node.Next)
            {
                if (validCondition.Invoke (node.Value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Dictionary.Add throws if the item is already in the stack.
        /// </summary>
        public void Push(T item)
        {
            var linkedListNode = _linkedList.AddLast (item);

            _referenceDictionary.Add (item, linkedListNode);
        }

        /// <summary>
        /// Pop and Peek both throw on an empty stack, so check Count first.
        /// </summary>
        public T Pop()
        {
            var node = _linkedList.Last;

            _linkedList.RemoveLast ();

            _referenceDictionary.Remove (node.Value);

            return node.Value;
        }

        /// <summary>
        /// Removes the given item wherever it sits and returns false, changing nothing, if it is
        /// absent. Example: push A, B, C, then Pop(B) leaves A, C with C still on top.
        /// </summary>
        public bool Pop(T item)
        {
            if (!_referenceDictionary.ContainsKey (item))
            {
                return false;
            }

            var node = _referenceDictionary [item];

            _linkedList.Remove (node);
            _referenceDictionary.Remove (item);

            return true;
        }

        public void Remove(Func<T, bool> removeCondition)
        {
            var node = _linkedList.First;
            while (node!=null)
            {
                if (removeCondition.Invoke(node.Value))
                {
                    var removeNode = node;
                    // Move on before removing, because LinkedList.Remove clears the removed node's
                    // Next link and the walk would end early.
                    node = node.Next;

                    _referenceDictionary.Remove (removeNode.Value);

                    _linkedList.Remove (removeNode);
                }
                else
                {
                    node = node.Next;
                }
            }
        }

        public T Peek()
        {
            return _linkedList.Last.Value;
        }
    }
}
