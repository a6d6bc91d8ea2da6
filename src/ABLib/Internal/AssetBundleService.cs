/*
 * Turns asset, scene and sub-asset requests into AssetDefinition lookups, then runs each request
 * as an operation object in a coroutine on this component. Requests name assets either by bundle
 * name, asset name and type, or by asset path. Each public overload passes its request on to a
 * private overload that takes an AssetDefinition; that overload checks AssetBundleRepository,
 * starts the coroutine and returns the operation so the caller can cancel it. Setup must run
 * before any request, and Dispose ends the service. A failed lookup throws at once, before any
 * coroutine starts; later outcomes go to the callbacks handed to the operation.
 */
using System;
using System.Linq;
using UnityEngine;

namespace BridaFen.ABLib.Internal
{
    /// <summary>
    /// Because this is a MonoBehaviour, it must sit on a GameObject, and Unity only starts
    /// coroutines while that object is active, so every request path depends on that.
    /// </summary>
    [Inspect]
    /// <summary>
    /// AssetBundleService
    /// </summary>
    public class AssetBundleService : MonoBehaviour, IDisposable, IAssetBundleService
    {
        /// <summary>
        /// Stays null when Setup was called with simulate true. Each private path that starts an
        /// operation checks it first and throws InvalidOperationException while it is null, so in
        /// simulate mode lookups still run but nothing is loaded.
        /// </summary>
        [Inspect]
        public IAssetBundleRepository AssetBundleRepository { get ; private set; }
        /// <summary>
        /// Used by every public request without a null check, so a request made before Setup, or
        /// after Dispose, fails on the lookup rather than with InvalidOperationException.
        /// </summary>
        public IAssetDefinitionRepository AssetDefinitionRepository { get; private set; }

        /// <summary>
        /// Does nothing; all configuration comes later through Setup, because Unity creates the
        /// component itself.
        /// </summary>
        public AssetBundleService()
        {

        }

        /// <summary>
        /// The bundle repository may be null only when simulate is true, and the simulate flag is
        /// used only for this check and is not stored. The definition repository is always
        /// required. Calling Setup again replaces both references without clearing the old bundle
        /// repository.
        /// </summary>
        public void Setup(IAssetBundleRepository repository, IAssetDefinitionRepository assetDefinitionRepository, bool simulate)
        {
            if (repository == null && !simulate)
            {
                throw new ArgumentNullException("Repository can't be null while not simulating.", "repository");
            }
            if (assetDefinitionRepository == null)
            {
                throw new ArgumentNullException("assetDefinitionRepository");
            }

            AssetBundleRepository = repository;
            AssetDefinitionRepository = assetDefinitionRepository;
        }

        /// <summary>
        /// Clears the bundle repository before dropping it, then drops the definition repository
        /// and destroys this component, so any later request fails on the null repositories.
        /// </summary>
        public void Dispose()
        {
            if (AssetBundleRepository != null)
            {
                AssetBundleRepository.Clear();
                AssetBundleRepository = null;
            }
            AssetDefinitionRepository = null;

            // destroy self
            UnityEngine.Object.Destroy(this);
        }

        /// <summary>
        /// Wraps the single request into one-element arrays for the array overload. The adapter
        /// passes on only the first entry of the error array to the single-error callback and does
        /// nothing when no callback was given.
        /// </summary>
        public ICancelableOperation PreloadAsset<T>(string assetBundleName, string assetName, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception> callback = null)
        {
            return PreloadAssets(
                new[] { assetBundleName }, new[] { assetName }, new[] { typeof(T) },
                priority, progressCallback, errors => {
                    if (callback != null) callback(errors[0]);
                });
        }

        /// <summary>
        /// The three arrays are parallel, and index i of each describes one asset, so they must
        /// have the same length. The result array is sized from assetBundleNames while the loop
        /// counts assetNames.
        /// </summary>
        public ICancelableOperation PreloadAssets(string[] assetBundleNames, string[] assetNames, Type[] assetTypes, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception[]> callback = null)
        {
            var assetDefinitions = new AssetDefinition[assetBundleNames.Length];
            for (var i = 0; i < assetNames.Length; ++i)
            {
                // Resolves each asset in turn. The first one that has no definition throws, so
                // either every definition is found and one operation starts, or no operation
                // starts at all.
                var assetDefinition = AssetDefinitionRepository.Get(assetBundleNames[i], assetNames[i], assetTypes[i]);
                if (assetDefinition == null)
                {
                    throw new Exception(string.Format(
                        "Asset Definition for assetBundleName: {0}, assetName: {1}, type: {2} not found!",
                        assetBundleNames[i],
                        assetNames[i],
                        assetTypes[i].FullName));
                }
                assetDefinitions[i] = assetDefinition;
            }

            // Hands the resolved definitions to the shared private overload, which does the
            // repository check and starts the coroutine.
            return PreloadAssets(assetDefinitions, priority, progressCallback, callback);
        }

        /// <summary>
        /// Same single-to-array adapter as the generic overload, but for an asset path. With a
        /// path, no type is passed to the lookup.
        /// </summary>
        public ICancelableOperation PreloadAsset(string assetPath, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception> callback = null)
        {
            return PreloadAssets(
                new[] { assetPath },
                priority, progressCallback, errors => {
                    if (callback != null) callback(errors[0]);
                });
        }

        /// <summary>
        /// Resolves each path in order and throws on the first path that has no definition. For
        /// example, with paths a, b and c, if b is missing, the call throws after a and before c,
        /// and nothing is preloaded.
        /// </summary>
        public ICancelableOperation PreloadAssets(string[] assetPaths, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception[]> callback = null)
        {
            var assetDefinitions = new AssetDefinition[assetPaths.Length];
            for (var i = 0; i < assetPaths.Length; ++i)
            {
                var assetDefinition = AssetDefinitionRepository.Get(assetPaths[i]);
                if (assetDefinition == null)
                {
                    throw new Exception(string.Format(
                        "Asset Definition for assetPath: {0} not found!",
                        assetPaths[i]));
                }
                assetDefinitions[i] = assetDefinition;
            }

            return PreloadAssets(assetDefinitions, priority, progressCallback, callback);
        }

        /// <summary>
        /// A scene is looked up with the type UnityEngine.Object, so the scene lookup matches
        /// whatever entry is registered under that type.
        /// </summary>
        public ICancelableOperation PreloadScene(string assetBundleName, string assetName, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception> callback = null)
        {
            return PreloadAsset<UnityEngine.Object>(assetBundleName, assetName, priority, progressCallback, callback);
        }

        /// <summary>
        /// Scenes named by path go through the normal asset-path preload unchanged, because path
        /// lookups take no type.
        /// </summary>
        public ICancelableOperation PreloadScene(string assetPath, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception> callback = null)
        {
            return PreloadAsset(assetPath, priority, progressCallback, callback);
        }

        /// <summary>
        /// Builds a type array of the same length as assetBundleNames, with every entry set to
        /// UnityEngine.Object. For two scenes, that is [Object, Object], and the array then goes to
        /// the typed array overload.
        /// </summary>
        public ICancelableOperation PreloadScenes(string[] assetBundleNames, string[] assetNames, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception[]> callback = null)
        {
            var assetTypes = new Type[assetBundleNames.Length];
            for (var i = 0; i < assetTypes.Length; ++i)
            {
                assetTypes[i] = typeof(UnityEngine.Object);
            }
            return PreloadAssets(assetBundleNames, assetNames, assetTypes, priority, progressCallback, callback);
        }

        /// <summary>
        /// Forwards straight to the path-based asset preload; scenes get no special handling here.
        /// </summary>
        public ICancelableOperation PreloadScenes(string[] assetPaths, AssetBundlePriorityType priority = AssetBundlePriorityType.Background, Action<float> progressCallback = null, Action<Exception[]> callback = null)
        {
            return PreloadAssets(assetPaths, priority, progressCallback, callback);
        }

        /// <summary>
        /// Shared endpoint for all preloads. The operation is both the enumerator that Unity steps
        /// through and the cancel handle, and it receives the repository, the definitions, the
        /// priority and both callbacks.
        /// </summary>
        private ICancelableOperation PreloadAssets(AssetDefinition[] assetDefinitions, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception[]> callback)
        {
            if (AssetBundleRepository == null)
            {
                throw new InvalidOperationException();
            }

            var operation = new PreloadAssetsOperation(AssetBundleRepository, assetDefinitions, priority, progressCallback, callback);
            // StartCoroutine runs the operation on this component; the same object is returned so
            // that the caller can cancel it.
            StartCoroutine(operation);
            return operation;
        }

        /// <summary>
        /// Passes null position and rotation, which the private overload later reads as "not
        /// given".
        /// </summary>
        public ICancelableOperation InstantiateAsset<T>(string assetBundleName, string assetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback) where T : UnityEngine.Object
        {
            return InstantiateAsset(assetBundleName, assetName, loadAsynchronously, priority, progressCallback, callback, null, null);
        }

        /// <summary>
        /// Wraps the given position and rotation in nullables so that both overload families meet
        /// in the same private method.
        /// </summary>
        public ICancelableOperation InstantiateAsset<T>(string assetBundleName, string assetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
        {
            return InstantiateAsset(assetBundleName, assetName, loadAsynchronously, priority, progressCallback, callback, new Vector3?(position), new Quaternion?(rotation));
        }

        /// <summary>
        /// Looks up the definition with T as the asset type, so the same bundle and asset name can
        /// resolve differently for different T.
        /// </summary>
        private ICancelableOperation InstantiateAsset<T>(string assetBundleName, string assetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3? position, Quaternion? rotation) where T : UnityEngine.Object
        {
            var assetDefinition = AssetDefinitionRepository.Get<T>(assetBundleName, assetName);
            if (assetDefinition == null)
            {
                throw new Exception(string.Format(
                    "Asset Definition for assetBundleName: {0}, assetName: {1}, type: {2} not found!",
                    assetBundleName,
                    assetName,
                    typeof(T).FullName));
            }
            return InstantiateAsset(assetDefinition, loadAsynchronously, priority, progressCallback, callback, position, rotation);
        }

        public ICancelableOperation InstantiateAsset<T>(string assetPath, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback) where T : UnityEngine.Object
        {
            return InstantiateAsset(assetPath, loadAsynchronously, priority, progressCallback, callback, null, null);
        }

        public ICancelableOperation InstantiateAsset<T>(string assetPath, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
        {
            return InstantiateAsset(assetPath, loadAsynchronously, priority, progressCallback, callback, new Vector3?(position), new Quaternion?(rotation));
        }

        /// <summary>
        /// A path lookup ignores T; T is used only when the operation is created, to type the
        /// instantiated result.
        /// </summary>
        private ICancelableOperation InstantiateAsset<T>(string assetPath, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3? position, Quaternion? rotation) where T : UnityEngine.Object
        {
            var assetDefinition = AssetDefinitionRepository.Get(assetPath);
            if (assetDefinition == null)
            {
                throw new Exception(string.Format(
                    "Asset Definition for assetPath: {0}!",
                    assetPath));
            }
            return InstantiateAsset(assetDefinition, loadAsynchronously, priority, progressCallback, callback, position, rotation);
        }

        private ICancelableOperation InstantiateAsset<T>(AssetDefinition assetDefinition, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3? position, Quaternion? rotation) where T : UnityEngine.Object
        {
            if (AssetBundleRepository == null)
            {
                throw new InvalidOperationException();
            }
            // The operation gets a position and rotation only when both have values. If either one
            // is null, the constructor without placement is used. The public overloads set both or
            // neither.
            var operation = (position.HasValue && rotation.HasValue)
                ? new InstantiateAssetOperation<T>(AssetBundleRepository, assetDefinition, loadAsynchronously, priority, progressCallback, callback, position.Value, rotation.Value)
                : new InstantiateAssetOperation<T>(AssetBundleRepository, assetDefinition, loadAsynchronously, priority, progressCallback, callback);
            StartCoroutine(operation);
            return operation;
        }

        /// <summary>
        /// Forwards to the private single sub-asset path with no placement.
        /// </summary>
        public ICancelableOperation InstantiateSubAsset<T>(string assetBundleName, string assetName, string subAssetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback) where T : UnityEngine.Object
        {
            return InstantiateSubAsset(assetBundleName, assetName, subAssetName, loadAsynchronously, priority, progressCallback, callback, null, null);
        }

        public ICancelableOperation InstantiateSubAsset<T>(string assetPath, string subAssetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback) where T : UnityEngine.Object
        {
            return InstantiateSubAsset(assetPath, subAssetName, loadAsynchronously, priority, progressCallback, callback, null, null);
        }

        public ICancelableOperation InstantiateSubAsset<T>(string assetBundleName, string assetName, string subAssetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
        {
            return InstantiateSubAsset(assetBundleName, assetName, subAssetName, loadAsynchronously, priority, progressCallback, callback, new Vector3?(position), new Quaternion?(rotation));
        }

        public ICancelableOperation InstantiateSubAsset<T>(string assetPath, string subAssetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
        {
            return InstantiateSubAsset(assetPath, subAssetName, loadAsynchronously, priority, progressCallback, callback, new Vector3?(position), new Quaternion?(rotation));
        }

        public ICancelableOperation InstantiateSubAssets<T>(string assetBundleName, string assetName, string[] subAssetNames, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T[]> callback) where T : UnityEngine.Object
        {
            return InstantiateSubAssets(assetBundleName, assetName, subAssetNames, loadAsynchronously, priority, progressCallback, callback, null, null);
        }

        public ICancelableOperation InstantiateSubAssets<T>(string assetPath, string[] subAssetNames, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T[]> callback) where T : UnityEngine.Object
        {
            return InstantiateSubAssets(assetPath, subAssetNames, loadAsynchronously, priority, progressCallback, callback, null, null);
        }

        public ICancelableOperation InstantiateSubAssets<T>(string assetBundleName, string assetName, string[] subAssetNames, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T[]> callback, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
        {
            return InstantiateSubAssets(assetBundleName, assetName, subAssetNames, loadAsynchronously, priority, progressCallback, callback, new Vector3?(position), new Quaternion?(rotation));
        }

        /// <summary>
        /// Despite the singular name, this takes an array of sub-asset names and a T[] callback,
        /// and it forwards to the plural path.
        /// </summary>
        public ICancelableOperation InstantiateSubAsset<T>(string assetPath, string[] subAssetNames, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T[]> callback, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
        {
            return InstantiateSubAssets(assetPath, subAssetNames, loadAsynchronously, priority, progressCallback, callback, new Vector3?(position), new Quaternion?(rotation));
        }

        /// <summary>
        /// The containing asset is always looked up as UnityEngine.Object, whatever T is; T applies
        /// only to the sub-assets handed to the callback.
        /// </summary>
        private ICancelableOperation InstantiateSubAsset<T>(string assetBundleName, string assetName, string subAssetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3? position, Quaternion? rotation) where T :  UnityEngine.Object
        {
            var assetDefinition = AssetDefinitionRepository.Get<UnityEngine.Object>(assetBundleName, assetName);
            if (assetDefinition == null)
            {
                throw new Exception(string.Format(
                    "Asset Definition for assetBundleName: {0}, assetName: {1}, type: {2} not found!",
                    assetBundleName,
                    assetName,
                    typeof(UnityEngine.Object).FullName));
            }
            return InstantiateSubAsset(assetDefinition, subAssetName, loadAsynchronously, priority, progressCallback, callback, position, rotation);
        }

        private ICancelableOperation InstantiateSubAsset<T>(string assetPath, string subAssetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3? position, Quaternion? rotation) where T : UnityEngine.Object
        {
            // Resolves the container by path; the type in the error message is fixed, since a path
            // lookup takes no type.
            var assetDefinition = AssetDefinitionRepository.Get(assetPath);
            if (assetDefinition == null)
            {
                throw new Exception(string.Format(
                    "Asset Definition for assetPath: {0}, type: {1} not found!",
                    assetPath,
                    typeof(UnityEngine.Object).FullName));
            }
            return InstantiateSubAsset(assetDefinition, subAssetName, loadAsynchronously, priority, progressCallback, callback, position, rotation);
        }

        /// <summary>
        /// A single sub-asset request is built on the array path. It asks for a one-element name
        /// array and turns the array result back into a single value.
        /// </summary>
        private ICancelableOperation InstantiateSubAsset<T>(AssetDefinition assetDefinition, string subAssetName, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T> callback, Vector3? position, Quaternion? rotation) where T : UnityEngine.Object
        {
            // If an error occurs, the callback gets the exception and default(T), which is null
            // for Unity objects. Otherwise it gets the first element, or null when the array is
            // null or empty. For example, a request for "Blade" that returns [blade] calls
            // callback(null, blade).
            Action<Exception, T[]> subAssetCallback = (e, subAssets) => {
                if (e != null)
                {
                    if (callback != null)
                    {
                        callback(e, default(T));
                    }
                    return;
                }
                if (callback != null)
                {
                    callback(null, subAssets != null ? subAssets.FirstOrDefault() : default(T));
                }
            };
            return InstantiateSubAssets(assetDefinition, new[] { subAssetName }, loadAsynchronously, priority, progressCallback, subAssetCallback, position, rotation);
        }

        /// <summary>
        /// Same container lookup as the single sub-asset overload: the type is UnityEngine.Object
        /// regardless of T, and a missing definition throws before any operation starts.
        /// </summary>
        private ICancelableOperation InstantiateSubAssets<T>(string assetBundleName, string assetName, string[] subAssetNames, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T[]> callback, Vector3? position, Quaternion? rotation) where T : UnityEngine.Object
        {
            var assetDefinition = AssetDefinitionRepository.Get<UnityEngine.Object>(assetBundleName, assetName);
            if (assetDefinition == null)
            {
                throw new Exception(string.Format(
                    "Asset Definition for assetBundleName: {0}, assetName: {1}, type: {2} not found!",
                    assetBundleName,
                    assetName,
                    typeof(UnityEngine.Object).FullName));
            }
            return InstantiateSubAssets(assetDefinition, subAssetNames, loadAsynchronously, priority, progressCallback, callback, position, rotation);
        }

        private ICancelableOperation InstantiateSubAssets<T>(string assetPath, string[] subAssetNames, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T[]> callback, Vector3? position, Quaternion? rotation) where T : UnityEngine.Object
        {
            var assetDefinition = AssetDefinitionRepository.Get(assetPath);
            if (assetDefinition == null)
            {
                throw new Exception(string.Format(
                    "Asset Definition for assetPath: {0}, type: {1} not found!",
                    assetPath,
                    typeof(UnityEngine.Object).FullName));
            }
            return InstantiateSubAssets(assetDefinition, subAssetNames, loadAsynchronously, priority, progressCallback, callback, position, rotation);
        }

        /// <summary>
        /// Shared endpoint for sub-asset instantiation. It checks the repository, chooses the
        /// constructor with or without placement just as the asset path does, and then starts the
        /// coroutine.
        /// </summary>
        private ICancelableOperation InstantiateSubAssets<T>(AssetDefinition assetDefinition, string[] subAssetNames, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception, T[]> callback, Vector3? position, Quaternion? rotation) where T : UnityEngine.Object
        {
            if (AssetBundleRepository == null)
            {
                throw new InvalidOperationException();
            }
            var operation = (position.HasValue && rotation.HasValue)
                ? new InstantiateSubAssetsOperation<T>(AssetBundleRepository, assetDefinition, subAssetNames, loadAsynchronously, priority, progressCallback, callback, position.Value, rotation.Value)
                : new InstantiateSubAssetsOperation<T>(AssetBundleRepository, assetDefinition, subAssetNames, loadAsynchronously, priority, progressCallback, callback);
            StartCoroutine(operation);
            return operation;
        }

        /// <summary>
        /// Loads a scene named by path. The lookup is untyped, and a missing definition throws
        /// before any operation is created.
        /// </summary>
        public ICancelableOperation LoadScene(string assetPath, bool additive, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception> callback)
        {
            var assetDefinition = AssetDefinitionRepository.Get(assetPath);
            if (assetDefinition == null)
            {
                throw new Exception(string.Format(
                    "Asset Definition for assetPath: {0} not found!",
                    assetPath));
            }

            return LoadScene(assetDefinition, additive, loadAsynchronously, priority, progressCallback, callback);
        }

        /// <summary>
        /// Looks up the scene by bundle and asset name with the type UnityEngine.Object, which is
        /// the same type that PreloadScene uses.
        /// </summary>
        public ICancelableOperation LoadScene(string assetBundleName, string assetName, bool additive, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception> callback)
        {
            var assetDefinition = AssetDefinitionRepository.Get<UnityEngine.Object>(assetBundleName, assetName);
            if (assetDefinition == null)
            {
                throw new Exception(string.Format(
                    "Asset Definition for assetBundleName: {0}, assetName: {1}, type: {2} not found!",
                    assetBundleName,
                    assetName,
                    typeof(UnityEngine.Object).FullName));
            }

            return LoadScene(assetDefinition, additive, loadAsynchronously, priority, progressCallback, callback);
        }

        /// <summary>
        /// The additive and loadAsynchronously flags pass through unchanged to the scene operation;
        /// this method only checks the repository and starts the coroutine.
        /// </summary>
        private ICancelableOperation LoadScene(AssetDefinition assetDefinition, bool additive, bool loadAsynchronously, AssetBundlePriorityType priority, Action<float> progressCallback, Action<Exception> callback)
        {
            if (AssetBundleRepository == null)
            {
                throw new InvalidOperationException();
            }

            var operation = new LoadSceneAssetOperation(AssetBundleRepository, assetDefinition, additive, loadAsynchronously, priority, progressCallback, callback);
            StartCoroutine(operation);
            return operation;
        }
    }
}
