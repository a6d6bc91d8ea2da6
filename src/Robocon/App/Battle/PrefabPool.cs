/*
 * Keeps one object pool component per prefab name, all added to this GameObject, so callers can
 * pool many prefabs through one component. Add creates or enlarges a named pool, and Warmup or the
 * first Create initialises it. Create takes an instance out, and Return puts it back under the
 * same name.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common.ObjectPool.Sync;
using BridaFen.PerfLib.Profiling;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    /// <summary>
    /// 共通ライブラリのObjectPoolパッケージを使う場合ひとつのプールにひとつのプレハブをアサインするので、複数のプールとインスタンスの管理が面倒です。
    /// そのため、同一インスタンスであるオブジェクトプールを複数持ち、プール内プレハブを容量と共に追加/管理するプリミティブを作っておきます。
    /// </summary>
    public class PrefabPool : MonoBehaviour
    {
        #region public properties

        public IEnumerable<string> Prefabs { get { return this._prefabPools.Keys; } }

        #endregion public properties

        [Serializable]
        class Prefab
        {
            public string name;
            public GameObject prefab;
            public int initialCapacity = 1;
        }

        #region public methods

        /// <summary>
        /// Registers the inspector entries; an entry with a capacity below 1 or no prefab makes Add
        /// throw.
        /// </summary>
        protected virtual void Awake()
        {
            if (this._prefabs == null || this._prefabs.Length == 0)
            {
                return;
            }

            foreach (var entry in this._prefabs)
            {
                Add(entry.name, entry.prefab, entry.initialCapacity);
            }
        }

        /// <summary>プール内プレハブを追加します。</summary>
        /// <param name="name">プレハブ識別名</param>
        /// <param name="prefab">プレハブ</param>
        /// <param name="capacity">容量</param>
        public void Add(string name, GameObject prefab, int capacity = 1)
        {
            // Both checks run before anything is registered, so a rejected call leaves the pools
            // unchanged.
            if (capacity < 1)
            {
                throw new ArgumentOutOfRangeException("capcity");
            }
            else if (prefab == null)
            {
                throw new ArgumentNullException("prefab");
            }

            GameObjectSyncPool pool;
            // Only the first Add for a name creates the pool and sets its prefab; later calls with
            // that name keep the original prefab and only add capacity, so Add("a", p, 1) then
            // Add("a", q, 5) keeps p and adds 6 in total.
            if (!this._prefabPools.TryGetValue(name, out pool))
            {
                pool = this.gameObject.AddComponent<GameObjectSyncPool>();
                // Automatic disabling of clones is the inverse of _isKeepingInstancesActive, and
                // automatic pool increase is switched on for every pool.
                pool.autoDisableClones = !this._isKeepingInstancesActive;
                pool.Prefab = prefab;
                pool.AutoIncreasePool = true;

                this._prefabPools.Add(name, pool);
            }

            pool.Capacity += capacity;
        }

        /// <summary>全プールをInitPool状態にして使える状態にします。</summary>
        public void Warmup()
        {
            foreach (var pool in this._prefabPools.Values)
            {
                if (pool.IsReady)
                {
                    continue;
                }

                pool.InitPool();
            }
        }

        /// <summary>プール内プレハブのインスタンスを生成します。</summary>
        /// <param name="name">プール内プレハブ識別名</param>
        /// <returns>プール内プレハブを複製したインスタンス。指定した識別名のプレハブが登録済みでない場合はnull。</returns>
        public GameObject Create(string name)
        {
            if (string.IsNullOrEmpty(name)) { return null; }

            GameObjectSyncPool pool;
            if (!this._prefabPools.TryGetValue(name, out pool)) { return null; }

            // Initialises a pool that Warmup has not reached, so Create works even if Warmup never
            // ran.
            if (!pool.IsReady)
            {
                pool.InitPool();
            }
            return pool.GetObject();
        }

        public bool Return(string name, GameObject instance)
        {
            // Unlike Create, an unregistered name here throws KeyNotFoundException from the
            // dictionary indexer; the result is whatever the pool's ReturnObject reports.
            return this._prefabPools[name].ReturnObject(instance);
        }

        #endregion public methods

        #region private fields

        [SerializeField]
        Prefab[] _prefabs;

        [SerializeField]
        bool _isKeepingInstancesActive;

        /// <summary>
        /// Pool names ignore case, so "Spark" and "spark" share one pool.
        /// </summary>
        readonly Dictionary<string, GameObjectSyncPool> _prefabPools = new Dictionary<string, GameObjectSyncPool>(StringComparer.InvariantCultureIgnoreCase);

        #endregion private fields
    }
}
