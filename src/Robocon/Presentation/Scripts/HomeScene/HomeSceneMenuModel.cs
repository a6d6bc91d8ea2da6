/*
 * Keeps the home menu's badge flags in step with the gamer and gift models. Awake reads both
 * current values and applies them. It then starts two coroutines from the model manager that call
 * the same update methods on later changes. Each flag setter raises the model's event, so views
 * redraw on every assignment, even when the value is unchanged.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using UnityEngine.UI;

namespace BridaFen.Robocon.Presentation.Scripts.HomeScene
{
    public class HomeSceneMenuModel : MonoEventModel<HomeSceneMenuModel>
    {
        private bool _news;
        private bool _achievement;
        private bool _gift;

        void Awake()
        {
            var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
            var gamerGifts = SuperNovaModelManager.Instance.Get<GamerGifts>();

            this.UpdateGamer(gamer);
            this.UpdateGamerGifts(gamerGifts);

            this.StartCoroutine(SuperNovaModelManager.Instance.OnChange<Gamer>(1, this.UpdateGamer));
            this.StartCoroutine(SuperNovaModelManager.Instance.OnChange<GamerGifts>(1, this.UpdateGamerGifts));
        }

        /// <summary>
        /// Always false, because the flags are valid from Awake onward.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                return false;
            }
        }
        public void UpdateGamer(Gamer gamer)
        {
            // News turns on when at least one news item is unread; a count of 0 turns it off.
            if (gamer.GetUnreadNewsCount() > 0)
            {
                this.News= true;
            }
            else
            {
                this.News = false;
            }
        }

        public void UpdateGamerGifts(GamerGifts gifts)
        {
            // A null gift model leaves Gift at its previous value.
            if (gifts == null)
            {
                return;
            }

            // Any gift, even a single one, sets Gift; an empty list clears it.
            if (gifts.Gifts.Count > 0)
            {
                this.Gift = true;
            }
            else
            {
                this.Gift = false;
            }
        }

        public bool News {
            get
            {
                return this._news;
            }

            private set
            {
                this._news = value;
                this.RaiseEvent(this);
            }
        }

        public bool Achievement
        {
            get
            {
                return this._achievement;
            }

            private set
            {
                this._achievement = value;
                this.RaiseEvent(this);
            }
        }

        public bool Gift
        {
            get
            {
                return this._gift;
            }

            private set
            {
                this._gift = value;
                this.RaiseEvent(this);
            }
        }

    }
}
