using System;
using System.Collections;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using Thrift;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.App.Services
{
    /// <summary>
    /// Downloads the master data, reads it and stores it in the model manager, then tells the
    /// server client its version and raises OnComplete. A failure shows the restart popup.
    /// </summary>
    public class MasterDataService : Singleton<MasterDataService>
    {
        public Action OnComplete;

        public void MasterDataGetRequest(int version, string url)
        {
            StartCoroutine(Download(version, url));
        }

        private IEnumerator Download(int version, string url)
        {
            var request = new WWW(url);
            while (!request.isDone && request.error == null)
            {
                yield return null;
            }

            if (request.error != null)
            {
                ServerErrorHandler.HandleAny(string.Format("Master data download failed: {0}", request.error));
                yield break;
            }

            MasterData masterData;
            string error = ThriftUtility.Load(request.bytes, AppConfig.masterdataName, out masterData, ThriftUtility.SecureMode.None);
            if (error != null)
            {
                ServerErrorHandler.HandleAny(error);
                yield break;
            }

            SuperNovaModelManager.Instance.Set<MasterData>(masterData);
            Singleton<RoboconSupernovaService>.instance.MasterDataVersion = version;

            if (OnComplete != null)
            {
                OnComplete();
            }
        }
    }
}
