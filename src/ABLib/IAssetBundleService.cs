using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BridaFen.ABLib
{
    /// <summary>
    /// <para>Request to load an asset manually.</para>
    /// </summary>
    public interface IAssetBundleService : IDisposable
    {
        IAssetBundleRepository AssetBundleRepository { get; }
        IAssetDefinitionRepository AssetDefinitionRepository { get; }

        /// <summary>
        /// Preload assets which are listed by its name.
        /// </summary>
        ICancelableOperation PreloadAsset<T>(
            string assetBundleName,
            string assetName,
            AssetBundlePriorityType priority = AssetBundlePriorityType.Background,
            Action<float> progressCallback = null,
            Action<Exception> callback = null
        );

        /// <summary>
        /// Preload assets which are listed by its path.
        /// </summary>
        ICancelableOperation PreloadAsset(
            string assetPath,
            AssetBundlePriorityType priority = AssetBundlePriorityType.Background,
            Action<float> progressCallback = null,
            Action<Exception> callback = null
        );

        /// <summary>
        /// Preload a set of assets.
        /// </summary>
        ICancelableOperation PreloadAssets(
            string[] assetBundleNames,
            string[] assetNames,
            Type[] assetTypes,
            AssetBundlePriorityType priority = AssetBundlePriorityType.Background,
            Action<float> progressCallback = null,
            Action<Exception[]> callback = null
        );

        /// <summary>
        /// Preload a set of assets.
        /// </summary>
        ICancelableOperation PreloadAssets(
            string[] assetPaths,
            AssetBundlePriorityType priority = AssetBundlePriorityType.Background,
            Action<float> progressCallback = null,
            Action<Exception[]> callback = null
        );

        /// <summary>
        /// Preload a scene which is exists in an asset bundle.
        /// </summary>
        ICancelableOperation PreloadScene(
            string assetBundleName,
            string assetName,
            AssetBundlePriorityType priority = AssetBundlePriorityType.Background,
            Action<float> progressCallback = null,
            Action<Exception> callback = null
        );

        /// <summary>
        /// Preload a scene which is exists in an asset bundle.
        /// </summary>
        ICancelableOperation PreloadScene(
            string assetPath,
            AssetBundlePriorityType priority = AssetBundlePriorityType.Background,
            Action<float> progressCallback = null,
            Action<Exception> callback = null
        );

        /// <summary>
        /// Preload scenes which exist in asset bundles.
        /// </summary>
        ICancelableOperation PreloadScenes(
            string[] assetBundleNames,
            string[] assetNames,
            AssetBundlePriorityType priority = AssetBundlePriorityType.Background,
            Action<float> progressCallback = null,
            Action<Exception[]> callback = null
        );

        /// <summary>
        /// Preload scenes which exist in asset bundles.
        /// </summary>
        ICancelableOperation PreloadScenes(
            string[] assetPaths,
            AssetBundlePriorityType priority = AssetBundlePriorityType.Background,
            Action<float> progressCallback = null,
            Action<Exception[]> callback = null
        );

        /// <summary>
        /// Instantiate an asset which is listed by its name.
        /// </summary>
        ICancelableOperation InstantiateAsset<T>(
            string assetBundleName,
            string assetName,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T> callback
        ) where T : UnityEngine.Object;

        /// <summary>
        /// Instantiate an asset which is listed by its path.
        /// </summary>
        ICancelableOperation InstantiateAsset<T>(
            string assetPath,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T> callback
        ) where T : UnityEngine.Object;

        /// <summary>
        /// Instantiate an asset which is listed by its name.
        /// </summary>
        ICancelableOperation InstantiateAsset<T>(
            string assetBundleName,
            string assetName,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T> callback,
            Vector3 position,
            Quaternion rotation
        ) where T : UnityEngine.Object;

        /// <summary>
        /// Instantiate an asset which is listed by its path.
        /// </summary>
        ICancelableOperation InstantiateAsset<T>(
            string assetPath,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T> callback,
            Vector3 position,
            Quaternion rotation
        ) where T : UnityEngine.Object;

        /// <summary>
        /// <para>Instantiate a sub asset which is listed by its name and sub asset name.</para>
        /// <para>A sub asset is a child asset of other asset. For example, a texture in a material, audio in a bank.</para>
        /// </summary>
        ICancelableOperation InstantiateSubAsset<T>(
            string assetBundleName,
            string assetName,
            string subAssetName,
            bool loadAsynchronously, AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T> callback
        ) where T : UnityEngine.Object;

        /// <summary>
        /// <para>Instantiate a sub asset which is listed by its path.</para>
        /// <para>A sub asset is a child asset of other asset. For example, a texture in a material, audio in a bank.</para>
        /// </summary>
        ICancelableOperation InstantiateSubAsset<T>(
            string assetPath,
            string subAssetName,
            bool loadAsynchronously, AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T> callback
        ) where T : UnityEngine.Object;

        /// <summary>
        /// <para>Instantiate a sub asset which is listed by its name and sub asset name.</para>
        /// <para>A sub asset is a child asset of other asset. For example, a texture in a material, audio in a bank.</para>
        /// </summary>
        ICancelableOperation InstantiateSubAsset<T>(
            string assetBundleName,
            string assetName,
            string subAssetName,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T> callback,
            Vector3 position,
            Quaternion rotation
        ) where T : UnityEngine.Object;

        /// <summary>
        /// <para>Instantiate a sub asset which is listed by its path.</para>
        /// <para>A sub asset is a child asset of other asset. For example, a texture in a material, audio in a bank.</para>
        /// </summary>
        ICancelableOperation InstantiateSubAsset<T>(
            string assetPath,
            string subAssetName,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T> callback,
            Vector3 position,
            Quaternion rotation
        ) where T : UnityEngine.Object;

        /// <summary>
        /// <para>Instantiate a sub assets which is listed by its name and sub asset name.</para>
        /// <para>A sub asset is a child asset of other asset. For example, a texture in a material, audio in a bank.</para>
        /// </summary>
        ICancelableOperation InstantiateSubAssets<T>(
            string assetBundleName,
            string assetName,
            string[] subAssetNames,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T[]> callback
        ) where T : UnityEngine.Object;

        /// <summary>
        /// <para>Instantiate a sub assets which is listed by its path.</para>
        /// <para>A sub asset is a child asset of other asset. For example, a texture in a material, audio in a bank.</para>
        /// </summary>
        ICancelableOperation InstantiateSubAssets<T>(
            string assetPath,
            string[] subAssetNames,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T[]> callback
        ) where T : UnityEngine.Object;

        /// <summary>
        /// <para>Instantiate a sub assets which is listed by its name and sub asset name.</para>
        /// <para>A sub asset is a child asset of other asset. For example, a texture in a material, audio in a bank.</para>
        /// </summary>
        ICancelableOperation InstantiateSubAssets<T>(
            string assetBundleName,
            string assetName,
            string[] subAssetNames,
            bool loadAsynchronously, AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T[]> callback,
            Vector3 position,
            Quaternion rotation
        ) where T : UnityEngine.Object;

        /// <summary>
        /// <para>Instantiate a sub assets which is listed by its path.</para>
        /// <para>A sub asset is a child asset of other asset. For example, a texture in a material, audio in a bank.</para>
        /// </summary>
        ICancelableOperation InstantiateSubAsset<T>(
            string assetPath,
            string[] subAssetNames,
            bool loadAsynchronously, AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception, T[]> callback,
            Vector3 position,
            Quaternion rotation
        ) where T : UnityEngine.Object;

        /// <summary>
        /// Load a scene which is listed by its name.
        /// </summary>
        ICancelableOperation LoadScene(
            string assetBundleName,
            string assetName,
            bool additive,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception> callback
        );

        /// <summary>
        /// Load a scene which is listed by its path.
        /// </summary>
        ICancelableOperation LoadScene(
            string assetPath,
            bool additive,
            bool loadAsynchronously,
            AssetBundlePriorityType priority,
            Action<float> progressCallback,
            Action<Exception> callback
        );
    }

    /// <summary>
    /// Handle that stops an operation already started.
    /// </summary>
    public interface ICancelableOperation
    {
        void Cancel();
    }
}
