// The start: the market's scenes (the market's banners, a store, a gacha, its draw's cut-in and
// results), as the engine stand-in's registry builds them.
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// MarketScene: the store banners and the gacha banners that the server lists, each in the
        /// list of its banner's size.
        /// </summary>
        static void MarketScene(StoreSceneController market)
        {
            Registry.SetField(market, "_storeInstantiator", Banners<StoreBannerInstantiator>(market.gameObject, "StoreBanners", "Market/StoreBanner"));
            Registry.SetField(market, "_gachaInstantiator", Banners<ServerGachaBannerInstantiator>(market.gameObject, "GachaBanners", "Market/GachaBanner"));
        }

        static T Banners<T>(GameObject parent, string name, string banner) where T : BaseBannerInstantiator
        {
            var banners = Child(parent, name).AddComponent<T>();
            Registry.SetField(banners, "_spinner", null);
            foreach (var size in new[] { "Small", "Medium", "Large" })
                Registry.SetField(banners, "_" + size.ToLowerInvariant() + "Instantiator", List(banners.gameObject, size, banner));
            return banners;
        }

        /// <summary>StoreScene: the store's model, its items (a row each) and the refresh button.</summary>
        static void StoreScene(StoreDetailSceneController store)
        {
            Registry.SetField(store, "_store", store.gameObject.AddComponent<StoreModel>());
            Registry.SetField(store, "_items", List(store.gameObject, "Items", "Store/Item"));
            Button(store.gameObject, "RefreshButton", store, "OnRefresh");
        }

        /// <summary>
        /// GachaScene: one model of the gacha that the scene, its offers' update (from the server)
        /// and their list (a row each) and the help button share.
        /// </summary>
        static void GachaScene(GachaSceneController gacha)
        {
            var root = gacha.gameObject;
            var model = root.AddComponent<ServerGachaModel>();
            Registry.SetField(gacha, "_model", model);
            var update = root.AddComponent<ServerGachaUpdateController>();
            Registry.SetField(update, "_model", model);
            Registry.SetField(update, "_spinner", null);
            Registry.SetField(gacha, "_controller", update);
            var offers = root.AddComponent<GachaGachaOfferInstantiator>();
            Registry.SetField(offers, "_model", model);
            Registry.SetField(offers, "_instantiator", List(root, "Offers", "Gacha/Offer"));
            var help = root.AddComponent<GachaHelpPopupController>();
            Registry.SetField(help, "_model", model);
            Button(root, "HelpButton", help, "OnInfoClicked");
        }

        /// <summary>CutInGachaScene: the draw's animation, which Skip ends.</summary>
        static void CutInGachaScene(CutInGachaSceneController cutIn)
        {
            Button(cutIn.gameObject, "SkipButton", cutIn, "Skip");
            // the reveal's animator (its clips are art), whose parameter the controller sets once its delay is over
            Registry.SetField(cutIn, "_setters", new[] { Child(cutIn.gameObject, "Reveal").AddComponent<BridaFen.Robocon.Presentation.Common.Animation.AnimationParameterSetter>() });
        }

        /// <summary>GachaResultScene: the offer drawn (its spin count), the results (a row each) and OK.</summary>
        static void GachaResultScene(GachaResultSceneController result)
        {
            var root = result.gameObject;
            var offer = Child(root, "Offer").AddComponent<ServerGachaOfferModel>();
            TextView<ServerGachaOfferSpinCountView>(offer.gameObject, "SpinCount", offer, "_format", "x{0}");
            Registry.SetField(result, "_offer", offer);
            var results = root.AddComponent<ServerGachaResultInstantiator>();
            Registry.SetField(results, "_instantiator", List(root, "Results", "Gacha/Result"));
            Registry.SetField(result, "_resultInstantiator", results);
            Button(root, "OkButton", result, "OnOK");
        }

        /// <summary>A list under the parent whose rows are copies of the resource's prefab, loaded with the list.</summary>
        internal static PrefabInstantiator List(GameObject parent, string name, string resource)
        {
            var content = Child(parent, name, typeof(RectTransform));
            var list = content.AddComponent<PrefabInstantiator>();
            Registry.SetField(list, "_prefab", Resources.Load<GameObject>(resource));
            Registry.SetField(list, "_targetContent", content);
            return list;
        }

        /// <summary>A Text under the parent with the view of the model that writes it (and the view's format field, if any).</summary>
        internal static T TextView<T>(GameObject parent, string name, Component model, string field = null, string format = null) where T : MonoBehaviour
        {
            var view = UIView<T, Text>(parent, name, model);
            if (field != null) Registry.SetField(view, field, format);
            return view;
        }
    }
}
