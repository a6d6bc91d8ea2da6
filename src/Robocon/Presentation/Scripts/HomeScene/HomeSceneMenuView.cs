/*
 * Drives the home menu from HomeSceneMenuModel. Two abstract bases, one plain and one typed to a
 * UI component, add no checks beyond the base view's CheckModel. HomeSceneMenuView expands the
 * menu through the scene controller and shows the news and gift badges.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.SceneController;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene
{
    public abstract class BaseHomeSceneMenuView : SingleEventView<HomeSceneMenuModel>
    {
        protected override bool CheckModel(HomeSceneMenuModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }
            
            return true;
        }
    }
    public abstract class BaseHomeSceneMenuView<V> : SingleEventView<V, HomeSceneMenuModel> where V : UnityEngine.EventSystems.UIBehaviour
    {
        protected override bool CheckModel(HomeSceneMenuModel model)
        {
            if (!base.CheckModel(model))
            {
                return false;
            }

            return true;
        }
    }

    public class HomeSceneMenuView : BaseHomeSceneMenuView
    {
        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private GameObject _newsBadge;
        [SerializeField]
        private GameObject _giftBadge;

        [SerializeField]
        private HomeSceneController _controller;

        /// <summary>
        /// The menu expands while some flag is set; the badges follow their flags.
        /// </summary>
        protected override void OnAllChecked(HomeSceneMenuModel model)
        {
            // This view only triggers expansion; when all three flags are false, the menu is left
            // as it is. Achievement has no badge of its own and only counts toward expansion.
            if (model.News || model.Achievement || model.Gift)
            {
                this._controller.ExpandMenu();
            }
            this._newsBadge.SetActive(model.News);
            this._giftBadge.SetActive(model.Gift);
        }
    }
}
