/*
 * Views that render a LoadingTipsModel. Two abstract bases, with and without a UIBehaviour
 * component, reject a model that has no tip. The concrete Text views show the tip's Id, its
 * message, or a zero-padded numbered title.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BridaFen.MVP.Common;
using ThriftMasterData;


namespace BridaFen.Robocon.Presentation.Common {

    public abstract class BaseLoadingTipsView : SingleEventView<LoadingTipsModel> {
        protected override bool CheckModel(LoadingTipsModel model) {
            if (!base.CheckModel (model))
                return false;

            if (model.LoadingTips == null)
                return false;

            return true;
        }
    }

    public abstract class BaseLoadingTipsView<V> : SingleEventView<V, LoadingTipsModel> 
        where V:UIBehaviour {
        protected override bool CheckModel(LoadingTipsModel model) {
            if (!base.CheckModel (model))
                return false;

            if (model.LoadingTips == null)
                return false;

            return true;
        }
    }

    public class LoadingTipsIDView : BaseLoadingTipsView<Text> {
        [SerializeField]
        private string _format = "{0}";

        protected override void OnAllChecked(LoadingTipsModel model) {
            _uiComponent.text = string.Format (_format, model.LoadingTips.Id);
        }
    }

    public class LoadingTipsMessageView : BaseLoadingTipsView<Text> {


        protected override void OnAllChecked(LoadingTipsModel model) {
            // A null or empty message shows the placeholder "[NO TIP]" instead of a blank line.
            if (string.IsNullOrEmpty (model.LoadingTips.Message)) {
                _uiComponent.text = "[NO TIP]";
                return;
            }
            _uiComponent.text = model.LoadingTips.Message;
        }
    }

    public class LoadingTipsTitleView : BaseLoadingTipsView<Text> {
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(LoadingTipsModel model) {
            // With a null format, the text is left as it was.
            if (_format != null) {
                // Pads the Id with leading zeros to the width master data gives; e.g. Id 7 and
                // width 3 become "007", and a format of "TIP {0}" then reads "TIP 007".
                var id = model.LoadingTips.Id.ToString ().PadLeft (LoadingTips.GetPaddingAmountOfTips (), '0');
                _uiComponent.text = string.Format (_format, id).ToUpper ();
            }
        }
    }
}
