/*
 * Keeps a set of reusable objects without any engine component. InitPool stores the size and calls
 * the subclass's executeFillPool, which creates elements through addElement and createObject and
 * then sets IsReady. GetObject finds a free wrapper by a round-robin scan, marks it in use and
 * runs processAskedObject, then the get action. ReturnObject finds the wrapper through refDict,
 * clears its flag and runs processReturnedObject, then the return action. listPool gives the scan
 * order and refDict the lookup from object to wrapper, so both must hold the same elements.
 * Refusals such as a second InitPool are written to the console, not thrown.
 */
using System;
using System.Collections.Generic;

namespace BridaFen.Common.ObjectPool {
  public abstract class IndependentObjectPool<PoolType> where PoolType : class {
    /// <summary>
    /// Slot of the last element handed out; the scan starts one past it, so on a fresh pool of 3
    /// the first GetObject returns slot 1.
    /// </summary>
    protected int currentIndex = 0;
    protected int currentInUse = 0;
    /// <summary>
    /// Counts the elements added beyond the initial fill by auto-growth.
    /// </summary>
    protected int currentOverLimit = 0;
    protected System.Action myCallback = null;

    protected int capacity = 0;
    protected bool autoIncreasePool;

    protected object myListLock = new object();

    private bool _ready = false;

    protected List<ObjectPoolWrap<PoolType>> listPool = new List<ObjectPoolWrap<PoolType>>();
    protected Dictionary<PoolType, ObjectPoolWrap<PoolType>> refDict = new Dictionary<PoolType, ObjectPoolWrap<PoolType>>();

    private Action<PoolType> onGetAction;
    private Action<PoolType> onReturnAction;

    protected abstract void executeFillPool();

    protected abstract PoolType createObject();

    public IndependentObjectPool() {
    }

    public void InitPool() {
      InitPool(capacity);
    }

    public void InitPool(int max) {
      if(!IsReady) {
        this.capacity = max;
        // Reserving the list's space up front avoids regrowth while the fill adds capacity
        // elements.
        listPool.Capacity = capacity;
        executeFillPool();
      } else {
        Console.WriteLine(">>>ObjectPool<" + typeof(PoolType).Name + ">.InitPool:: Pool is already initiated");
      }
    }

    public void SetReadyCallback(System.Action callback) {
      // Only the first callback is kept; later calls are ignored while one is set.
      if(myCallback == null) {
        myCallback = callback;
      }
    }

    public void SetOnGetAction(Action<PoolType> onGet) {
      this.onGetAction = onGet;
    }

    public void SetOnReturnAction(Action<PoolType> onReturn) {
      this.onReturnAction = onReturn;
    }

    public int Capacity {
      get { return capacity; }
      set {
        if(!IsReady) {
          capacity = value;
        } else {
          Console.WriteLine(">>>ObjectPool<" + typeof(PoolType).Name + ">.SetCapacity:: Capacity already set");
        }
      }
    }


    public int ObjectsCreated {
      get { return listPool.Count; }
    }

    public bool IsReady {
      get { return _ready; }
      protected set {
        _ready = value;
        // The callback runs on every set of IsReady, not only the first, so the fill code checks
        // IsReady before setting it.
        if(null != myCallback) {
          myCallback();
        }
      }
    }

    public int ElementsUsed {
      get { return currentInUse; }
    }

    public bool AutoIncreasePool {
      get { return autoIncreasePool; }
      set { autoIncreasePool = value; }
    }

    public int OverLimitCount {
      get { return currentOverLimit; }
    }

    protected ObjectPoolWrap<PoolType> addElement(bool lockList) {
      ObjectPoolWrap<PoolType> newType = new ObjectPoolWrap<PoolType>(createObject());

      // The fill runs without the lock because GetObject refuses until IsReady; growth during
      // GetObject passes true.
      if(lockList) {
        lock(myListLock) {
          listPool.Add(newType);
          refDict.Add(newType.ContainedObject, newType);
        }
      } else {
        listPool.Add(newType);
        refDict.Add(newType.ContainedObject, newType);
      }

      return newType;
    }

    public PoolType GetObject() {
      if(!CheckReady()) {
        return null;
      } else {
        ObjectPoolWrap<PoolType> element = getFirstAvailable();

        if(null == element) {
          return null;
        }

        // The flag is set before the hooks run, so a scan started from a hook skips this element.
        element.InUse = true;
        processAskedObject(element.ContainedObject);

        if(null != onGetAction) {
          onGetAction(element.ContainedObject);
        }

        currentInUse++;

        return element.ContainedObject;
      }
    }

    public bool ReturnObject(PoolType data) {
      if(!CheckReady()) {
        return false;
      }

      lock(myListLock) {
        // Only objects created by this pool are in refDict; anything else falls through to the
        // console message and false.
        if(refDict.ContainsKey(data)) {
          refDict[data].InUse = false;

          processReturnedObject(data);

          if(null != onReturnAction) {
            onReturnAction(data);
          }

          currentInUse--;

          return true;
        }
      }

      Console.WriteLine(">>>ObjectPool<" + typeof(PoolType).Name + ">.ReturnObject:: Element not from this Pool");
      return false;
    }

    public bool IsFromThisPool(PoolType data) {
      if(refDict.ContainsKey(data)) {
        return true;
      }

      return false;
    }

    public void ApplyAllPool(System.Action<PoolType> action) {
      for(int i = 0; i < listPool.Count; i++) {
        action(listPool[i].ContainedObject);
      }
    }

    public void ApplyAllPool(System.Action<PoolType> action, bool inUseObjects) {
      for(int i = 0; i < listPool.Count; i++) {
        if(listPool[i].InUse == inUseObjects) {
          action(listPool[i].ContainedObject);
        }
      }
    }

    /// <summary>
    /// Searches round-robin from the slot after the last one handed out, so use is spread over the
    /// elements. The starting slot itself is checked last, so it is never re-checked in one scan.
    /// </summary>
    protected ObjectPoolWrap<PoolType> getFirstAvailable() {
      lock(myListLock) {
        if(capacity > 0) {
          // With capacity 4 and currentIndex 1 the scan checks 2, 3, 0 and then 1. Capacity also
          // bounds the listPool indexes, which holds because growth raises capacity and adds one
          // element together.
          int tmpIndex = (currentIndex + 1) % capacity;

          while(currentIndex != tmpIndex) {
            if(!listPool[tmpIndex].InUse) {
              currentIndex = tmpIndex;
              return listPool[tmpIndex];
            }

            tmpIndex = (tmpIndex + 1) % capacity;
          }

          if(!listPool[currentIndex].InUse) {
            return listPool[currentIndex];
          }
        }
      }

      // Growth happens after the lock is released. The new element takes index capacity-1 and is
      // returned directly, so currentIndex does not move to it.
      if(autoIncreasePool) {
        Console.WriteLine(">>>ObjectPool<" + typeof(PoolType).Name + ">.getFirstAvailable:: Increasing capacity since all elements are in Use => " + (capacity + 1));
        capacity++;
        currentOverLimit++;
        return addElement(true);
      }

      Console.WriteLine(">>>ObjectPool<" + typeof(PoolType).Name + ">.getFirstAvailable:: No available objects in the pool.");

      return null;
    }

    protected bool CheckReady() {
      if(!IsReady) {
        Console.WriteLine(">>>ObjectPool<" + typeof(PoolType).Name + ">.CheckReady:: Pool is not ready");
        return false;
      }

      return true;
    }

    protected virtual void processAskedObject(PoolType asked) {
    }

    protected virtual void processReturnedObject(PoolType returned) {
    }
  }
}
