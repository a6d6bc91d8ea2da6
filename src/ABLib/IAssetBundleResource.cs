/*
 * Contract for one asset bundle being fetched: its name, definition, dependencies, download
 * request, loaded bundle or error, and its completion and progress state, with an event for each.
 */
using System;
using System.Collections.Generic;
using BridaFen.DownloadModule;
using UnityEngine;

namespace BridaFen.ABLib
{
    public interface IAssetBundleResource
    {
        string Name { get; }
        AssetBundleDefinition Definition { get; }
        IEnumerable<IAssetBundleResource> Dependencies { get; }
        IDownloadRequest Request { get; }
        AssetBundle AssetBundle { get; }
        Exception Error { get; }

        bool IsCompleted { get; }
        float Progress { get; }

        event Action<Exception, IAssetBundleResource> Completed;
        event Action<IAssetBundleResource, float> ProgressChanged;

        /// <summary>
        /// Each priority change moves a signed load priority and an unsigned download salience
        /// together in one call.
        /// </summary>
        void IncreasePriority(int loadPriority, uint downloadSalience);
        void DecreasePriority(int loadPriority, uint downloadSalience);
    }
}
