using System.Linq;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.Presentation.Common;
using GameServer;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    /// <summary>The market (gacha and stores), the energy purchases and the guild, by taps from Home.</summary>
    public partial class StartupTests
    {
        static void SetCash(Player player, int cash)
        {
            player.AddItem(Ids.Cash, cash - player.ItemCount(Ids.Cash));
        }

        [Fact]
        public void Gacha_DrawsOnceInCashAndTenTimesInTheLoginBonusCredits_ThroughTheCutInAndResults_ThenTooLittleCashOpensTheBank()
        {
            StartAtHome(player => SetCash(player, 500));
            // the day's gifts claimed: the welcome's 1000 cash and the login bonus's 100 credits, which the header reads from the wallet
            Assert.Contains("show:   ASCValue \"100\"", Play("back", "tap ClaimAllButton", "tap NextButton", "tap NextButton", "show", "tap StoreButton"));
            Assert.Equal(100, _server.Player.Credits);
            Assert.True(Object.FindObjectOfType<ServerGachaNotificationView>().transform.Find("NotificationBadge").gameObject.activeSelf);
            var printed = Play("tap GachaButton", "show", "tap HelpButton");
            // the banner's badge was lit by the free draw; the ten draws' old price shows, no other
            Assert.Contains("show:   Price \"1000\"", printed);
            Assert.Equal(new[] { "show:   OldPrice \"100\"" }, printed.Where(line => line.StartsWith("show:   OldPrice")));
            Assert.Contains("show:   SpinCount \"x10\"", printed);
            Assert.Equal("Popups/UrlPopup", TopPopup());
            Assert.Equal(_server.MasterData.Gacha[1].HelpURL, PopupSystemController.instance.Model.GetAsList().Last().Request.Data);

            // one draw: its cut-in, its result revealed, the results scene and a result's detail
            printed = Play("back", "tap SingleDrawButton", "tap SkipButton", "tap NextButton", "show", "tap InfoButton");
            Assert.Equal(new[] { "GachaScene", "CutInGachaScene", "GachaResultScene" }, _scenes.Skip(3));
            Assert.Contains("Popups/GachaRevealCutIn", _popups);
            Assert.Contains("show:   SpinCount \"x1\"", printed);
            Assert.Equal("Popups/ItemDetailPopup", TopPopup());
            Assert.Equal(500, _server.Player.ItemCount(Ids.Cash));

            // ten draws in credits, a result a tap; the rating prompt shows once the offers are back
            Play(new[] { "back", "tap OkButton", "tap TenDrawsButton", "tap SkipButton" }.Concat(Enumerable.Repeat("tap NextButton", 10)).ToArray());
            Assert.Equal("GachaResultScene", SceneSystemController.instance.CurrentScene);
            Assert.Equal(10, _server.Player.Credits);
            // the header reads the wallet after the draw
            Assert.Contains("show:   ASCValue \"10\"", Play("tap OkButton", "show"));
            Assert.Equal("GachaScene", SceneSystemController.instance.CurrentScene);
            Assert.True(RunUntil(() => TopPopup() == "Popups/RatingPromptPopup", 5));

            // 500 cash is short of a draw: the bank opens, nothing is taken, and no draw plays
            int cutIns = _scenes.Count(scene => scene == "CutInGachaScene");
            Play("tap LaterButton", "tap SingleDrawButton");
            Assert.Equal("Popups/ASCBankPopup", TopPopup());
            Play("back");
            Assert.Equal("GachaScene", SceneSystemController.instance.CurrentScene);
            Assert.Equal(cutIns, _scenes.Count(scene => scene == "CutInGachaScene"));
            Assert.Equal(500, _server.Player.ItemCount(Ids.Cash));
        }

        [Fact]
        public void Badges_AStoreBannersIsLitUntilTheStoreIsOpened_AndTheFootersStoreUntilTheDaysFreeDrawIsTaken()
        {
            StartAtHome();
            // the store banner's: restocked since the store was last opened (never); the footer's: the day's free draw waits
            var printed = Play("back", "tap StoreButton", "show", "tap StoreButton", "tap BackButton", "show");
            int back = printed.IndexOf("tap BackButton");
            Assert.Contains("show:   StoreResetBadge \"!\"", printed.Take(back));
            Assert.DoesNotContain("show:   StoreResetBadge \"!\"", printed.Skip(back));
            Assert.Contains("show:   StoreBadge \"!\"", printed.Skip(back));

            // the free draw taken, the footer's goes out
            Play("tap GachaButton", "tap DailyFreeDrawButton", "tap SkipButton", "tap NextButton", "tap OkButton");
            Assert.True(RunUntil(() => !Object.FindObjectOfType<BridaFen.Robocon.App.Common.Hud.MainFooterImpl>().transform.Find("PivotPoint/StoreButton/StoreBadge").gameObject.activeSelf, 5), "the footer's store badge stays lit");
            Assert.DoesNotContain("show:   StoreBadge \"!\"", Play("show"));
        }

        [Fact]
        public void Store_ListsItsItems_BuysTwo_Refreshes_ThenTooLittleCashOpensTheBank()
        {
            StartAtHome(player => SetCash(player, 1000));
            Play("back", "tap StoreButton");
            // the open stores, not yet seen: marked new, not locked
            var banners = Object.FindObjectsOfType<ServerStoreNewView>().Select(view => view.transform);
            Assert.Equal(new[] { "True False" }, banners.Select(b => b.Find("New").gameObject.activeSelf + " " + b.Find("Locked").gameObject.activeSelf));
            var printed = Play("tap StoreButton", "list");
            var stock = _server.Player.Gamer.stores["1"].Items;
            Assert.Contains("list: scene StoreScene: " + string.Join(", ", stock.Select(i => "Item" + i.ItemId + "Button")) + ", RefreshButton, BackButton", printed);

            // the first and last slots' items (500 and 300 or 200 cash)
            int first = stock[0].ItemId, last = stock[2].ItemId;
            Play("tap Item" + first + "Button", "tap BuyButton", "tap Item" + last + "Button");
            Assert.Equal("Popups/StoreItemConfirmationPopup", TopPopup());
            Play("tap BuyButton");
            Assert.True(stock[0].Sold && stock[2].Sold && !stock[1].Sold);
            var price = _server.MasterData.StoreBucketItem.ToDictionary(i => i.Id, i => i.Price);
            int cash = 1000 - price[first] - price[last];
            Assert.Equal(cash, _server.Player.ItemCount(Ids.Cash));
            // the list is loaded again after a buy: a sold item's confirmation can't buy it
            Assert.Contains("tap BuyButton: nothing of that name can be tapped now", Play("tap Item" + first + "Button", "tap BuyButton", "back"));
            Assert.Equal(cash, _server.Player.ItemCount(Ids.Cash));

            // a refresh costs 100 and stocks the store again
            Play("tap RefreshButton", "tap RefreshButton");
            Assert.Contains("Popups/StoreRefreshPurchaseConfirmationPopup", _popups);
            Assert.Equal(1, _server.Player.Gamer.stores["1"].RefreshCount);
            Assert.Equal(cash - 100, _server.Player.ItemCount(Ids.Cash));
            stock = _server.Player.Gamer.stores["1"].Items;
            Assert.All(stock, item => Assert.False(item.Sold));

            // the second slot's items cost 500, more than is left: the bank opens over the confirmation
            Play("tap Item" + stock[1].ItemId + "Button", "tap BuyButton");
            Assert.Equal(new[] { "Popups/StoreItemConfirmationPopup", "Popups/ASCBankPopup" }, PopupSystemController.instance.Model.GetAsList().Select(p => p.Request.PopupName));
            Assert.False(stock[1].Sold);
            Assert.Equal(cash - 100, _server.Player.ItemCount(Ids.Cash));
        }

        [Fact]
        public void Energy_AnEnergyCellUsed_ArenaAndCampaignEnergyBought_ThenTooLittleCashOpensTheBank()
        {
            StartAtHome(player => { SetCash(player, 700); player.AddItem(Ids.CampaignEnergyDrink, 1); });
            int energy = _server.Player.CampaignEnergy, arena = _server.Player.ArenaEnergy;

            // the one cell is used, and its use button is off then
            var printed = Play("back", "tap EnergyButton", "show", "tap UseButton", "show", "tap UseButton");
            Assert.Contains("show:   ItemName \"ENERGY CELL\"", printed);
            Assert.Contains("show:   ItemQuantity \"x1\"", printed);
            Assert.Contains("show:   ItemQuantity \"x0\"", printed);
            Assert.Contains("tap UseButton: nothing of that name can be tapped now", printed);
            Assert.Equal(energy + 10, _server.Player.CampaignEnergy);
            Assert.Equal(0, _server.Player.ItemCount(Ids.CampaignEnergyDrink));

            // arena energy, then campaign energy, at 300 cash each; confirming closes both popups
            printed = Play("back", "tap ArenaEnergyButton", "show", "tap BuyEnergyButton", "tap OkButton", "tap EnergyButton", "tap BuyEnergyButton", "tap OkButton", "show");
            Assert.Contains("show:   ItemName \"BATTLE CELL\"", printed);
            Assert.Equal(arena + 5, _server.Player.ArenaEnergy);
            Assert.Equal(energy + 40, _server.Player.CampaignEnergy);
            Assert.Equal(100, _server.Player.ItemCount(Ids.Cash));
            Assert.Contains("show:   energy \"" + (energy + 40) + "/" + energy + "\"", printed);
            Assert.Null(TopPopup());

            // the next costs 600: the bank opens, nothing bought
            Play("tap EnergyButton", "tap BuyEnergyButton", "tap OkButton");
            Assert.Equal("Popups/ASCBankPopup", TopPopup());
            Assert.Equal(energy + 40, _server.Player.CampaignEnergy);
            Assert.Equal(100, _server.Player.ItemCount(Ids.Cash));
        }

        [Fact]
        public void Guild_ShowsTheHeaderAndTheFooter()
        {
            StartAtHome();
            var printed = Play("back", "tap GuildButton", "show", "list");
            Assert.Equal("GuildScene", SceneSystemController.instance.CurrentScene);
            Assert.Contains("show:   goldValue \"5000\"", printed);
            Assert.Contains("list: footer: HomeButton, RobotsButton, StoreButton, PlayButton", printed);
        }

        [Fact]
        public void BankRows_ShowTheirBanners_TheDetailTheItem_AndCashPurchasesLeft_UntilTheHeadersCashButtonGoesOff()
        {
            StartAtHome(player => player.Credits = 60);
            var printed = Play("back", "tap CreditsButton", "show", "tap DetailsButton 2", "show", "back", "back",
                "tap CashButton", "show", "tap BuyButton", "show", "tap OkButton", "show");
            // the Starter Crate, featured, is the hot one (and so is its detail); below VIP 1 no bonus shows
            Assert.Equal(new[] { "show:   TopBannerText \"HOT\"", "show:   TopBannerText \"HOT\"" }, printed.Where(line => line.StartsWith("show:   TopBannerText")));
            Assert.Equal("show: popup Popups/ItemDetailPopup", printed[printed.IndexOf("show:   TopBannerText \"HOT\"", printed.IndexOf("tap DetailsButton 2")) - 1]);
            Assert.DoesNotContain(printed, line => line.StartsWith("show:   VipBannerText"));
            // a purchase's cut-in shows the cash and OK closes it; a purchase fewer is left
            Assert.Contains("show:   CashChance \"3/3 left today\"", printed);
            Assert.Contains("show:   ItemName \"CASH\"", printed);
            Assert.Equal("show: popup Popups/CashBankPopup", printed[printed.IndexOf("show:   CashChance \"2/3 left today\"") - 1]);

            // the other two of the day (20 and 30 credits); a fourth shows the VIP warning, whose close
            // button closes it; the header's cash button is off then
            printed = Play("tap BuyButton", "tap OkButton", "tap BuyButton", "tap OkButton", "show", "tap BuyButton", "list", "tap CloseButton", "back", "tap CashButton");
            Assert.Contains("show:   CashChance \"0/3 left today\"", printed);
            Assert.Contains("list: popup Popups/MessagePopup: CloseButton, GO TO STORE", printed);
            Assert.Contains("Popups/MessagePopup", _popups);
            Assert.Null(TopPopup());
            Assert.Contains("tap CashButton: nothing of that name can be tapped now", printed);
            Assert.Equal(0, _server.Player.Credits);
            Assert.Equal(5000 + 3000, _server.Player.ItemCount(Ids.Cash));
        }
    }
}
