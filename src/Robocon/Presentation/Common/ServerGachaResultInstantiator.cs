using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Shows the results of a gacha spin: one prefab per result, filled through the
    /// ServerGachaResultModel below it.
    /// </summary>
    public class ServerGachaResultInstantiator : MonoBehaviour
    {
        [SerializeField]
        private PrefabInstantiator _instantiator;

        private void Awake()
        {
            // Only logged; SetResults then shows nothing.
            if (_instantiator == null)
            {
                Debug.LogError("Could not find required component PrefabInstantiator");
            }
        }

        /// <summary>
        /// Old entries are cleared first so a second call does not stack duplicates. Null results
        /// are skipped.
        /// </summary>
        public void SetResults(ServerGachaResult[] results)
        {
            if (_instantiator == null)
            {
                return;
            }

            _instantiator.ClearContent();

            if (results == null)
            {
                return;
            }

            foreach (ServerGachaResult result in results)
            {
                InstantiateResult(result);
            }
        }

        private void InstantiateResult(ServerGachaResult result)
        {
            if (result == null)
            {
                return;
            }
            GameObject instance = _instantiator.InstantiateResource();
            if (instance == null)
            {
                return;
            }
            // A prefab without a ServerGachaResultModel is still instantiated but left unfilled.
            ServerGachaResultModel model = instance.FindComponentBottom<ServerGachaResultModel>(true);
            if (model != null)
            {
                model.SetModel(result);
            }
            // The result's information button opens the product's detail.
            var link = instance.FindComponentBottom<ProductLinkModel>(true);
            if (link != null)
            {
                link.SetModel(result.ProductType, result.ProductId);
            }
        }
    }
}
