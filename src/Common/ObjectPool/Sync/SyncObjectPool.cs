/*
 * Fills the pool within a single InitPool call by running the pre-fill, fill and post-fill phases
 * in order and then marking it ready, so objects are available as soon as InitPool returns.
 */
namespace BridaFen.Common.ObjectPool.Sync {
  public abstract class SyncObjectPool<PoolType> : ObjectPool<PoolType> where PoolType : class, new() {
    protected SyncObjectPool() {
    }

    #region PoolInterface

    protected override void executeFillPool() {
      preFillPool();
      fillPool();
      postFillPool();

      if(!IsReady) {
        IsReady = true;
      }
    }

    protected virtual void preFillPool() {
    }

    protected virtual void fillPool() {
      for(int i = 0; i < capacity; ++i) {
        addElement(false);
      }
    }

    protected virtual void postFillPool() {
    }

    #endregion
  }
}
