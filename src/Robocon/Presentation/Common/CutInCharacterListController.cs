using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Lists the characters who speak in a cut-in dialogue: one prefab per character, filled through
    /// the CutinCharacterModel below it.
    /// </summary>
    public class CutInCharacterListController : MonoBehaviour
    {
        [SerializeField]
        private PrefabInstantiator _instantiator;

        private void Awake()
        {
            // Only logged; AddCharacter then adds nothing.
            if (_instantiator == null)
            {
                Debug.LogError("Could not find required component PrefabInstantiator");
            }
        }

        /// <summary>
        /// A null character is skipped. A prefab without a CutinCharacterModel is still added, but
        /// left unfilled.
        /// </summary>
        public void AddCharacter(CutinCharacter character)
        {
            if (character == null)
            {
                return;
            }
            if (_instantiator == null)
            {
                return;
            }

            GameObject instance = _instantiator.InstantiateResource();
            if (instance == null)
            {
                return;
            }

            var model = instance.FindComponentBottom<CutinCharacterModel>(true);
            if (model != null)
            {
                model.SetModel(character);
            }
        }
    }
}
