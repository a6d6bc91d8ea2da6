using System;
using UnityEngine;
using BridaFen.ABLib;
using BridaFen.DownloadModule;

namespace BridaFen.PerfViewer
{
    /// <summary>
    /// On-screen performance readout for debug builds: follows the anomaly detectors and the
    /// asset-bundle and download services it is given, and keeps the latest figures as text.
    /// </summary>
    public class PerfView : MonoBehaviour, IDisposable
    {
        public BridaFen.PerfLib.IAnomalyDetector FrameTimeAnomalyDetector { get; set; }
        public BridaFen.PerfLib.IAnomalyDetector HeapAnomalyDetector { get; set; }
        public IAssetBundleService AssetBundleService { get; set; }
        public IDownloadService DownloadService { get; set; }

        public string Text { get; private set; }

        void Update()
        {
            Text = string.Format( "frame {0} heap {1}",
                FrameTimeAnomalyDetector == null ? "-" : FrameTimeAnomalyDetector.Stats.Last.ToString( "0.000" ),
                HeapAnomalyDetector == null ? "-" : HeapAnomalyDetector.Stats.Last.ToString( "0" ) );
        }

        public void Dispose()
        {
            Destroy( gameObject );
        }
    }

    public static class PerfViewFactory
    {
        public static PerfView Create( Transform parent, string name )
        {
            var view = new GameObject( name ).AddComponent<PerfView>();
            view.transform.SetParent( parent, false );
            return view;
        }
    }
}
