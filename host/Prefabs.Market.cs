// The start: the market's prefabs and popups (banners, gacha offers and results, store items, the
// purchase confirmations) and the energy popups that the header opens.
using System.Linq;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups.Base;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.InsufficientEnergyPopup;
using BridaFen.Robocon.Presentation.Common.ServerResponse;
using BridaFen.Robocon.Presentation.RatingPrompt;
using BridaFen.Robocon.Presentation.Scripts.GachaResultPopup;
using BridaFen.Robocon.Presentation.Scripts.InsufficientEnergyPopup;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    public static partial class Prefabs
    {
        static void RegisterMarket()
        {
            // The market's banners: a gacha's opens its GachaScene (its badges lit while an offer is
            // free to claim), a store's its StoreScene (marked while locked, or new until seen; its
            // badge lit while restocked since it was last opened).
            Registry.AddResource("Market/GachaBanner", () =>
            {
                var banner = new GameObject("GachaBanner", typeof(RectTransform));
                var detail = banner.AddComponent<GachaDetailController>();
                var gacha = banner.AddComponent<ServerGachaModel>();
                Registry.SetField(detail, "_model", gacha);
                Registry.SetField(On<ServerGachaNotificationView>(gacha), "_notificationBadge", Child(banner, "NotificationBadge"));
                Badge<ServerGachaBadgeController>(Button(banner, "GachaButton", detail, "OnDetailClicked").gameObject, "GachaReadyBadge", BridaFen.Robocon.Domain.Services.BadgeService.Badge.GACHAREADY, gacha);
                return banner;
            });
            Registry.AddResource("Market/StoreBanner", () =>
            {
                var banner = new GameObject("StoreBanner", typeof(RectTransform));
                var model = banner.AddComponent<ServerStoreModel>();
                var store = banner.AddComponent<StoreModel>();
                Registry.SetField(model, "_store", store);
                Registry.SetField(On<ServerStoreLockedView>(model), "_target", new[] { Child(banner, "Locked") });
                Registry.SetField(On<ServerStoreNewView>(model), "_target", new[] { Child(banner, "New") });
                Badge<StoreBadgeController>(Button(banner, "StoreButton", model, "OpenStore").gameObject, "StoreResetBadge", BridaFen.Robocon.Domain.Services.BadgeService.Badge.STORERESET, store);
                return banner;
            });

            // A gacha's offer: its price (and the old one, where it has one) and spin count, and its
            // draw button, named after the offer; short of the price, the draw opens the bank.
            // A draw paid in credits queues the rating prompt, which shows when the offers show
            // again after the draw's results.
            Registry.AddResource("Gacha/Offer", () =>
            {
                var row = new GameObject("Offer", typeof(RectTransform));
                var model = row.AddComponent<ServerGachaOfferModel>();
                var price = TextView<ServerGachaOfferPriceView>(row, "Price", model, "_format", "{0}");
                Registry.SetField(price, "_altformat", "{1} ({0} held)");
                var oldPrice = TextView<ServerGachaOfferOldPriceView>(row, "OldPrice", model, "_format", "{0}");
                Registry.SetField(On<ServerGachaOfferOldPriceTargetView>(model), "_oldPriceTargets", new[] { oldPrice.gameObject });
                TextView<ServerGachaOfferSpinCountView>(row, "SpinCount", model, "_format", "x{0}");
                var trigger = row.AddComponent<RatingPromptGachaTrigger>();
                Registry.SetField(trigger, "_model", model);
                Registry.SetField(trigger, "_tracker", row.AddComponent<RatingPromptTracker>());
                var draw = Button(row, "DrawButton", trigger, "ShowPrompt");
                Registry.Wire(draw.onClick, model, "Spin");
                ButtonName<OfferButtonName>(row, model, draw);
                return row;
            });
            // A draw's result: its information button opens the product's detail.
            Registry.AddResource("Gacha/Result", () =>
            {
                var row = new GameObject("Result", typeof(RectTransform));
                row.AddComponent<ServerGachaResultModel>();
                var detail = row.AddComponent<GachaResultItemDetailController>();
                Registry.SetField(detail, "_model", row.AddComponent<ProductLinkModel>());
                Button(row, "InfoButton", detail, "OnInformationClicked");
                return row;
            });
            // The draw's results revealed one a tap; past the last, the results scene.
            Registry.AddResource("Popups/GachaRevealCutIn", () =>
            {
                var popup = Popup<GachaRevealCutInPopupController>("GachaRevealCutIn");
                Registry.SetField(popup, "_currentModel", Child(popup.gameObject, "Result").AddComponent<ServerGachaResultModel>());
                Button(popup.gameObject, "NextButton", popup, "ShowNext");
                return popup.gameObject;
            });
            Registry.AddResource("Popups/UrlPopup", () =>
            {
                var popup = Popup<UrlPopupController>("UrlPopup");
                Registry.SetField(popup, "_currentModel", popup.gameObject.AddComponent<UrlModel>());
                return popup.gameObject;
            });

            // A store's item: its button opens the confirmation, whose buy button buys it (off when
            // sold), and once it closes the scene lists the items again; the refresh confirmation
            // pays the next refresh's cost (its CostPatternModel, which no view of src shows). Short of
            // the price or cost, each opens the bank.
            Registry.AddResource("Store/Item", () =>
            {
                var row = new GameObject("Item", typeof(RectTransform));
                var model = row.AddComponent<StoreItemResponseModel>();
                var buy = row.AddComponent<StoreItemBuyController>();
                Registry.SetField(buy, "_model", model);
                Registry.SetField(buy, "_model2", row.AddComponent<GamerModel>());
                Registry.SetField(buy, "_onCloseEvent", Event(row.AddComponent<SceneReloader>(), "Reload"));
                ButtonName<StoreItemButtonName>(row, model, Button(row, "ItemButton", buy, "OnRequestConfirmationToBuy"));
                return row;
            });
            Registry.AddResource("Popups/StoreItemConfirmationPopup", () =>
            {
                var popup = Popup<StoreItemConfirmationPopupController>("StoreItemConfirmationPopup");
                Registry.SetField(popup, "_model", popup.gameObject.AddComponent<StoreItemResponseModel>());
                Registry.SetField(popup, "_button", Button(popup.gameObject, "BuyButton", popup, "OnBuy"));
                return popup.gameObject;
            });
            Registry.AddResource("Popups/StoreRefreshPurchaseConfirmationPopup", () =>
            {
                var popup = Popup<StoreRefreshPurchaseConfirmationPopupController>("StoreRefreshPurchaseConfirmationPopup");
                var go = popup.gameObject;
                Registry.SetField(popup, "_gamer", go.AddComponent<GamerModel>());
                Registry.SetField(popup, "_store", go.AddComponent<StoreModel>());
                Registry.SetField(popup, "_model", go.AddComponent<CostPatternModel>());
                Button(go, "RefreshButton", popup, "OnRefresh");
                return go;
            });

            // The energy popups that the header opens: the next energy purchase (its buy button
            // opens the confirmation, whose OK buys it or, short of its cost, opens the bank), and
            // a row for each energy item (its name, how many the player has, and its use button).
            Registry.AddResource("Popups/InsufficientEnergyPopup", () =>
            {
                var popup = Popup<InsufficientEnergyPopupController>("InsufficientEnergyPopup").gameObject;
                var populator = popup.AddComponent<InsufficientEnergyPopulator>();
                Registry.SetField(populator, "_loader2", Rows(Child(popup, "Purchase"), "Energy/CampaignEnergyPurchase"));
                Registry.SetField(populator, "_loader", Rows(Child(popup, "Items"), "Energy/CampaignEnergyItem"));
                return popup;
            });
            Registry.AddResource("Energy/CampaignEnergyPurchase", () => EnergyPurchase<InsufficientEnergyBuyController>());
            Registry.AddResource("Energy/CampaignEnergyItem", () => EnergyItem<InsufficientEnergyUseController>());
            Registry.AddResource("Popups/EnergyPurchaseConfirmationPopup", () => EnergyConfirmation<EnergyPurchaseConfirmationPopupController>("EnergyPurchaseConfirmationPopup"));
            Registry.AddResource("Popups/ArenaEnergyPopup", () =>
            {
                var popup = Popup<InsufficientArenaEnergyPopupController>("ArenaEnergyPopup").gameObject;
                var populator = popup.AddComponent<ArenaEnergyPopulator>();
                Registry.SetField(populator, "_loader2", Rows(Child(popup, "Purchase"), "Energy/ArenaEnergyPurchase"));
                Registry.SetField(populator, "_loader", Rows(Child(popup, "Items"), "Energy/ArenaEnergyItem"));
                return popup;
            });
            Registry.AddResource("Energy/ArenaEnergyPurchase", () => EnergyPurchase<ArenaEnergyBuyController>());
            Registry.AddResource("Energy/ArenaEnergyItem", () => EnergyItem<ArenaEnergyUseController>());
            Registry.AddResource("Popups/ArenaEnergyPurchaseConfirmationPopup", () => EnergyConfirmation<ArenaEnergyPurchaseConfirmationPopupController>("ArenaEnergyPurchaseConfirmationPopup"));
        }

        static GameObject EnergyPurchase<T>() where T : MonoBehaviour
        {
            var row = new GameObject("EnergyPurchase", typeof(RectTransform), typeof(CostPatternModel));
            var buy = row.AddComponent<T>();
            Registry.SetField(buy, "_costModel", row.GetComponent<CostPatternModel>());
            Button(row, "BuyEnergyButton", buy, "OnTap");
            return row;
        }

        static GameObject EnergyItem<T>() where T : MonoBehaviour
        {
            var row = new GameObject("EnergyItem", typeof(RectTransform), typeof(ItemModel));
            var item = row.GetComponent<ItemModel>();
            var model = row.AddComponent<GamerItemModel>();
            Registry.SetField(model, "_itemModel", item);
            TextView<ItemNameView>(row, "ItemName", item);
            TextView<GamerItemQuantityView>(row, "ItemQuantity", model, "_format", "x{0}");
            var use = row.AddComponent<T>();
            Registry.SetField(use, "_itemModel", item);
            var button = Button(row, "UseButton", use, "OnTap");
            var enable = button.gameObject.AddComponent<GamerItemUseEnableView>();
            Registry.SetField(enable, "_uiComponent", button);
            Registry.SetField(enable, "_model", model);
            Registry.SetField(enable, "_panel", null);
            return row;
        }

        static GameObject EnergyConfirmation<T>(string name) where T : BasePopupController
        {
            var popup = Popup<T>(name);
            popup.gameObject.AddComponent<CostPatternModel>();
            Button(popup.gameObject, "OkButton", popup, "OnTap");
            return popup.gameObject;
        }

        static void ButtonName<T>(GameObject row, Component model, Button button) where T : MonoBehaviour
        {
            var name = row.AddComponent<T>();
            Registry.SetField(name, "_model", model);
            Registry.SetField(name, "_button", button);
        }

        /// <summary>
        /// Names a list row's button after what its row holds, as a user tells the rows apart by
        /// what they read on them (the touch screen taps by name). The start's own, not the game's.
        /// </summary>
        public abstract class RowButtonName<M> : MonoEventView<M> where M : MonoEventModel<M>
        {
            [SerializeField] Button _button;

            protected abstract string Label(M model);

            protected override void OnModelUpdate(M model)
            {
                var label = model == null || model.IsEmpty ? null : Label(model);
                if (label != null) _button.gameObject.name = label + "Button";
            }
        }

        /// <summary>An offer's draw button: "Ten draws" gives TenDrawsButton.</summary>
        public class OfferButtonName : RowButtonName<ServerGachaOfferModel>
        {
            protected override string Label(ServerGachaOfferModel model)
            {
                return string.Concat(model.GachaOffer.Name.Split(' ').Where(w => w.Length > 0).Select(w => char.ToUpperInvariant(w[0]) + w.Substring(1)));
            }
        }

        /// <summary>A store item's button: item 3 gives Item3Button.</summary>
        public class StoreItemButtonName : RowButtonName<StoreItemResponseModel>
        {
            protected override string Label(StoreItemResponseModel model)
            {
                return "Item" + model.Item.ID;
            }
        }
    }
}
