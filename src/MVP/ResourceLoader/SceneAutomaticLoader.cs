/*
 * Automatic loader whose load goes to the shared ResourceLoaderController's scene path, using the
 * stored resource name.
 */
using UnityEngine;
using BridaFen.MVP.ResourceLoader.Messages;
using BridaFen.Common.Singleton;

namespace BridaFen.MVP.ResourceLoader
{
    public class SceneAutomaticLoader : BaseAutomaticLoader
    {
        protected override LoadResponse CallLoader()
        {
            return Singleton<ResourceLoaderController>.instance.LoadScene(_resourceName);
        }

    }
}
