/*
 * Flies one kicker text per buff of the robot's AI chip whenever the robot's AiId differs from the
 * model's LastAiId. It then stores the new id, so later checks with the same chip show nothing.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Common.Animation;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotAIKickerView : BaseGamerRobotView
    {
        [SerializeField]
        private KickerTextController _kickerController;

        protected override void OnAllChecked(GamerRobotModel model)
        {
            if (_kickerController == null)
            {
                // The check ends here without updating LastAiId, so the buffs will fly once a
                // controller is present.
                Debug.LogErrorFormat("No kicker controller");
                return;
            }

            if (model.LastAiId != model.Robot.AiId)
            {
                model.LastAiId = model.Robot.AiId;
                AIChip aiChip = model.Robot.MasterAI;

                if (aiChip != null)
                {
                    foreach (var pair in aiChip.GetBuffs())
                    {
                        _kickerController.FlyText(string.Format("{0} +{1}", pair.Key, pair.Value));
                    }
                }
            }
        }
    }
}
