/*
 * Creates an asset bundle service by running a Unity coroutine on the given MonoBehaviour. The
 * coroutine first loads the asset entry index, then the platform manifest, and then wires both
 * into an AssetBundleService component added to that MonoBehaviour's GameObject. The public
 * overloads differ only in which arguments they take: missing ones come from
 * AssetBundleLoadConfiguration, canCancelStartedRequests defaults to true and the definition
 * override defaults to null. Each asynchronous step reports into local variables that the
 * coroutine polls once per frame. The first error goes to the callback and ends the chain, so
 * later steps never run.
 */
using System;
using System.Collections;
using UnityEngine;

using BridaFen.CacheModule;
using BridaFen.DownloadModule;

namespace BridaFen.ABLib
{
    public static class AssetBundleServiceFactory
    {
        public static void Create(MonoBehaviour context, IDownloadService downloadService, string baseURL, Checksum indexChecksum, Checksum manifestChecksum, ICache<string, IAssetBundleResource> cache, int maxTries, Action<Exception, IAssetBundleService> callback)
        {
            // Passes true for canCancelStartedRequests, so requests that are already running may
            // be cancelled when their bundle is returned.
            Create(context, downloadService, baseURL, indexChecksum, manifestChecksum, cache, maxTries, true, callback);
        }
        
        public static void Create(MonoBehaviour context, IDownloadService downloadService, string baseURL, Checksum indexChecksum, Checksum manifestChecksum, ICache<string, IAssetBundleResource> cache, int maxTries, bool canCancelStartedRequests, Action<Exception, IAssetBundleService> callback)
        {
            // A null override means the definitions are taken from the downloaded manifest.
            Create(context, downloadService, baseURL, indexChecksum, manifestChecksum, null, cache, maxTries, canCancelStartedRequests, callback);
        }
        
        public static void Create(MonoBehaviour context, IDownloadService downloadService, string baseURL, Checksum indexChecksum, Checksum manifestChecksum, IAssetBundleDefinitionRepository assetBundleDefinitionRepositoryOverride, ICache<string, IAssetBundleResource> cache, int maxTries, Action<Exception, IAssetBundleService> callback)
        {
            Create(context, downloadService, baseURL, indexChecksum, manifestChecksum, assetBundleDefinitionRepositoryOverride, cache, maxTries, true, callback);
        }
        
        public static void Create(MonoBehaviour context, IDownloadService downloadService, string baseURL, Checksum indexChecksum, Checksum manifestChecksum, IAssetBundleDefinitionRepository assetBundleDefinitionRepositoryOverride, ICache<string, IAssetBundleResource> cache, int maxTries, bool canCancelStartedRequests, Action<Exception, IAssetBundleService> callback)
        {
            // File names, compression flags, the platform folder and the simulate flag all come
            // from AssetBundleLoadConfiguration, so callers of this overload cannot change them.
            Create(context, downloadService, baseURL, AssetBundleLoadConfiguration.IndexFileName, AssetBundleLoadConfiguration.IndexFileCompressed, indexChecksum, AssetBundleLoadConfiguration.ManifestFileName, AssetBundleLoadConfiguration.ManifetFileCompressed, manifestChecksum, AssetBundleLoadConfiguration.PlatformFolderForAssetBundles, assetBundleDefinitionRepositoryOverride, cache, maxTries, canCancelStartedRequests, AssetBundleLoadConfiguration.SimulateAssetBundleInEditor, callback);
        }

        public static void Create(MonoBehaviour context, IDownloadService downloadService, string baseURL, string indexFileName, bool indexCompressed, Checksum indexChecksum, string manifestFileName, bool manifestCompressed, Checksum manifestChecksum, string platform, IAssetBundleDefinitionRepository assetBundleDefinitionRepositoryOverride, ICache<string, IAssetBundleResource> cache, int maxTries, bool simulate, Action<Exception, IAssetBundleService> callback)
        {
            Create(context, downloadService, baseURL, indexFileName, indexCompressed, indexChecksum, manifestFileName, manifestCompressed, manifestChecksum, platform, assetBundleDefinitionRepositoryOverride, cache, maxTries, true, simulate, callback);
        }

        public static void Create(MonoBehaviour context, IDownloadService downloadService, string baseURL, string indexFileName, bool indexCompressed, Checksum indexChecksum, string manifestFileName, bool manifestCompressed, Checksum manifestChecksum, string platform, IAssetBundleDefinitionRepository assetBundleDefinitionRepositoryOverride, ICache<string, IAssetBundleResource> cache, int maxTries, bool canCancelStartedRequests, bool simulate, Action<Exception, IAssetBundleService> callback)
        {
            // The callback runs only after the coroutine has advanced over later frames, and Unity
            // stops the coroutine if the context's GameObject is deactivated or destroyed, in
            // which case the callback is never called.
            context.StartCoroutine(CreateCoroutine(context, downloadService, baseURL, indexFileName, indexCompressed, indexChecksum, manifestFileName, manifestCompressed, manifestChecksum, platform, assetBundleDefinitionRepositoryOverride, cache, maxTries, canCancelStartedRequests, simulate, callback));
        }

        /// <summary>
        /// The order matters: the index is loaded before the manifest, and both must succeed before
        /// any repository or component is created.
        /// </summary>
        static IEnumerator CreateCoroutine(MonoBehaviour context, IDownloadService downloadService, string baseURL, string indexFileName, bool indexCompressed, Checksum indexChecksum, string manifestFileName, bool manifestCompressed, Checksum manifestChecksum, string platform, IAssetBundleDefinitionRepository assetBundleDefinitionRepositoryOverride, ICache<string, IAssetBundleResource> cache, int maxTries, bool canCancelStartedRequests, bool simulate, Action<Exception, IAssetBundleService> callback)
        {
            IAssetEntryRepository assetEntryRepository = null;

            {
                // Each inner block has its own error and done variables, which the lambda
                // captures; the coroutine waits until the lambda sets done.
                Exception error = null;

                bool done = false;
                AssetEntryRepositoryFactory.Create(
                    downloadService,
                    baseURL,
                    indexFileName,
                    indexChecksum,
                    maxTries,
                    indexCompressed,
                    (e, r) =>
                    {
                        error = e;
                        assetEntryRepository = r;
                        done = true;
                    }
                );

                while (!done) yield return null;

                // After the polling loop, a failed index download ends the coroutine, and the
                // manifest is never requested.
                if (error != null)
                {
                    if (callback != null) callback(error, null);

                    yield break;
                }
            }

            IAssetBundleDefinitionRepository assetBundleDefinitionRepository = null;
            IAssetBundleManifest manifest = null;

            {
                Exception error = null;

                bool done = false;
                // Unlike the index, the manifest is fetched from a platform subfolder:
                // "{baseURL}/{platform}/{manifestFileName}".
                AssetBundleManifestFactory.Create(
                    downloadService,
                    baseURL,
                    platform,
                    manifestFileName,
                    manifestChecksum,
                    maxTries,
                    manifestCompressed,
                    (e, m) =>
                    {
                        error = e;
                        manifest = m;
                        done = true;
                    }
                );

                while (!done) yield return null;

                if (error != null)
                {
                    if (callback != null) callback(error, null);

                    yield break;
                }
            }

            // A non-null override is used in place of the definitions from the downloaded
            // manifest.
            var platformAssetBundleDefinitionRepository = new AssetBundleDefinitionRepository(manifest, platform);
            // The manifest is still downloaded and the platform repository still built when an
            // override is given; only the choice of repository changes.
            assetBundleDefinitionRepository = assetBundleDefinitionRepositoryOverride ?? platformAssetBundleDefinitionRepository;

            // Failures while building the repositories or adding the component are passed to the
            // callback rather than thrown out of the coroutine.
            try
            {
                var assetDefinitionRepository = new Internal.AssetDefinitionRepository(assetBundleDefinitionRepository, assetEntryRepository);

                // The service is a component on the context's GameObject, so it is destroyed along
                // with that object.
                var assetBundleService = context.gameObject.AddComponent<Internal.AssetBundleService>();
                // In simulate mode no bundle repository is created and the service receives null,
                // so no bundle downloads go through the download service.
                var assetBundleRepository = simulate ? null : new Internal.AssetBundleRepository(downloadService, cache, baseURL, canCancelStartedRequests);
                assetBundleService.Setup(assetBundleRepository, assetDefinitionRepository, simulate);

                if (callback != null)
                    callback(null, assetBundleService);
            }
            catch (Exception error)
            {
                if (callback != null) callback(error, null);
            }
        }
    }
}
