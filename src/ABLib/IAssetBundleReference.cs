/*
 * Disposable handle that exposes one asset bundle resource through Resource.
 */
using System;

namespace BridaFen.ABLib
{
    public interface IAssetBundleReference: IDisposable
    {
        IAssetBundleResource Resource { get; }
    }
}
