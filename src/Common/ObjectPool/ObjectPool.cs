/*
 * Provides the component-based pool that the sync and async pools derive from, plus the two
 * containers it uses. ReferenceList keeps its entries in a list and indexes each one by key and by
 * value, so an entry can be reached by position, key or value. ObjectPoolWrap pairs a pooled
 * object with its in-use flag. ObjectPool keys a ReferenceList by the pooled object, with the
 * wrapper as value: the scan walks it by position, while ReturnObject finds the wrapper by the
 * object. Subclasses fill it through executeFillPool and createObject, and the IsReady setter
 * signals the end of filling.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace BridaFen.Common.ObjectPool
{
	/// <summary>
	/// An entry of ReferenceList: Index mirrors the entry's position in the list and is rewritten
	/// by UpdateIndex after each removal.
	/// </summary>
	public class KeyValueIndex<K, V>
	{
		public K Key = default(K);
		public V Value = default(V);

		public int Index = 0;

		public KeyValueIndex()
		{
		}
	}

	public class ReferenceList<K, V> where V : class
	{
		public ReferenceList()
		{
			_list = new List<KeyValueIndex<K, V>>();
			_refKey = new Dictionary<K, KeyValueIndex<K, V>>();
			_refValue = new Dictionary<V, KeyValueIndex<K, V>>();
		}

		public int Capacity
		{
			get { return _list.Capacity; }
			set { _list.Capacity = value; }
		}

		public V this[int index]
		{
			get
			{
				return _list[index].Value;
			}
			set
			{
				KeyValueIndex<K, V> pair = _list[index];

				V old = pair.Value;

				// Dropping the old value's mapping first keeps a value that has left the list from
				// still resolving to this entry.
				if (_refValue.ContainsKey(old))
				{
					_refValue.Remove(old);
				}

				pair.Value = value;
				// The new value is mapped through the indexer, so a value already mapped to
				// another entry is redirected here.
				_refValue[value] = _list[index];
			}
		}

		public V this[K key]
		{
			get
			{
				return _refKey[key].Value;
			}
			set
			{
				// Setting an unknown key appends a new entry instead of failing.
				if (!_refKey.ContainsKey(key))
				{
					Add(key, value);
					return;
				}

				KeyValueIndex<K, V> pair = _refKey[key];

				V old = pair.Value;

				if (_refValue.ContainsKey(old))
				{
					_refValue.Remove(old);
				}

				pair.Value = value;
				_refValue[value] = pair;
			}
		}

		public int IndexOf(V value)
		{
			if (!_refValue.ContainsKey(value))
			{
				return -1;
			}

			return _refValue[value].Index;
		}

		public int IndexOf(K key)
		{
			if (!_refKey.ContainsKey(key))
			{
				return -1;
			}

			return _refKey[key].Index;
		}

		public bool ContainsKey(K key)
		{
			return _refKey.ContainsKey(key);
		}

		public bool Contains(V value)
		{
			return _refValue.ContainsKey(value);
		}

		public bool Add(K key, V value)
		{
			// A duplicate key returns false with nothing changed; a duplicate value makes the
			// value map's Add throw.
			if (_refKey.ContainsKey(key))
			{
				return false;
			}

			KeyValueIndex<K, V> vKV = new KeyValueIndex<K, V>();
			vKV.Key = key;
			vKV.Value = value;
			// The new entry's index is the count before adding, so the first entry gets 0.
			vKV.Index = _list.Count;
			_list.Add(vKV);
			_refKey.Add(key, vKV);
			_refValue.Add(value, vKV);
			return true;
		}

		public bool Remove(V value)
		{
			if (!_refValue.ContainsKey(value))
			{
				return false;
			}

			KeyValueIndex<K, V> pair = _refValue[value];

			_list.RemoveAt(pair.Index);
			_refKey.Remove(pair.Key);
			_refValue.Remove(pair.Value);
			// Removal shifts later entries down, so every index is rewritten; with four entries,
			// removing index 1 renumbers the old 2 and 3 as 1 and 2. This makes each removal
			// linear in Count.
			UpdateIndex();
			return true;
		}

		public bool Remove(K key)
		{
			if (!_refKey.ContainsKey(key))
			{
				return false;
			}

			KeyValueIndex<K, V> pair = _refKey[key];

			_list.RemoveAt(pair.Index);
			_refKey.Remove(pair.Key);
			_refValue.Remove(pair.Value);
			UpdateIndex();
			return true;
		}

		public bool RemoveAt(int index)
		{
			if (0 > index || index >= _list.Count)
			{
				return false;
			}

			KeyValueIndex<K, V> pair = _list[index];

			_list.RemoveAt(pair.Index);
			_refKey.Remove(pair.Key);
			_refValue.Remove(pair.Value);
			UpdateIndex();
			return true;
		}

		public int Count
		{
			get { return _list.Count; }
		}

		public void Clear()
		{
			_list.Clear();
			_refKey.Clear();
			_refValue.Clear();
		}

		private void UpdateIndex()
		{
			for (int i = 0; i < _list.Count; ++i)
			{
				KeyValueIndex<K, V> v = _list[i];
				v.Index = i;
			}
		}

		private List<KeyValueIndex<K, V>> _list;
		private Dictionary<K, KeyValueIndex<K, V>> _refKey;
		private Dictionary<V, KeyValueIndex<K, V>> _refValue;
	}


  /// <summary>
  /// Pairs a pooled object with the flag that the scan reads and that GetObject and ReturnObject
  /// write.
  /// </summary>
  public class ObjectPoolWrap<ObjectType> {
    public bool InUse;
    public ObjectType ContainedObject;

    public ObjectPoolWrap(ObjectType reference) {
      InUse = false;
      ContainedObject = reference;
    }
  }

  public abstract class ObjectPool<PoolType> : MonoBehaviour where PoolType : class {
    /// <summary>
    /// Position of the last element handed out; the scan starts one past it, so on a fresh pool the
    /// first object handed out is at position 1, or 0 when capacity is 1.
    /// </summary>
    protected int currentIndex = 0;
    protected int currentInUse = 0;
    protected int currentOverLimit = 0;
    protected System.Action _onReadyCallback = null;
    /// <summary>
    /// Subscribers added through SubscribeOnReady; unlike the single callback, any number can be
    /// added.
    /// </summary>
    protected event System.Action _onReadyEvent;

#region Public members to change behaviour
    /// <summary>
    /// Serialized so the initial size can be set in the inspector; InitPool(int) overwrites it, and
    /// auto-growth raises it by one per extra element.
    /// </summary>
    [SerializeField] public int capacity = 0;
    [SerializeField] public bool autoInit;
    [SerializeField] public bool autoIncreasePool;
    /// <summary>
    /// Read by the subclasses' create and return hooks to decide whether clones are deactivated.
    /// </summary>
    [SerializeField] public bool autoDisableClones = true;
#endregion

#region Private members of the pool
    protected object myListLock = new object();

    private bool _ready = false;

    private Action<PoolType> onGetAction;
    private Action<PoolType> onReturnAction;

    protected ReferenceList<PoolType, ObjectPoolWrap<PoolType>> refDict = new ReferenceList<PoolType, ObjectPoolWrap<PoolType>>();
#endregion

    protected virtual string Name {
      get { return name; }
    }

    protected void Awake() {
      // A zero capacity skips auto-init, so such a pool stays not ready until InitPool is called.
      if (autoInit && capacity != 0)
      {
        InitPool();
      }
    }

    #region FillPoolInterface

    protected abstract void executeFillPool();

    #endregion FillPoolInterface

    #region FactoryInterface

    protected abstract PoolType createObject();

    #endregion FactoryInterface

    /* {public} */
    public void InitPool() {
      InitPool(capacity);
    }

    /* {public} */
    public void InitPool(int max) {
      if (!IsReady)
      {
        this.capacity = max;
                // Reserves room for capacity entries before the fill adds them one by one.
                refDict.Capacity = capacity;
        executeFillPool();
      }
    }

    /* {public} */
    public void SubscribeOnReady(System.Action action)
    {
      this._onReadyEvent += action;

      // Subscribing after the pool is ready runs the action at once, so late subscribers do not
      // miss the signal; the action also stays subscribed for later sets of IsReady.
      if(this._ready && null != action)
      {
        action();
      }
    }

    /* {public} */
    public void UnsubscribeOnReady(System.Action action)
    {
      this._onReadyEvent -= action;
    }

    /* {public} */
    public void SetReadyCallback(System.Action callback)
    {
      // Only the first callback sticks; later calls are ignored while one is set.
      if (_onReadyCallback == null)
      {
        _onReadyCallback = callback;
      }
    }

    /* {public} */
    public void SetOnGetAction(Action<PoolType> onGet)
    {
      this.onGetAction = onGet;
    }

    /* {public} */
    public void SetOnReturnAction(Action<PoolType> onReturn)
    {
      this.onReturnAction = onReturn;
    }
    /* {public} */
    public int Capacity
    {
      get { return capacity; }
      set
      {
        if (!IsReady)
        {
          capacity = value;
        }
      }
    }

    /* {public} */
    /* Get current number of objects in the pool, used or not */
    public int ObjectsCreated
    {
        get { return refDict.Count; }
    }

    /* {public} */
    public bool IsReady
    {
      get { return this._ready; }
      protected set {
        this._ready = value;

        // Both the callback and the event run on every set, which is why the fill code sets
        // IsReady only while it is still false.
        if ( null != this._onReadyCallback )
        {
          this._onReadyCallback();
        }

        if ( null != this._onReadyEvent )
        {
          this._onReadyEvent();
        }
      }
    }

    /* {public} */
    /* Get current number of objects in use */
    public int ElementsUsed
    {
      get { return currentInUse; }
    }


    /* {public} */
    /* Set or get AutoIncreasePool */
    public bool AutoIncreasePool
    {
      get { return autoIncreasePool; }
      set { autoIncreasePool = value;}
    }

    /* {public} */
    /* Get number of items returned because of max size allowed */
    public int OverLimitCount
    {
      get { return currentOverLimit; }
    }

    /* Adds element to the ObjectPool, returns element added */
    protected ObjectPoolWrap<PoolType> addElement(bool lockList)
    {
      ObjectPoolWrap<PoolType> newType = new ObjectPoolWrap<PoolType>(createObject());

            // Filling passes false; growth inside GetObject passes true because it runs outside
            // the scan's lock.
            if (lockList)
            {
                lock (this.myListLock)
                {
                    refDict.Add(newType.ContainedObject, newType);
                }
            }
            else
            {
                refDict.Add(newType.ContainedObject, newType);
            }
      return newType;
    }

    /* {public} */
    /* Gets object reference, returns null if all the pool is in use or IsReady is false */
    public PoolType GetObject()
    {
      if (!CheckReady())
      {
        return null;
      }
      else
      {
        ObjectPoolWrap<PoolType> element = getFirstAvailable();

        if (null==element)
        {
          return null;
        }

        element.InUse = true;

        processAskedObject(element.ContainedObject);
        if (null != onGetAction)
        {
          onGetAction(element.ContainedObject);
        }
        currentInUse++;
        return element.ContainedObject;
      }
    }

    /* {public} */
    /* Returns object to pool, if it isn't from this pool or !IsReady, returns false */
    public bool ReturnObject(PoolType data)
    {
      if (!CheckReady())
      {
        return false;
      }


      lock (this.myListLock)
      {
                // The object itself is the key, so an object from another pool, or one never
                // pooled, returns false with no side effects.
                if (refDict.ContainsKey(data))
        {
                    refDict[data].InUse = false;

          processReturnedObject(data);

          if (null != onReturnAction)
          {
            onReturnAction(data);
          }

          currentInUse--;
          return true;
        }
      }

      return false;
    }

    /* {public} */
    public bool IsFromThisPool(PoolType data)
    {
            if (refDict.ContainsKey(data))
            {
                return true;
            }
      return false;
    }

      /* {public} */
      public void ApplyAllPool(System.Action<PoolType> action)
      {
        // Walks in position order, which is creation order because the pool never removes entries.
        for (int i = 0; i < refDict.Count; i++)
        {
          action(refDict[i].ContainedObject);
        }
      }

      /* {public} */
      public void ApplyAllPool(System.Action<PoolType> action, bool inUseObjects)
      {
        for (int i = 0; i < refDict.Count; i++)
        {
          if(refDict[i].InUse == inUseObjects)
          {
            action(refDict[i].ContainedObject);

          }
        }
      }


    /* Returns first available object, if none are available but autoIncreasePool is true, create a new object */
    /* otherwise return null */
    protected ObjectPoolWrap<PoolType> getFirstAvailable()
    {
      lock (this.myListLock)
      {
                if (this.capacity > 0)
                { 
                    // With capacity 4 and currentIndex 2 the loop checks 3, 0, 1 and finally 2, so
                    // each slot is tried once and the last one handed out comes last.
                    int tmpIndex = (this.currentIndex + 1) % this.capacity;

                    for (int scanned = 0; scanned < this.capacity; ++scanned)
                    {
                        if (!refDict[tmpIndex].InUse)
                        {
                            this.currentIndex = tmpIndex;
                            return refDict[tmpIndex];
                        }

                        tmpIndex = (tmpIndex + 1) % this.capacity;
                    }
                }
      }

      // Growth runs after the lock is released. Capacity rises by one so the modulo scan reaches
      // the new entry next time, and the new wrapper is returned without moving currentIndex.
      if (autoIncreasePool)
      {
        ++capacity;
        currentOverLimit++;
        return addElement(true);
      }

      return null;
    }


    /* Checks ready flag */
    protected bool CheckReady()
    {
      if (!IsReady)
      {
        return false;
      }
      return true;
    }

    #region ObjectInterface

    /* {protected} */
    /* Pre Pool retrieval object process */
    protected virtual void processAskedObject(PoolType asked)
    {
    }

    /* {protected} */
    /* Pre Pool return object process */
    protected virtual void processReturnedObject(PoolType returned)
    {
    }

    #endregion ObjectInterface
  }
}
