/*
 * Hands out disposable references to asset bundle resources held in a cache. Get returns the
 * cached resource when there is one. Otherwise it first gets each dependency and then creates and
 * starts a download request, passing along the dependencies' unfinished requests. Disposing a
 * reference lowers its priority and drops one cache registration. Top-level references are also
 * kept in _roots so that Clear can dispose them all. When the cache gives a resource back through
 * HandleReturn, its pending download may be cancelled, the resource is disposed and its
 * registrations on its dependencies are released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using BridaFen.DownloadModule;
using BridaFen.CacheModule;

using BridaFen.Common;

namespace BridaFen.ABLib.Internal
{
    [Inspect]
    public class AssetBundleRepository : IAssetBundleRepository
    {
        [Inspect]
        readonly IDownloadService _downloadService;

        [Inspect]
        readonly ICache<string, IAssetBundleResource> _cache;
        readonly string _urlFormat;

        readonly LinkedList<AssetBundleReference> _roots;
        readonly bool _canCancelStartedRequests;

        public bool verbose;
        
        /// <summary>
        /// The constructor registers HandleReturn with the cache, so every resource the cache gives
        /// back is cleaned up by this instance.
        /// </summary>
        public AssetBundleRepository(IDownloadService downloadService, ICache<string, IAssetBundleResource> cache, string baseURL, bool canCancelStartedRequests = true)
        {
            if (downloadService == null)
                throw new ArgumentNullException("downloadService");

            if (cache == null)
                throw new ArgumentNullException("cache");

            if (baseURL == null)
                throw new ArgumentNullException("baseURL");

            _downloadService = downloadService;
            _cache = cache;
            _cache.Initialize(HandleReturn);

            // The doubled braces survive this first format as placeholders: a baseURL of "cdn"
            // gives "cdn/{0}/{1}", and AddResource later fills these with the platform and the
            // bundle name.
            _urlFormat = string.Format("{0}/{{0}}/{{1}}", baseURL);
            _roots = new LinkedList<AssetBundleReference>();
            _canCancelStartedRequests = canCancelStartedRequests;
        }
        
        /// <summary>
        /// Synchronized makes adding and removing handlers on these events lock the instance.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event Action<AssetBundleDefinition> AssetBundleAdded;
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event Action<AssetBundleDefinition> AssetBundleReturned;

        public IAssetBundleReference Get(AssetBundleDefinition bundle, AssetBundlePriorityType priority = AssetBundlePriorityType.Medium)
        {
            return Get(null, bundle, priority);
        }

        /// <summary>
        /// A non-null parentBundle marks a dependency fetch, whose reference is not tracked in
        /// _roots.
        /// </summary>
        IAssetBundleReference Get(AssetBundleDefinition parentBundle, AssetBundleDefinition bundle, AssetBundlePriorityType priority = AssetBundlePriorityType.Medium)
        {
            IAssetBundleResource resource;
            // On a cache hit the existing resource gets more priority and one more registration,
            // which this reference's dispose action takes back.
            if (_cache.GetResource(bundle.name, out resource))
            {
                var bundleResource = resource as AssetBundleResource;
                bundleResource.IncreasePriority(priority);
                
                _cache.RegisterResource(bundleResource);
            }
            else
            {
                var dependencies = new List<IAssetBundleResource>();
                // Each dependency is fetched through Get and registered once more for the new
                // resource before its temporary reference is disposed, so exactly one extra
                // registration per dependency remains; HandleReturn releases it.
                var refs = FetchDependencies(bundle, priority);
                foreach (var r in refs)
                {
                    var res = r.Resource;
                    _cache.RegisterResource(res);
                    
                    dependencies.Add(res);
                    r.Dispose();
                }

                resource = AddResource(bundle, priority, dependencies);
            }

            var reference = new AssetBundleReference(resource);
            if (parentBundle != null)
            {
                // Dependency references only undo their priority and registration.
                reference.disposeAction = r =>
                {
                    r.Resource.DecreasePriority(priority);
                    _cache.UnregisterResource(r.Resource);
                };
            }
            else
            {
                // A root first leaves _roots and gives up its registration, and only then is a
                // failed or unfinished resource removed.
                reference.disposeAction = r =>
                {
                    r.Resource.DecreasePriority(priority);
                    _roots.Remove(r);
                    
                    _cache.UnregisterResource(r.Resource);
                    
                    // 取得失敗している場合は削除
                    if (!r.Resource.IsCompleted || r.Resource.Error != null)
                    {
                        _cache.TryRemoveResource(r.Resource);
                    }
                };
                
                _roots.AddLast(reference);
            }

            return reference;
        }

        // bundleのdependenciesを持つ依存関係リファレンスを取得
        // 取得失敗した場合は、取得したリファレンスを全て開放した上で、エクセプションを投げる
        IEnumerable<IAssetBundleReference> FetchDependencies(AssetBundleDefinition bundle, AssetBundlePriorityType priority)
        {
            var res = new LinkedList<IAssetBundleReference>();

            try
            {
                // Select is lazy, so the recursive Get calls run inside the foreach below, still
                // within the try; a failure part-way leaves only the references already added to
                // res to be disposed.
                var _res = bundle.dependencies.Select((AssetBundleDefinition d) => Get(bundle, d, priority));
                foreach (var r in _res) res.AddLast(r);
            }
            catch (Exception error)
            {
                try
                {
                    foreach (var r in res) r.Dispose();
                }
                catch (Exception ex)
                {
                    // If the rollback fails too, the rollback failure becomes the message and the
                    // original error is kept as the inner exception.
                    error = new Exception(string.Format("Failed to rollback gracefully, reason: {0}", ex), error);
                }

                throw error;
            }

            return res;
        }

        IAssetBundleResource AddResource(AssetBundleDefinition definition, AssetBundlePriorityType priority, IEnumerable<IAssetBundleResource> dependencies)
        {
            var request = _downloadService.CreateRequest(string.Format(_urlFormat, definition.platform, definition.name), definition.checksum, 0, DownloadRequestType.AssetBundle);
            var resource = new AssetBundleResource(definition, priority, dependencies, request, 5);
            resource.verbose = verbose;

            // The request is started before the resource enters the cache and before
            // AssetBundleAdded is raised.
            StartRequest(resource);
            _cache.AddResource(resource.Name, resource, 1);

            if (AssetBundleAdded != null)
                AssetBundleAdded(definition);

            return resource;
        }

        void StartRequest(AssetBundleResource resource)
        {
            // Only dependency requests that are not yet completed are passed on, and a resource
            // with no dependency list passes null.
            var dependencies = resource.Dependencies == null ? null : resource.Dependencies.Where(d => !d.Request.IsCompleted).Select(d => d.Request);
            _downloadService.StartRequest(resource.Request, dependencies);
        }

        void HandleReturn(string name, IAssetBundleResource resource)
        {
            var a = ((AssetBundleResource)resource);

            // The request is cancelled only when it is unfinished and either not yet started or
            // _canCancelStartedRequests is true; a started request with the flag false keeps
            // running.
            if (!a.Request.IsCompleted)
            {
                if (!a.Request.IsStarted || _canCancelStartedRequests)
                {
                    _downloadService.CancelRequest(a.Request);
                }
            }

            // The resource is disposed before its dependencies are released.
            a.Dispose();

            // Dependenciesの開放
            foreach (var _resource in a.Dependencies)
            {
                _cache.UnregisterResource(_resource);
                
                // 取得失敗している場合は削除
                if (!_resource.IsCompleted || _resource.Error != null)
                {
                    _cache.TryRemoveResource(_resource);
                }
            }

            if (AssetBundleReturned != null)
                AssetBundleReturned(a.Definition);
        }

        public void Clear()
        {
            // The roots are copied first because each root's dispose action removes it from _roots
            // during the loop.
            foreach (var root in _roots.ToArray())
            {
                root.Dispose();
            }

            _roots.Clear();

            _cache.Free(0, true);
        }
    }
}
