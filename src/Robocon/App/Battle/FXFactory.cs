/*
 * Registers effect assets, keeps a pool for each prefab inside them, and builds composite effects
 * from those pools on request. Add files each asset under its name and adds every non-null entry
 * prefab to the 2D VFX, 3D VFX, SFX or camera pool under the key "asset::prefab". Setup then
 * supplies the audio manager and cameras and warms the pools. Each Create overload funnels into
 * the one taking an IFXAsset. That overload draws one instance per entry, gives it a destroy
 * callback that returns it to the same pool under the same key, and bundles the results with their
 * delays into one FX.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.PerfLib.Profiling;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.FX;
using UnityEngine;

namespace BridaFen.Robocon.App.Battle
{
    /// <summary>
    /// FX生成を担当するファクトリ
    /// </summary>
    public class FXFactory : MonoBehaviour, IFXFactory
    {

        #region constructors

        /// <summary>
        /// Builds the pool key shared by registration and creation, e.g. asset "Hit" with prefab
        /// "Spark" gives "Hit::Spark"; both sides must use it or Create finds no pool.
        /// </summary>
        static string FormatPoolName(IFXAsset fxAsset, FXAsset.FXEntryBase fxEntry)
        {
            return string.Format("{0}::{1}", fxAsset.Name, fxEntry.prefab.name);
        }

        #endregion constructors

        #region public properties

        public IEnumerable<string> FXs { get { return this._fxAssets.Keys; } }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Registers the inspector-assigned defaults with capacity 1 each, timed under the
        /// "FXFactory" category.
        /// </summary>
        void Awake()
        {
            Recorder.StartTimer("Awake", 5, "FXFactory");
            foreach (var asset in _defaults)
            {
                Add(asset);
            }
            Recorder.StopTimer("Awake", 5, "FXFactory");
        }

        /// <summary>生成可能なFXのアセットを追加する</summary>
        /// <param name="fxAsset">追加する生成可能なFXのアセット</param>
        /// <param name="capacity">各プレハブの初期容量</param>
        public void Add(FXAsset fxAsset, int capacity = 1)
        {
            Recorder.RecordAction(string.Format("Add({0}, {1})", fxAsset, capacity), 5, "FXFactory", () =>
            {
                AddInternal(fxAsset, capacity);
            });
        }

        void AddInternal(FXAsset fxAsset, int capacity = 1)
        {
            // A second asset with the same name, in any case, replaces the first in the lookup,
            // while its prefabs are still added to the pools.
            this._fxAssets[fxAsset.Name] = fxAsset;
            if (fxAsset.vfxs != null)
            {
                foreach (var vfxEntry in fxAsset.vfxs)
                {
                    if (vfxEntry == null) { continue; }

                    if (vfxEntry.prefab == null) { continue; }

                    // The is2D flag picks the pool here and again in CreateVFX, so both choices
                    // must agree for the key to be found.
                    var pool = vfxEntry.is2D ? this._2DVFXPool : this._3DVFXPool;

                    // Re-adding an existing key only adds capacity to that pool, so registering
                    // the same asset twice at capacity 1 raises each of its pools' capacity by 2.
                    pool.Add(FormatPoolName(fxAsset, vfxEntry), vfxEntry.prefab, capacity);
                }
            }

            if (fxAsset.sfxs != null)
            {
                foreach (var sfxEntry in fxAsset.sfxs)
                {
                    if (sfxEntry == null) { continue; }

                    if (sfxEntry.prefab == null) { continue; }

                    this._sfxPool.Add(FormatPoolName(fxAsset, sfxEntry), sfxEntry.prefab, capacity);
                }
            }

            if (fxAsset.cameraFXs != null)
            {
                foreach (var cameraFXEntry in fxAsset.cameraFXs)
                {
                    if (cameraFXEntry == null) { continue; }

                    if (cameraFXEntry.prefab == null) { continue; }

                    this._cameraFXPool.Add(FormatPoolName(fxAsset, cameraFXEntry), cameraFXEntry.prefab, capacity);
                }
            }
        }

        /// <summary>
        /// Must run before effects are created: it sets the cameras handed to VFX and camera
        /// effects and the audio manager used to route SFX, then initialises every pool that is not
        /// yet ready.
        /// </summary>
        public void Setup(AudioManager audioManager, Camera worldCamera = null, Camera uiCamera = null)
        {
            this._worldCamera = worldCamera ?? Camera.main;
            this._uiCamera = uiCamera;
            this._audioManager = audioManager;

            // With no UI camera given, the world camera of the nearest Canvas on this object or a
            // parent is used, which can itself be null; if no Canvas is found, a Camera on this
            // object or a parent is used instead.
            if (this._uiCamera == null)
            {
                var ownerCanvas = this.gameObject.GetComponentInParent<Canvas>();
                this._uiCamera = ownerCanvas != null ? ownerCanvas.worldCamera : this.gameObject.GetComponentInParent<Camera>();
            }

            // Each warm-up is timed separately under the "Battle" category; Warmup skips pools
            // that are already initialised.
            Recorder.RecordAction("Warmup 2DVFXPool", 3, "Battle", () => { this._2DVFXPool.Warmup(); });
            Recorder.RecordAction("Warmup 3DVFXPool", 3, "Battle", () => { this._3DVFXPool.Warmup(); });
            Recorder.RecordAction("Warmup SFXPool", 3, "Battle", () => { this._sfxPool.Warmup(); });
            Recorder.RecordAction("Warmup CameraFXPool", 3, "Battle", () => { this._cameraFXPool.Warmup(); });

            this._3DVFXPool.Warmup();
            this._sfxPool.Warmup();
            this._cameraFXPool.Warmup();
        }

        public IFX Create(string name, ITrackable target)
        {
            return this.Create(name, model: null, target: target);
        }

        /// <summary>
        /// Reads the target's centre of mass and rotation as the spawn pose, so a null target
        /// throws here before any lookup.
        /// </summary>
        public IFX Create(string name, object model, ITrackable target)
        {
            return this.Create(name, model, position: target.CenterOfMass, rotation: target.Rotation, target: target);
        }

        public IFX Create(string name, Vector3 position, Quaternion rotation)
        {
            return this.Create(name, model: null, position: position, rotation: rotation);
        }

        public IFX Create(string name, object model, Vector3 position, Quaternion rotation)
        {
            return this.Create(name, model, position, rotation, target: null);
        }

        public IFX Create(string name, Vector3 position, Quaternion rotation, ITrackable target)
        {
            return this.Create(name, model: null, position: position, rotation: rotation, target: target);
        }

        public IFX Create(string name, object model, Vector3 position, Quaternion rotation, ITrackable target)
        {
            // Empty or unknown names yield null rather than throwing; matching ignores case, so
            // "hit" finds an asset registered as "Hit".
            if (string.IsNullOrEmpty(name)) { return null; }

            FXAsset fxAsset;
            if (!this._fxAssets.TryGetValue(name, out fxAsset)) { return null; }

            return this.Create(fxAsset, model, position, rotation, target);
        }

        public IFX Create(IFXAsset asset, ITrackable target)
        {
            return this.Create(asset, model: null, target: target);
        }

        public IFX Create(IFXAsset asset, object model, ITrackable target)
        {
            return this.Create(asset, model, position: target.CenterOfMass, rotation: target.Rotation, target: target);
        }

        public IFX Create(IFXAsset asset, Vector3 position, Quaternion rotation)
        {
            return this.Create(asset, model: null, position: position, rotation: rotation);
        }

        public IFX Create(IFXAsset asset, object model, Vector3 position, Quaternion rotation)
        {
            return this.Create(asset, model, position, rotation, target: null);
        }

        public IFX Create(IFXAsset asset, Vector3 position, Quaternion rotation, ITrackable target)
        {
            return this.Create(asset, model: null, position: position, rotation: rotation, target: target);
        }

        public IFX Create(IFXAsset asset, object model, Vector3 position, Quaternion rotation, ITrackable target)
        {
            // Only the concrete FXAsset type carries the entry arrays, so any other IFXAsset
            // implementation yields null.
            var fxAsset = asset as FXAsset;
            if (fxAsset == null) { return null; }

            // Each entry's created effect becomes a key with its delay as value; an entry whose
            // creation returns null is skipped, while two identical keys make ToDictionary throw.
            var vfxObjects = (fxAsset.vfxs ?? new FXAsset.VFXEntry[0])
                .Where(vfx => vfx != null)
                .Select(vfx => new KeyValuePair<IFX, float>(this.CreateVFX(asset, vfx, model, position, rotation, target), vfx.delay))
                .Where(pair => pair.Key != null)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
            var sfxObjects = (fxAsset.sfxs ?? new FXAsset.SFXEntry[0])
                .Where(sfx => sfx != null)
                .Select(sfx => new KeyValuePair<IFX, float>(this.CreateSFX(asset, sfx, model, position, target), sfx.delay))
                .Where(pair => pair.Key != null)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
            var cameraFXObjects = (fxAsset.cameraFXs ?? new FXAsset.CameraFXEntry[0])
                .Where(cameraFX => cameraFX != null)
                .Select(cameraFX => new KeyValuePair<IFX, float>(this.CreateCameraFX(asset, cameraFX, model, target), cameraFX.delay))
                .Where(pair => pair.Key != null)
                .ToDictionary(pair => pair.Key, pair => pair.Value);

            // Keys and values of each dictionary enumerate in matching order, so the two arrays
            // stay aligned by index, ordered VFX then SFX then camera. If every entry failed, the
            // FX is still built, from empty arrays.
            return new FX(vfxObjects.Keys.Concat(sfxObjects.Keys.Concat(cameraFXObjects.Keys)).ToArray(), 
                          vfxObjects.Values.Concat(sfxObjects.Values.Concat(cameraFXObjects.Values)).ToArray());
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Draws a 2D or 3D visual effect from its pool and configures it; any failure returns the
        /// instance to the pool and yields null, so this effect is simply left out of the bundle.
        /// </summary>
        IVFX CreateVFX(IFXAsset asset, FXAsset.VFXEntry vfxEntry, object model, Vector3 position, Quaternion rotation, ITrackable target)
        {
            if (asset == null || vfxEntry == null || vfxEntry.prefab == null)
            {
                return null;
            }

            var pool = vfxEntry.is2D ? this._2DVFXPool : this._3DVFXPool;
            // プール生成時アセット名+FXエントリー名を指す名前を付けているのでそれを生成の引数にする
            var fullName = FormatPoolName(asset, vfxEntry);
            // The pool initialises itself on first use if Setup's warm-up did not, and returns
            // null for a key that was never registered.
            var instance = pool.Create(fullName);
            if (instance == null)
            {
                return null;
            }

            // The IVFX component may sit on the root or on a child; an instance with none is
            // handed back at once so it is not lost from the pool.
            var vfx = instance.GetComponent(typeof(IVFX)) as IVFX ?? instance.GetComponentInChildren(typeof(IVFX)) as IVFX;
            if (vfx == null)
            {
                pool.Return(fullName, instance);
                return null;
            }

            // Moves the instance to the end of its parent's children, which under a UI Canvas
            // draws it above its siblings.
            instance.transform.SetAsLastSibling();

            try
            {
                if (vfxEntry.is2D)
                {
                    // 2D effects ignore the requested rotation and always start unrotated.
                    rotation = Quaternion.identity;
                }

                // The destroy callback captures this pool and key, so the effect goes back to
                // exactly the pool it came from when it ends.
                vfx.Setup(model, position, rotation, target, this._worldCamera, this._uiCamera, vfxEntry.is2D, destroyAction: () => pool.Return(fullName, instance));

                return vfx;
            }
            catch (Exception)
            {
                // An exception from Setup is swallowed after the instance is returned.
                pool.Return(fullName, instance);
                return null;
            }
        }

        ISFX CreateSFX(IFXAsset asset, FXAsset.SFXEntry sfxEntry, object model, Vector3 position, ITrackable target)
        {
            // Entries without a prefab have no pool, so they yield null.
            if (asset == null || sfxEntry == null || sfxEntry.prefab == null)
            {
                return null;
            }

            // プール生成時アセット名+FXエントリー名を指す名前を付けているのでそれを生成の引数にする
            var fullName = FormatPoolName(asset, sfxEntry);
            var instance = this._sfxPool.Create(fullName);
            if (instance == null)
            {
                return null;
            }

            var sfx = instance.GetComponent(typeof(ISFX)) as ISFX ?? instance.GetComponentInChildren(typeof(ISFX)) as ISFX;
            if (sfx == null)
            {
                this._sfxPool.Return(fullName, instance);
                return null;
            }

            instance.transform.SetAsLastSibling();

            try
            {
                // RemapChannel turns the entry's channel into a mixer group; if Setup never ran,
                // the audio manager is null and the resulting exception takes the catch path, so
                // the sound is dropped.
                var mixerGroup = this._audioManager.RemapChannel(sfxEntry.channel);

                sfx.Setup(mixerGroup, model, position, target, destroyAction: () => this._sfxPool.Return(fullName, instance));

                return sfx;
            }
            catch (Exception)
            {
                this._sfxPool.Return(fullName, instance);
                return null;
            }
        }

        ICameraFX CreateCameraFX(IFXAsset asset, FXAsset.CameraFXEntry cameraFXEntry, object model, ITrackable target)
        {
            if (asset == null || cameraFXEntry == null || cameraFXEntry.prefab == null)
            {
                return null;
            }

            // プール生成時アセット名+FXエントリー名を指す名前を付けているのでそれを生成の引数にする
            var fullName = FormatPoolName(asset, cameraFXEntry);
            var instance = this._cameraFXPool.Create(fullName);
            if (instance == null)
            {
                return null;
            }

            var cameraFX = instance.GetComponent(typeof(ICameraFX)) as ICameraFX ?? instance.GetComponentInChildren(typeof(ICameraFX)) as ICameraFX;
            if (cameraFX == null)
            {
                this._cameraFXPool.Return(fullName, instance);
                return null;
            }

            instance.transform.SetAsLastSibling();

            // Unlike the visual and sound paths, this Setup call has no try block, so an exception
            // from it reaches the caller of Create and the instance is not returned to its pool.
            cameraFX.Setup(model, target, this._worldCamera, destroyAction: () => this._cameraFXPool.Return(fullName, instance));

            return cameraFX;
        }

        #endregion private methods

        #region private fields

        /// <summary>
        /// Holds 3D visual effects; entries with is2D false are registered and drawn here.
        /// </summary>
        [SerializeField]
        PrefabPool _3DVFXPool;

        /// <summary>
        /// Holds 2D visual effects, which are always created with identity rotation.
        /// </summary>
        [SerializeField]
        PrefabPool _2DVFXPool;

        [SerializeField]
        PrefabPool _sfxPool;

        [SerializeField]
        PrefabPool _cameraFXPool;

        /// <summary>
        /// Set in Setup and passed to every VFX and camera effect.
        /// </summary>
        Camera _worldCamera;
        Camera _uiCamera;

        [SerializeField]
        FXAsset[] _defaults;

        /// <summary>
        /// Asset lookup by name, ignoring case; the last asset added under a name wins.
        /// </summary>
        readonly Dictionary<string, FXAsset> _fxAssets = new Dictionary<string, FXAsset>(StringComparer.InvariantCultureIgnoreCase);

        AudioManager _audioManager;

        #endregion private fields
    }
}
