/*
 * View bases for GamerObjectCountModel, plus a concrete Text view that formats the count into its
 * label each time the model passes its checks.
 */
using System;
using UnityEngine;
using BridaFen.MVP.Common;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace BridaFen.Robocon.Presentation.Common {
    public abstract class BaseGamerObjectCountView : SingleEventView<GamerObjectCountModel> {
        #region MVP

        protected override bool CheckModel(GamerObjectCountModel model) {
            if(!base.CheckModel(model)) {
                return false;
            }
            return true;
        }

        #endregion
    }

    public abstract class BaseGamerObjectCountView<V> : SingleEventView<V, GamerObjectCountModel> where V : UIBehaviour {
        #region MVP

        protected override bool CheckModel(GamerObjectCountModel model) {
            if(!base.CheckModel(model)) {
                return false;
            }
            return true;
        }

        #endregion
    }

    public class GamerObjectCountView : BaseGamerObjectCountView<Text> {
        /// <summary>
        /// Composite format string with the count as argument 0. The default n0 adds group
        /// separators and no decimals, so 12345 shows as 12,345 under an English culture.
        /// </summary>
        [SerializeField]
        private string _format = "{0:n0}";
        protected override void OnAllChecked(GamerObjectCountModel model) {
            _uiComponent.text = String.Format(_format, model.Count);
        }
    }
}
