/*
 * Tests for several BridaFen helpers that run on the engine classes: the singleton lifecycle, the
 * GameObject pool, the allocation-free number appends on StringBuilder, and DataRef JSON
 * round-trips. Engine.Reset runs before and after every test, so no scene objects or singletons
 * carry over between tests. The pool and singleton tests inspect GameObject state such as names,
 * parents and active flags. The serialization test passes a DataContext through Json.NET's
 * StreamingContext so that DataRef can resolve ids while reading.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using BridaFen.Common.ObjectPool.Async;
using BridaFen.Common.ObjectPool.Sync;
using BridaFen.Common.Singleton;
using BridaFen.FastString;
using BridaFen.NativeMemoryStat;
using BridaFen.Serialization;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    public class CommonTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test and disposes it afterward, so
        /// each test begins and ends with a reset engine.
        /// </summary>
        public CommonTests() { Engine.Reset(); }

        public void Dispose() { Engine.Reset(); }

        [Fact]
        public void Singleton_IsMadeOnFirstUseAndGoneAfterDestroyAll()
        {
            Assert.False(MemoryMonitor.IsInstantiated());
            var first = MemoryMonitor.instance;
            Assert.Same(first, MemoryMonitor.instance);
            // First use also creates a scene object named "-MemoryMonitor", which GameObject.Find
            // can see.
            Assert.NotNull(GameObject.Find("-MemoryMonitor"));

            SingletonManager.DestroyAll();
            // The destruction takes effect only once a frame has run, so the checks below come
            // after RunFrame.
            Engine.RunFrame();

            Assert.False(MemoryMonitor.IsInstantiated());
            // The reference still exists, but the engine's Object equality makes a destroyed
            // object compare equal to null.
            Assert.True(first == null);
            Assert.NotSame(first, MemoryMonitor.instance);
        }

        static GameObject Prefab()
        {
            var prefab = new GameObject("Card");
            // The prefab stays inactive, so the copy is active only because GetObject turned it
            // on.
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
            // The card is detached here so that the next check can show ReturnObject putting it
            // back under the pool.
            card.transform.SetParent(null);

            // Returning the card deactivates it and reparents it to the pool. The next GetObject
            // hands back this same card instead of a new copy.
            Assert.True(pool.ReturnObject(card));
            Assert.False(card.activeSelf);
            Assert.Same(pool.transform, card.transform.parent);
            Assert.Same(card, pool.GetObject());
        }

        [Fact]
        public void FastAppend_WritesDigitsAndTheFractionToItsPrecision()
        {
            var text = new StringBuilder("x=");
            text.FastAppendInt(-305);
            text.Append(' ');
            // 7.0625 is exact in binary; its fraction at precision 4 is 625, padded to 0625.
            text.FastAppendSingle(7.0625f, 4, NumberFormatInfo.InvariantInfo);
            Assert.Equal("x=-305 7.0625", text.ToString());
        }

        class PilotData : IData
        {
            public string id { get; set; }
        }

        [Fact]
        public void DataRef_IsWrittenAsItsId_AndReadBackFindsTheDataThroughTheContext()
        {
            var pilot = new PilotData { id = "p1" };
            var context = new DataContext();
            // The context resolves PilotData ids through this lookup, which gives null for any id
            // but "p1".
            context.Register<PilotData>(id => id == pilot.id ? pilot : null);

            var json = JsonConvert.SerializeObject(new DataRef<PilotData>(pilot));
            // Only the id is written, under the key "_id", not the pilot's own fields.
            Assert.Equal("{\"_id\":\"p1\"}", json);

            var settings = new JsonSerializerSettings { Context = new StreamingContext(StreamingContextStates.All, context) };
            // Reading needs the DataContext passed in as the StreamingContext. An id that the
            // lookup does not know reads back as a null value rather than throwing.
            Assert.Same(pilot, JsonConvert.DeserializeObject<DataRef<PilotData>>(json, settings).value);
            Assert.Null(JsonConvert.DeserializeObject<DataRef<PilotData>>("{\"_id\":\"p2\"}", settings).value);
        }
    }
}
