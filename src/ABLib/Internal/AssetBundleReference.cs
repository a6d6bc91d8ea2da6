using System;

namespace BridaFen.ABLib.Internal
{
    /// <summary>
    /// A hold on a bundle resource; disposing it runs the repository's dispose action once.
    /// </summary>
    public class AssetBundleReference : IAssetBundleReference
    {
        public Action<AssetBundleReference> disposeAction;

        bool _disposed;

        public AssetBundleReference(IAssetBundleResource resource)
        {
            if (resource == null)
                throw new ArgumentNullException("resource");

            Resource = resource;
        }

        public IAssetBundleResource Resource { get; private set; }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            if (disposeAction != null)
                disposeAction(this);
        }
    }
}
