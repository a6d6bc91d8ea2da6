/*
 * Fills a non-component pool in one call through pre-fill, fill and post-fill phases, then marks
 * it ready; the IsReady check stops a second fill from firing the ready callback again.
 */
namespace BridaFen.Common.ObjectPool {
  public abstract class ThreeStepObjectPool<PoolType> : IndependentObjectPool<PoolType> where PoolType : class, new() {
    protected ThreeStepObjectPool() {
    }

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
  }
}
