using System.Collections;
using BridaFen.MVP.Common;
using BridaFen.MVP.ResourceLoader;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Adds the lines of a cut-in dialogue below each other: one prefab per line, whose
    /// CutinCharacterModel gets the speaker. AddMessage fades the line in; InstantAddMessage shows
    /// it at once.
    /// </summary>
    public class CutInMessageController : MonoBehaviour
    {
        [SerializeField]
        private PrefabInstantiator _instantiator;

        /// <summary>
        /// Optional; when set, it is scrolled to the newest line.
        /// </summary>
        [SerializeField]
        private ScrollRect _scrollRect;

        [SerializeField]
        private float _fadeDuration = 0.25f;

        private void Awake()
        {
            // Only logged; the Add calls then add nothing.
            if (_instantiator == null)
            {
                Debug.LogError("Could not find required component PrefabInstantiator");
            }
        }

        /// <summary>
        /// The line fades in over _fadeDuration when its prefab has a CanvasGroup; otherwise it
        /// shows at once.
        /// </summary>
        public void AddMessage(CutinText text)
        {
            GameObject instance = CreateMessage(text);
            if (instance == null)
            {
                return;
            }

            CanvasGroup group = instance.GetComponent<CanvasGroup>();
            if (group == null || _fadeDuration <= 0)
            {
                return;
            }
            group.alpha = 0;
            StartCoroutine(FadeIn(group));
        }

        public void InstantAddMessage(CutinText text)
        {
            CreateMessage(text);
        }

        /// <summary>
        /// A line with no speaker (CharId 0) gets an empty character model.
        /// </summary>
        private GameObject CreateMessage(CutinText text)
        {
            if (text == null)
            {
                return null;
            }
            if (_instantiator == null)
            {
                return null;
            }

            GameObject instance = _instantiator.InstantiateResource();
            if (instance == null)
            {
                return null;
            }

            var speaker = instance.FindComponentBottom<CutinCharacterModel>(true);
            if (speaker != null)
            {
                speaker.SetModel(text.Character);
            }

            // Lines are added at the bottom, so the newest line is at vertical position 0.
            if (_scrollRect != null)
            {
                _scrollRect.verticalNormalizedPosition = 0;
            }
            return instance;
        }

        private IEnumerator FadeIn(CanvasGroup group)
        {
            float elapsed = 0;
            while (elapsed < _fadeDuration)
            {
                // The line may be destroyed while fading, with the popup.
                if (group == null)
                {
                    yield break;
                }
                group.alpha = elapsed / _fadeDuration;
                yield return null;
                elapsed += Time.deltaTime;
            }
            if (group != null)
            {
                group.alpha = 1;
            }
        }
    }
}
