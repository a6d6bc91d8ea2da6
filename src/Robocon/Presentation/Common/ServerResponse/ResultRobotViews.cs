/*
 * Views bound to a ResultRobotModel show a robot's post-battle result. Two abstract bases, one
 * plain and one that drives a UIBehaviour component, add a rule to CheckModel: a model with a null
 * Result is rejected. The concrete views fly one kicker text per stat buff gained on a level-up,
 * show or hide a level-up label, and write the XP change using a separate format for zero.
 */
using BridaFen.MVP.Common;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using BridaFen.Robocon.Presentation.Common.Animation;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    public abstract class BaseResultRobotView : SingleEventView<ResultRobotModel>
    {
        /// <summary>
        /// The base check runs first, so Result is never read on a model that the base check
        /// rejects.
        /// </summary>
        protected override bool CheckModel(ResultRobotModel model)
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

    public abstract class BaseResultRobotView<V> : SingleEventView<V, ResultRobotModel> where V : UIBehaviour
    {
        protected override bool CheckModel(ResultRobotModel model)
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

    public class ResultRobotKickerView : BaseResultRobotView
    {
        [SerializeField]
        private KickerTextController _kickerController;

        protected override void OnAllChecked(ResultRobotModel model)
        {
            if(!model.Result.isLevelUp)
            {
                return;
            }

            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            var robot = gamer.GamerRobotForFamilyId(model.Result.FamilyId);
            var master = robot.Master;
            // The buffs are taken between the levels before and after the battle. Each entry is
            // flown as "Key +Value", so a key K with value 5 becomes "K +5".
            var buffs = master.GetBuffs(model.Result.Before.Level, model.Result.After.Level);
            foreach(var buff in buffs)
            {
                _kickerController.FlyText(string.Format("{0} +{1}", buff.Key, buff.Value));
            }
        }

    }

    public class ResultRobotLevelUpView : BaseResultRobotView<Text>
    {
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(ResultRobotModel model)
        {
            if (model.Result.isLevelUp)
            {
                _uiComponent.gameObject.SetActive(true);
                // The format is passed with no arguments, so it must contain no placeholders.
                // Escaped braces {{ and }} become single braces.
                _uiComponent.text = string.Format(_format);
            }
            else
            {
                _uiComponent.gameObject.SetActive(false);
            }
        }
    }

    public class ResultRobotXPView : BaseResultRobotView<Text>
    {
        [SerializeField]
        private string _format;

        [SerializeField]
        private string _zeroFormat;

        protected override void OnAllChecked(ResultRobotModel model)
        {
            // Only a DeltaXP of exactly 0 uses _zeroFormat; positive and negative changes such as
            // 12 or -5 use _format.
            if (model.DeltaXP == 0)
            {
                _uiComponent.text = string.Format(_zeroFormat, model.DeltaXP);
            }
            else
            {
                _uiComponent.text = string.Format(_format, model.DeltaXP);
            }
        }
    }
}
