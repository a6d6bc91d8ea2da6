/*
 * Views bound to a StageRewardModel for one reward entry. Both abstract bases reject a model whose
 * Result is null, in addition to the base check. The quantity view writes the reward's Quantity
 * through a format string. The type view switches on the game-object groups that match the
 * reward's product type. The animation view holds an Animator reference and does nothing in
 * OnAllChecked.
 */
using BridaFen.MVP;
using BridaFen.MVP.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ThriftMasterData;
using BridaFen.Robocon.Domain.Model;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Domain.Networking;
using static BridaFen.Robocon.Domain.Model.Const;
using System.Collections.Generic;
using BridaFen.Robocon.Presentation.Common.Animation;

namespace BridaFen.Robocon.Presentation.Common.ServerResponse
{
    public abstract class BaseStageRewardView : SingleEventView<StageRewardModel>
    {
        protected override bool CheckModel(StageRewardModel model)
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

    public abstract class BaseStageRewardView<V> : SingleEventView<V, StageRewardModel> where V : UIBehaviour
    {
        protected override bool CheckModel(StageRewardModel model)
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

    public class StageRewardAnimationView : BaseStageRewardView
    {
        [SerializeField]
        private Animator _animator;

        protected override void OnAllChecked(StageRewardModel model)
        {
        }

    }

    public class StageRewardQuantityView : BaseStageRewardView<Text>
    {
        [SerializeField]
        private string _format;

        protected override void OnAllChecked(StageRewardModel model)
        {
            _uiComponent.text = string.Format(_format, model.Result.Quantity);
        }

    }

    public class StageRewardTypeView : BaseStageRewardView
    {
        [System.Serializable]
        public class TypeGameObjectPair
        {
            public ProductType Type;
            public List<GameObject> GameObjects;
        }
        [SerializeField]
        private List<TypeGameObjectPair> _types;

        protected override void OnAllChecked(StageRewardModel model)
        {
            var type = (ProductType)model.Result.ProductType;
            // Every pair is visited, so groups of other types are switched off rather than left as
            // they were. If two pairs list the same type, both turn on; a GameObject listed under
            // two types ends in the state set by the later pair.
            for (var i = 0; i < _types.Count; i++)
            {
                GameObjectUtility.SetActive(_types[i].GameObjects, _types[i].Type == type);
            }
        }
    }
}
