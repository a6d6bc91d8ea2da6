/*
 * Drives the step-by-step reveal of a stage result screen. StageEventModel wraps a stage result
 * response and forwards it to a StageResultModel before raising its event.
 * StageResultGlitterController activates its sections one at a time. It starts each section's view
 * Draw coroutine and then waits until the StageResultModel's Drawn call resumes it. After the last
 * section it shows the button panel and raises done. The concurrent controller starts every view's
 * Draw at once, and StageResult3DHolder switches its camera on or off by the name of the top
 * popup.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common.Animation;
using BridaFen.MVP;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    public class StageEventModel : MonoEventModel<StageEventModel>
    {
        [SerializeField]
        private StageResultModel _resultModel;
        private StageResultResponse _stageResult;

        public StageResultResponse Event
        {
            get { return _stageResult; }
        }

        public override bool IsEmpty
        {
            get { return _stageResult == null; }
        }

        public void SetModel(StageResultResponse stageEvent)
        {
            if (stageEvent == null)
            {
                _stageResult = null;
                this.UpdateResultModel(null);
                RaiseEvent(this);
            }
            else
            {
                _stageResult = stageEvent;
                this.UpdateResultModel(_stageResult);
                RaiseEvent(this);
            }
        }

        /// <summary>
        /// This forwards the _stageResult field, not the parameter, so SetModel must assign the
        /// field before calling it. Both branches do, which keeps the two values equal.
        /// </summary>
        private void UpdateResultModel(StageResultResponse model)
        {
            if (_resultModel != null)
            {
                _resultModel.SetModel(_stageResult);
            }
        }
    }

    public class StageResult3DHolder : MonoBehaviour
    {

        [SerializeField]
        public GameObject[] _stars;

        [SerializeField]
        public Animator _animation;

        [SerializeField]
        private GameObject _camera;

        /// <summary>
        /// Runs every frame. The camera is on while the top popup is StageResultVictoryPopup and
        /// off under any other popup; with no popup it keeps its last state.
        /// </summary>
        public void Update()
        {
            var topPopup = SingletonUnit<PopupSystemController>.instance.Peek();
            if (topPopup == null)
            {
                return;
            }

            if(topPopup.PopupName == "StageResultVictoryPopup")
            {
                _camera.SetActive(true);
            }
            else
            {
                _camera.SetActive(false);
            }
        }
    }

    public class StageResultConcurrentDrawGlitterController : MonoBehaviour
    {
        [SerializeField]
        private StageResultModel _model;
        [SerializeField]
        private BaseStageResultView[] _views;

        /// <summary>
        /// Each non-null view is activated and its Draw is started on this controller in the same
        /// frame, without waiting for any to finish. The iterator itself ends after a single yield.
        /// </summary>
        public IEnumerator Go()
        {
            if (_views != null)
            {
                for (var i = 0; i < _views.Length; ++i)
                {
                    var view = _views[i];
                    if (view != null)
                    {
                        view.gameObject.SetActive(true);
                        StartCoroutine(view.Draw());
                    }
                }
            }
            yield return 0;
        }

    }

    public class StageResultGlitterController : MonoBehaviour
    {
        [SerializeField]
        private StageResultModel _model;
        [SerializeField]
        private GameObject[] _sections;
        [SerializeField]
        private GameObject _buttonPanel;

        public event System.Action done;

        private IEnumerator _glitter;

        void Awake()
        {
            _model.SubscribeViewDraw(this.OnContinue);
        }

        /// <summary>
        /// Go must run before any Drawn call, because _glitter stays null until then. Each call
        /// moves the reveal on by one section.
        /// </summary>
        private void OnContinue()
        {
            _glitter.MoveNext();
        }

        public IEnumerator Go()
        {
            _glitter = Draw();
            _glitter.MoveNext();
            yield return 0;
        }

        /// <summary>
        /// Sections with no BaseStageResultView in their children are activated without a pause.
        /// Example with three sections where only the second and third have views: the first step
        /// activates sections 0 and 1 and pauses after starting 1, the next Drawn activates 2 and
        /// pauses, and the third Drawn shows the button panel and starts Callback.
        /// </summary>
        private IEnumerator Draw()
        {
            if (_sections != null)
            {
                for (var i = 0; i < _sections.Length; ++i)
                {
                    _sections[i].SetActive(true);
                    var view = _sections[i].GetComponentInChildren<BaseStageResultView>();
                    if (view != null)
                    {
                        StartCoroutine(view.Draw());
                        yield return true;
                    }
                }
            }
            _buttonPanel.SetActive(true);
            StartCoroutine(Callback());
        }

        /// <summary>
        /// done is checked before the wait, so if nothing is subscribed at that moment the
        /// coroutine ends at once. Otherwise the handlers run after the end-of-frame wait.
        /// </summary>
        private IEnumerator Callback()
        {
            if (done != null)
            {
                yield return new WaitForEndOfFrame();
                done();
            }
        }
    }
}
