/*
 * Boots the tutorial system at scene start and tells the startup service once the tutorial reports
 * completion. InitializeTutorial reuses a TutorialSystem already in the scene or creates one,
 * subscribes to its OnComplete and then calls BootStrap. The completion handler waits until the
 * end of the frame before calling TutorialChecked.
 */
using BridaFen.Robocon.App.Services;
using System.Collections;
using UnityEngine;

namespace BridaFen.Robocon.App.Tutorial
{
    public class TutorialInitializer : MonoBehaviour
    {
        [SerializeField]
        private bool _initializeOnAwake = default(bool);

        private StartupService _startupService = default(StartupService);

        private void Awake()
        {
            if (_initializeOnAwake)
            {
                InitializeTutorial();
            }

            // Assigned after InitializeTutorial has run, but the completion path reads it only
            // inside the coroutine after WaitForEndOfFrame, which comes after Awake returns.
            _startupService = FindObjectOfType<StartupService>();
        }

        public void InitializeTutorial()
        {
            bool isFinishedStory = false;

            if (isFinishedStory)
            {
                // ストーリーチュートリアルを 1-1 まで通過している場合は、以後のチュートリアルはスキップする。
                _startupService.TutorialChecked();
            }
            else
            {
                // チュートリアル用のゲームオブジェクトを作成する。
                {
                    var tutorialSystem = FindObjectOfType<TutorialSystem>();

                    if (tutorialSystem != null)
                    {
                        tutorialSystem.OnComplete += TutorialInitialized;
                        tutorialSystem.BootStrap();
                    }
                    else
                    {
                        var tutorialSystemObject = new GameObject();

                        tutorialSystemObject.name = "-TutorialSystem";

                        var tutorial = tutorialSystemObject.AddComponent<TutorialSystem>();

                        tutorial.OnComplete += TutorialInitialized;
                        tutorial.BootStrap();

                        // Only a system created here is kept across scene loads; one found in the
                        // scene is left as it is.
                        DontDestroyOnLoad(tutorialSystemObject);
                    }
                }

            }
        }

        private void TutorialInitialized()
        {
            StartCoroutine(Initialized());
        }

        private IEnumerator Initialized()
        {
            yield return new WaitForEndOfFrame();

            _startupService.TutorialChecked();
        }
    }
}
