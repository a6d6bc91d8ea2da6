using System;
using BridaFen.Common.ObjectPool.Async;
using BridaFen.Common.ObjectPool.Sync;
using BridaFen.Common.Singleton;
using BridaFen.NativeMemoryStat;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    public class CommonTests : IDisposable
    {
        public CommonTests() { Engine.Reset(); }

        public void Dispose() { Engine.Reset(); }

        [Fact]
        public void Singleton_IsMadeOnFirstUseAndGoneAfterDestroyAll()
        {
            Assert.False(MemoryMonitor.IsInstantiated());
            var first = MemoryMonitor.instance;
            Assert.Same(first, MemoryMonitor.instance);
            Assert.NotNull(GameObject.Find("-MemoryMonitor"));

            SingletonManager.DestroyAll();
            Engine.RunFrame();

            Assert.False(MemoryMonitor.IsInstantiated());
            Assert.True(first == null);
            Assert.NotSame(first, MemoryMonitor.instance);
        }

        static GameObject Prefab()
        {
            var prefab = new GameObject("Card");
            prefab.SetActive(false);
            return prefab;
        }

        [Fact]
        public void SyncPool_HandsBackAReturnedObjectAgain()
        {
            var pool = new GameObject("pool").AddComponent<GameObjectSyncPool>();
            pool.Prefab = Prefab();
            pool.InitPool(1);

            var card = pool.GetObject();
            Assert.True(card.activeSelf);
            Assert.Equal("-[1]Card", card.name);
            card.transform.SetParent(null);

            Assert.True(pool.ReturnObject(card));
            Assert.False(card.activeSelf);
            Assert.Same(pool.transform, card.transform.parent);
            Assert.Same(card, pool.GetObject());
        }

        [Fact]
        public void AsyncPool_FillsOverFramesThroughItsCoroutineChain()
        {
            var host = new GameObject("pool");
            host.SetActive(false);
            var pool = host.AddComponent<GameObjectAsyncPool>();
            pool.Prefab = Prefab();
            pool.capacity = 3;
            pool.autoInit = true;
            bool ready = false;
            pool.SubscribeOnReady(() => ready = true);
            host.SetActive(true);

            Assert.False(pool.IsReady);
            Engine.RunFrames(3);
            Assert.False(ready);
            Assert.True(Engine.RunUntil(() => ready, 20));
            Assert.Equal(3, pool.ObjectsCreated);
            Assert.Equal(3, host.transform.childCount);
        }
    }
}
