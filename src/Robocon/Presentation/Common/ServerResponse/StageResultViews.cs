/*
 * Views that present a StageResultModel on the result screen. Both abstract bases reject a model
 * whose Result is null, and the plain base adds an empty Draw coroutine that the glitter
 * controllers start for each section. The gold and XP views are shown only for values above zero.
 * The rewards, stars and units views animate their content in Draw and then call the model's Drawn
 * so the sequence can move to the next section. Every early exit in the rewards and units Draw
 * also calls Drawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Model.ExtraResult;
using BridaFen.MVP.Common;
using ThriftMasterData;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.Common;
using BridaFen.Robocon.App.Common.Audio;
using BridaFen.Common.Singleton;


namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    public abstract class BaseStageResultView : SingleEventView<StageResultModel>
    {
        protected override bool CheckModel(StageResultModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            if (model.Result == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The default ends at once without calling Drawn. An override used in a
        /// StageResultGlitterController section must call _model.Drawn when it finishes, or the
        /// next section is never reached.
        /// </summary>
        public virtual IEnumerator Draw()
        {
            yield break;
        }
    }

    public abstract class BaseStageResultView<V> : SingleEventView<V, StageResultModel> where V : UIBehaviour
    {
        protected override bool CheckModel(StageResultModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            if (model.Result == null)
            {
                return false;
            }
            return true;
        }
    }

    public class StageResultGoldView : BaseStageResultView<Text>
    {
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(StageResultModel model)
        {
            Domain.Networking.Responses.StageResultResponse result = model.Result;
            ItemContents ic = result.Gold;

            // Gold is shown only when the response has Gold contents with EarnValue above zero. A
            // null Gold or zero earned hides the whole view object.
            if (ic != null && ic.EarnValue > 0)
            {
                base.gameObject.SetActive(true);
                _uiComponent.text = string.Format(_format, model.Result.Gold.EarnValue);
            }
            else
            {
                base.gameObject.SetActive(false);
            }
            
        }

        protected override void OnModelNotChecked(StageResultModel model)
        {
            base.gameObject.SetActive(false);
        }
    }

    public class StageResultRewardsView : BaseStageResultView
    {
        [SerializeField]
        private PrefabAutomaticInstantiator _loader;

        [SerializeField]
        private float _timeBetweenLoads;
        private bool _skipDelay = false;

        /// <summary>
        /// Loading starts in Awake; Draw polls IsLoaded every frame before it instantiates
        /// anything.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _loader.Load(null);
        }

        protected override void OnAllChecked(StageResultModel model)
        {
        }

        /// <summary>
        /// Rewards are added one per loop pass, each followed by a _timeBetweenLoads wait. Four
        /// rewards at 0.5 s give four waits, 2 s in all, including the wait after the last reward,
        /// then one end-of-frame wait before Drawn.
        /// </summary>
        public override IEnumerator Draw()
        {
            while (!_loader.IsLoaded)
            {
                yield return new WaitForEndOfFrame();
            }
            if (_model.IsEmpty)
            {
                _model.Drawn();
                yield break;
            }
            var rewards = _model.Result.GetAllRewards();
            if (rewards == null)
            {
                _model.Drawn();
                yield break;
            }
            // An empty list still waits one end of frame before Drawn, unlike the empty-model and
            // null-list exits.
            if (rewards.Count == 0)
            {
                yield return new WaitForEndOfFrame();
                _model.Drawn();
                yield break;
            }
            for (int index = 0; index < rewards.Count; ++index)
            {
                this.AddRewardInstance(rewards[index]);

                if (!_skipDelay)
                {
                    yield return new WaitForSeconds(_timeBetweenLoads);
                }
            }
            yield return new WaitForEndOfFrame();
            _model.Drawn();
        }

        /// <summary>
        /// Only waits not yet started are skipped; a wait already under way runs to its end. The
        /// return value is the configured per-reward delay.
        /// </summary>
        public float SkipDelay()
        {
            _skipDelay = true;
            return _timeBetweenLoads;
        }

        private void AddRewardInstance(BridaFen.Robocon.Domain.Model.RewardProduct reward)
        {
            if (reward == null)
            {
                return;
            }
            var model = _loader.InstantiateResource<StageRewardModel>(true);
            // A null model from the loader skips just this reward; the loop and its delay
            // continue.
            if (model == null)
            {
                return;
            }
            model.SetModel(reward);
        }
    }

    public class StageResultStarsView : BaseStageResultView
    {
        [SerializeField]
        private Graphic[] _stars;
        [SerializeField]
        private GameObject _starBacks;
        [SerializeField]
        private AudioPlaySFX _sfx;
        [SerializeField]
        private Animator _animation;
        [SerializeField]
        private GameObject _3dPrefab;
        private UnityEngine.GameObject _view3DModel = null;

        private StageResult3DHolder _3d;

        protected override void OnAllChecked(StageResultModel model)
        {
            // The star backs are hidden only when the post-battle action is Survival.
            var shouldShow = Singleton<StorySceneState>.instance.PostBattleAction != StorySceneState.PostBattle.Survival;
            _starBacks.SetActive(shouldShow);
        }

        private void Instantiate3DModel()
        {
            if (_3dPrefab == null)
            {
                return;
            }
            _view3DModel = GameObject.Instantiate(_3dPrefab);
            if (_view3DModel == null)
            {
                return;
            }
            // The instance is parented to this view's object and tracked in _view3DModel so that
            // OnDestroy can destroy it.
            _view3DModel.transform.SetParent(base.gameObject.transform);
        }

        private void Destroy3DView()
        {
            if (_view3DModel == null)
            {
                return;
            }
            GameObject.Destroy(_view3DModel);
            _view3DModel = null;
        }

        private void OnDestroy()
        {
            Destroy3DView();
        }

        public override IEnumerator Draw()
        {
            this.Instantiate3DModel();
            // _3d supplies the 3D stars and animator used below, so a holder must be found for any
            // draw that reaches the star loop.
            _3d = MVP.Common.ComponentUtility.FindComponentBottomUp<StageResult3DHolder>(gameObject, true);
            // 星の表示数が最大3をこえるかが 0 をしたまわるなら、表示しない。
            var stars = this._model.Result.Stars;
            var oldStars = this._model.Result.OldStars;
            if (0 > stars || stars > 3)
            {
                yield break;
            }
            // A star count larger than the number of assigned 2D star graphics also ends the draw.
            // Neither this exit nor the range check above calls Drawn.
            if (this._stars.Length < stars)
            {
                yield break;
            }
            yield return new WaitForSeconds(0.25f);
            // Each star below Stars gets its 2D graphic. Only indexes at or above OldStars also
            // light the 3D star and play the sound. For example, OldStars 1 and Stars 3 shows 2D
            // stars 0 to 2, lights 3D stars 1 and 2, and plays the sound twice, with 0.25 s
            // between stars.
            for (int i = 0; i < stars; ++i)
            {
                _stars[i].gameObject.SetActive(true);
                if(oldStars <= i)
                {
                    _3d._stars[i].SetActive(true);
                    _sfx.PlaySFX();
                }
                yield return new WaitForSeconds(0.25f);
            }
            // Both the 2D and 3D animators play their victory states. For three stars the whole
            // draw takes about 1.25 s plus a frame before Drawn.
            this._animation.Play("Victory");
            this._3d._animation.Play("Victory3D");
            yield return new WaitForSeconds(0.25f);
            yield return new WaitForEndOfFrame();
            _model.Drawn();
        }
    }

    public class StageResultUnitsView : BaseStageResultView
    {
        [SerializeField]
        private PrefabAutomaticInstantiator _loader;

        protected override void Awake()
        {
            base.Awake();
            _loader.Load(null);
        }

        protected override void OnAllChecked(StageResultModel model)
        {
        }

        /// <summary>
        /// Only a Units dictionary with exactly one key is drawn; no keys or more than one key go
        /// straight to Drawn. The robots under that key are added one every 0.125 s, so four robots
        /// take 0.5 s before the end-of-frame wait and Drawn.
        /// </summary>
        public override IEnumerator Draw()
        {
            while (!_loader.IsLoaded)
            {
                yield return new WaitForEndOfFrame();
            }
            if (_model.IsEmpty)
            {
                _model.Drawn();
                yield break;
            }
            var units = _model.Result.Units;
            if (units == null)
            {
                _model.Drawn();
                yield break;
            }
            if (units.Count == 0)
            {
                _model.Drawn();
                yield break;
            }

            if (units.Count > 1)
            {
                _model.Drawn();
                yield break;
            }
            foreach (var key in units.Keys)
            {
                var unitArray = units[key];
                for (int index = 0; index < unitArray.Length; ++index)
                {
                    this.AddUnitInstance(unitArray[index]);
                    yield return new WaitForSeconds(0.125f);
                }
                break;
            }
            yield return new WaitForEndOfFrame();
            _model.Drawn();
        }

        private void AddUnitInstance(BridaFen.Robocon.Domain.Model.ResultRobot robot)
        {
            if (robot == null)
            {
                return;
            }
            // Each robot gets its own ResultRobotModel from the loader, and SetModel fills that
            // model's robot and before and after stats children.
            var model = _loader.InstantiateResource<ResultRobotModel>(true);
            if (model == null)
            {
                return;
            }
            model.SetModel(robot);
        }
    }

    public class StageResultXPView : BaseStageResultView<Text>
    {
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(StageResultModel model)
        {
            var addXp = model.Result.Xp;
            // Zero or negative Xp hides the view object.
            if (addXp > 0)
            {
                base.gameObject.SetActive(true);
                _uiComponent.text = string.Format(_format, model.Result.Xp);
            }
            else
            {
                base.gameObject.SetActive(false);
            }
        }

        protected override void OnModelNotChecked(StageResultModel model)
        {
            base.gameObject.SetActive(false);
        }
    }
}
