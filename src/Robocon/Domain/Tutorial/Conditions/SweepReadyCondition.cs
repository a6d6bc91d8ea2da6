/*
 * Decides whether the stage shown by the current scene's active StageDetailModel can be swept
 * once. The StageDetailModel is found and cached on the first check, and it must be non-empty with
 * an active game object. A sweep of one clear must fit the VIP sweep limit, and the stage needs at
 * least MIN_STAR_FOR_RAID stars. The clear limit, when positive, must leave room for one more
 * clear, and the campaign energy must cover the stage's energy cost.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public class SweepReadyCondition : BaseTutorialCondition
    {
        private StageDetailModel _currentStage;

        public SweepReadyCondition(TutorialCondition model)
        {
            SetModel(model);
        }

        public override ConditionType Type
        {
            get { return ConditionType.SweepReady; }
        }

        public override bool IsConditionMet()
        {
            if (!GetCurrentStageDetail())
            {
                return false;
            }

            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            if (gamer == null)
            {
                return false;
            }

            var stage = _currentStage.Stage.Stage;
            // One clear is checked, and the limits and costs below add or multiply by this count.
            var numClears = 1;
            if (numClears > gamer.VIP.GetSweepLimit())
            {
                return false;
            }

            if (_currentStage.Stage.Stars < Const.MIN_STAR_FOR_RAID)
            {
                return false;
            }

            // A ClearLimit of 0 or less skips this check; with a limit of 3 and 2 clears counted,
            // one more makes 3, which passes.
            if (stage.ClearLimit > 0 && gamer.GetCurrentStageClears(stage.Id) + numClears > stage.ClearLimit)
            {
                return false;
            }

            if (gamer.Stats == null || gamer.Stats.CalculatedCampaignEnergy < (stage.EnergyCost * numClears))
            {
                return false;
            }

            return true;
        }

        private bool GetCurrentStageDetail()
        {
            if (_currentStage == null)
            {
                _currentStage = GetComponentInCurrentScene<StageDetailModel>();
            }
            if (_currentStage == null)
            {
                return false;
            }
            if (_currentStage.IsEmpty)
            {
                return false;
            }
            if (_currentStage.gameObject == null)
            {
                return false;
            }
            // An inactive detail object fails the check even when it holds a stage.
            if (!_currentStage.gameObject.activeSelf)
            {
                return false;
            }
            return true;
        }
    }
}
