/*
 * Tests for the two caches in BridaFen.CacheModule, driven only through their public calls. Each
 * test first calls Initialize, sometimes with a callback that records the names of entries the
 * cache lets go. It then adds, registers and unregisters resources and checks GetResource,
 * GetRefCount and TotalWeight. RefCountCache drops an entry as soon as its count reaches zero.
 * MRUCache keeps an idle entry until Tick takes it past its expiry or a new add needs the room.
 */
using System;
using System.Collections.Generic;
using BridaFen.CacheModule;
using Xunit;

namespace Robocon.Tests
{
    public class CacheModuleTests
    {
        [Fact]
        public void RefCountCache_FreesEntryWhenLastReferenceIsDropped()
        {
            var returned = new List<string>();
            var cache = new RefCountCache<string, object>();
            cache.Initialize((name, resource) => returned.Add(name));
            var res = new object();

            // Adding counts as one reference. Add gives 1, register gives 2 and unregister brings
            // it back to 1, so the entry is still found below with a count of 1.
            cache.AddResource("a", res, 3);
            cache.RegisterResource(res);
            cache.UnregisterResource(res);
            object found;
            Assert.True(cache.GetResource("a", out found));
            Assert.Equal(1, cache.GetRefCount(res));

            // This removes the last reference. The entry leaves the cache, the callback gets its
            // name once, and its weight of 3 no longer counts toward TotalWeight.
            cache.UnregisterResource(res);
            Assert.False(cache.GetResource("a", out found));
            Assert.Equal(new[] { "a" }, returned);
            Assert.Equal(0, cache.TotalWeight);
        }

        [Fact]
        public void MRUCache_UnreferencedEntryExpiresAfterThreshold_UnlessRegisteredAgain()
        {
            var returned = new List<string>();
            var cache = new MRUCache<string, object>(0, 10f);
            cache.Initialize((name, resource) => returned.Add(name));
            var a = new object();
            var b = new object();
            cache.AddResource("a", a);
            cache.AddResource("b", b);
            // Each object is held once by its add, so one unregister leaves both idle and counting
            // toward expiry.
            cache.UnregisterResource(a);
            cache.UnregisterResource(b);

            cache.Tick(6f);
            object found;
            // 6 is under the threshold of 10, so idle a has not expired yet.
            Assert.True(cache.GetResource("a", out found));
            cache.RegisterResource(b); // taken back out of limbo
            // Tick(20) takes idle a past the threshold of 10, and the callback gets only its name.
            // b was registered again, so it stays.
            cache.Tick(20f);

            Assert.False(cache.GetResource("a", out found));
            Assert.True(cache.GetResource("b", out found));
            Assert.Equal(new[] { "a" }, returned);
        }

        [Fact]
        public void MRUCache_HeldWeightShortensExpiry()
        {
            // threshold 10 - stiffness 2 * (weight 4 - spring 1) = 4
            var cache = new MRUCache<string, object>(0, 10f, 1, 2f);
            cache.Initialize();
            var a = new object();
            // a's weight of 1 and b's weight of 3 make up the total of 4 in the sum above. Only a
            // is unregistered, so only a can expire.
            cache.AddResource("a", a, 1);
            cache.AddResource("b", new object(), 3);
            cache.UnregisterResource(a);

            cache.Tick(4f);

            object found;
            Assert.False(cache.GetResource("a", out found));
            // Tick(4) reaches the shortened threshold of 4, so a goes and only b's weight of 3 is
            // left.
            Assert.Equal(3, cache.TotalWeight);
        }

        [Fact]
        public void MRUCache_OverCapacityEvictsUnreferencedEntries_AndThrowsWhenAllAreHeld()
        {
            var cache = new MRUCache<string, object>(2, 100f);
            cache.Initialize();
            var a = new object();
            cache.AddResource("a", a);
            cache.AddResource("b", new object());
            cache.UnregisterResource(a); // idle but not expired

            // Adding c would bring the weight to 3, over the limit of 2. So idle a is evicted even
            // though it is far from its expiry of 100.
            cache.AddResource("c", new object());

            object found;
            Assert.False(cache.GetResource("a", out found));
            Assert.True(cache.GetResource("b", out found));
            Assert.True(cache.GetResource("c", out found));
            Assert.Equal(2, cache.TotalWeight);
            // b and c are both held, so nothing can be evicted. Assert.Throws requires exactly
            // Exception here, not a subclass.
            var full = Assert.Throws<Exception>(() => cache.AddResource("d", new object()));
            Assert.Equal("Cache is full!", full.Message);
        }

        [Fact]
        public void TryRemoveResource_RefusesHeldEntry_RemovesIdleOne()
        {
            var cache = new MRUCache<string, object>(0, 100f);
            cache.Initialize();
            var a = new object();
            cache.AddResource("a", a);

            // The add itself holds a reference, so removal is refused until the entry is
            // unregistered.
            Assert.False(cache.TryRemoveResource(a));
            cache.UnregisterResource(a);
            Assert.True(cache.TryRemoveResource(a));

            object found;
            Assert.False(cache.GetResource("a", out found));
            Assert.Equal(0, cache.TotalWeight);
        }

        [Fact]
        public void Cache_RejectsMisuse()
        {
            var cache = new RefCountCache<string, object>(2);
            // Adding before Initialize throws, and so does calling Initialize a second time.
            Assert.Throws<InvalidOperationException>(() => cache.AddResource("a", new object()));

            cache.Initialize();
            Assert.Throws<InvalidOperationException>(() => cache.Initialize());
            Assert.Throws<ArgumentNullException>(() => cache.AddResource(null, new object()));
            Assert.Throws<ArgumentNullException>(() => cache.AddResource("a", null));
            // With 2 passed to the constructor, a weight of 0 and a weight of 3 are both out of
            // range.
            Assert.Throws<ArgumentOutOfRangeException>(() => cache.AddResource("a", new object(), 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => cache.AddResource("a", new object(), 3));
            // None of the rejected adds left any weight behind.
            Assert.Equal(0, cache.TotalWeight);
        }
    }
}
