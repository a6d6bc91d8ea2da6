/*
 * Fills a pool across several frames by running a pre-fill, a fill and a post-fill phase inside
 * one coroutine, with a yielded frame between phases. Only after all three does it set IsReady,
 * which fires the ready callbacks. Until then CheckReady fails, so GetObject returns null while
 * the pool is still filling.
 */
using System.Collections;

namespace BridaFen.Common.ObjectPool.Async {
  public abstract class AsyncObjectPool<PoolType> : ObjectPool<PoolType> where PoolType : class, new() {
    protected AsyncObjectPool() {
    }

    #region PoolInterface

    protected override void executeFillPool() {
      StartCoroutine(startFillPool());
    }

    #endregion

    private IEnumerator startFillPool() {
      yield return null;
      IEnumerator enumerator = preFillPool();

      while(enumerator.MoveNext()) {
        yield return enumerator.Current;
      }

      yield return null;
      enumerator = fillPool();

      while(enumerator.MoveNext()) {
        yield return enumerator.Current;
      }

      yield return null;
      enumerator = postFillPool();

      while(enumerator.MoveNext()) {
        yield return enumerator.Current;
      }

      yield return null;

      if(!IsReady) {
        IsReady = true;
      }

      yield return null;
    }

    protected virtual IEnumerator preFillPool() {
      yield break;
    }

    protected virtual IEnumerator fillPool() {
      // Each element is followed by a yield, so a capacity of 10 spreads creation over at least 10
      // frames.
      for(int i = 0; i < capacity; ++i) {
        addElement(false);
        yield return null;
      }
    }

    protected virtual IEnumerator postFillPool() {
      yield break;
    }
  }
}
