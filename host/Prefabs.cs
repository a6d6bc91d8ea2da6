// The start: the Resources prefabs that the game loads by path on the start-up path and on Home, as
// the engine stand-in's registry builds them. Only what the game's own flow needs; serialized
// references left unassigned get blank placeholders from the registry.
using BridaFen.MVP.Popups.Base;
using BridaFen.Robocon.App.Audio;
using BridaFen.Robocon.App.Common.EventSystem;
using BridaFen.Robocon.App.Common.Hud;
using BridaFen.Robocon.App.PopupControllers;
using BridaFen.Robocon.Domain.Services;
using BridaFen.Robocon.Presentation.Battle;
using BridaFen.Robocon.Presentation.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Common.ArrowPointer;
using BridaFen.Robocon.Presentation.Common.BonusCardPopup;
using BridaFen.Robocon.Presentation.Notifications;
using BridaFen.Robocon.Presentation.RatingPrompt;
using BridaFen.MVP.ResourceLoader;
using BridaFen.Robocon.Presentation.Scripts.ASCBankPopup;
using BridaFen.Robocon.Presentation.Scripts.BonusCardPopup;
using BridaFen.Robocon.Presentation.Scripts.CashBankPopup;
using BridaFen.Robocon.Presentation.Scripts.HomeScene;
using BridaFen.Robocon.Presentation.Scripts.Popups.MessagePopup;
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    public static partial class Prefabs
    {
        public static void Register()
        {
            // The shared HUD and audio, made once by InstanceService and kept across scenes. The
            // header and footer move and hide their pivot as a RectTransform; the footer colours
            // the Image of the button of the current scene.
            // The header's credits are the wallet's balance; its buttons open the player info, the
            // banks and the energy popups.
            Registry.AddResource("Common/MainHeader", () =>
            {
                var header = new GameObject("MainHeader", typeof(RectTransform));
                var impl = header.AddComponent<MainHeaderImpl>();
                var pivot = Child(header, "PivotPoint", typeof(RectTransform));
                Registry.SetField(impl, "pivotPoint", pivot);
                var credits = Child(pivot, "ASCValue", typeof(Text)).GetComponent<Text>();
                Registry.SetField(credits.gameObject.AddComponent<WalletBalanceComponent>(), "balanceText", credits);
                Registry.SetField(impl, "ASCValue", credits);
                // the level, VIP level, cash and energies, which the header writes itself
                foreach (var text in new[] { "level", "vipLevel", "goldValue", "energy", "arenaEnergy" })
                    Registry.SetField(impl, text, Child(pivot, text, typeof(Text)).GetComponent<Text>());
                Button(pivot, "PlayerInfoButton", impl, "OnPlayerInfo");
                Button(pivot, "CreditsButton", impl, "OpenASCBank");
                var cash = Button(pivot, "CashButton", impl, "OpenCashBank");
                Button(pivot, "EnergyButton", impl, "OnCampaignEnergy");
                Button(pivot, "ArenaEnergyButton", impl, "OnArenaEnergy");
                // the cash bank's button is off once the day's cash purchases are spent
                var gamer = header.AddComponent<GamerModel>();
                Switch<GamerCashButtonView>(cash, gamer);
                EnergyTimers(pivot, gamer);
                return header;
            });
            Registry.AddResource("Common/Footer", () =>
            {
                var footer = new GameObject("Footer", typeof(RectTransform));
                var impl = footer.AddComponent<MainFooterImpl>();
                var pivot = Child(footer, "PivotPoint", typeof(RectTransform));
                Registry.SetField(impl, "pivotPoint", pivot);
                // hidden until a scene shows it (its badges wake then, once the player is in)
                pivot.SetActive(false);
                // each button with its badge: a robot's or pilot's upgrade ready, the guild's, a store's restock or a
                // free draw, a mode to play (Home's own is on Home's menu button)
                foreach (var (button, badge, kind) in new[] { ("home", null, BadgeService.Badge.NONE), ("robots", "InventoryBadge", BadgeService.Badge.INVENTORY),
                    ("guild", "GuildBadge", BadgeService.Badge.GUILD), ("store", "StoreBadge", BadgeService.Badge.STORE), ("play", "PlayBadge", BadgeService.Badge.PLAY) })
                {
                    var name = char.ToUpperInvariant(button[0]) + button.Substring(1);
                    var tap = Button(pivot, name + "Button", impl, "On" + name + "Pressed");
                    Registry.SetField(impl, button, tap);
                    if (badge != null) Badge(tap.gameObject, badge, kind);
                }
                Registry.SetField(impl, "selectedColor", Color.white);
                Registry.SetField(impl, "unselectedColor", Color.gray);
                return footer;
            });
            Registry.AddResource("Common/AudioManager", () =>
            {
                var go = new GameObject("AudioManager");
                var manager = go.AddComponent<AudioManager>();
                var master = new AudioMixer { name = "Master" };
                Registry.SetField(manager, "_masterMixer", master);
                Registry.SetField(manager, "_mixers", new[] { master });
                Registry.SetField(manager, "_masterDefaultSnapshot", master.FindSnapshot("Snapshot"));
                foreach (var queue in new[] { "_frontendBGMQueue", "_campainBGMQueue", "_waveBGMQueue", "_bossBGMQueue" })
                {
                    var audioQueue = Child(go, queue.Substring(1), typeof(AudioQueue)).GetComponent<AudioQueue>();
                    Registry.SetField(audioQueue, "_source1", audioQueue.gameObject.AddComponent<AudioSource>());
                    Registry.SetField(audioQueue, "_source2", audioQueue.gameObject.AddComponent<AudioSource>());
                    Registry.SetField(manager, queue, audioQueue);
                }
                Registry.SetField(manager, "_clickAudioSource", go.AddComponent<AudioSource>());
                // the clips by the names that the master data gives the waves' and leagues' music
                var repository = Child(go, "AudioClipRepository").AddComponent<AudioClipRepository>();
                var entry = typeof(AudioClipRepository).GetNestedType("Entry", System.Reflection.BindingFlags.NonPublic);
                var names = new[] { "battle", "arena" };
                var entries = System.Array.CreateInstance(entry, names.Length);
                for (int i = 0; i < names.Length; i++)
                {
                    var music = System.Activator.CreateInstance(entry, true);
                    entry.GetField("name").SetValue(music, names[i]);
                    entry.GetField("clip").SetValue(music, new AudioClip { name = names[i], length = 60 });
                    entries.SetValue(music, i);
                }
                Registry.SetField(repository, "_entries", entries);
                Registry.SetField(manager, "_audioClipRepository", repository);
                // where the sound is heard from: the main camera (the battle's), else the probe's defaults
                Child(go, "AudioProbe").AddComponent<AudioProbe>();
                return go;
            });
            // The input guard's event system, switched off while scenes and popups change.
            Registry.AddResource("Common/EventSystem", () =>
            {
                var go = new GameObject("EventSystem");
                go.AddComponent<UnityEngine.EventSystems.EventSystem>();
                go.AddComponent<CustomInputModule>();
                return go;
            });

            // Popups on the start-up path: errors, loading, the spinner shown during server calls,
            // maintenance and the database update the server may ask for.
            // A message: its type's icon, its title, its text, a button for each of its actions (named
            // as its key) and its close button (hidden where the message asks).
            Registry.AddResource("Popups/MessagePopup", () =>
            {
                var popup = Popup<MessagePopupController>("MessagePopup");
                var model = popup.gameObject.AddComponent<MessagePopupModel>();
                Registry.SetField(popup, "_model", model);
                TextView<MessagePopupTitleView>(popup.gameObject, "Title", model);
                TextView<MessagePopupMessageView>(popup.gameObject, "Message", model);
                UIView<MessagePopupTypeView, Image>(popup.gameObject, "TypeIcon", model);
                Switch<MessagePopupCloseButtonView>(Button(popup.gameObject, "CloseButton", popup, "Close"), model);
                var buttons = popup.gameObject.AddComponent<MessagePopupButtonsView>();
                Registry.SetField(buttons, "_model", model);
                Registry.SetField(buttons, "_controller", popup);
                Registry.SetField(buttons, "_buttonPrefab", Resources.Load<GameObject>("Popups/MessageButton"));
                Registry.SetField(buttons, "_buttonContainer", Child(popup.gameObject, "Buttons", typeof(RectTransform)));
                return popup.gameObject;
            });
            Registry.AddResource("Popups/MessageButton", () =>
            {
                var button = new GameObject("MessageButton", typeof(RectTransform), typeof(Image), typeof(Button));
                Child(button, "Label", typeof(RectTransform), typeof(Text));
                return button;
            });
            Registry.AddResource("Popups/LoadingPopup", () => Popup<LoadingPopupController>("LoadingPopup").gameObject);
            Registry.AddResource("Popups/NetworkSpinnerPopup", () => Popup<NetworkSpinnerPopupController>("NetworkSpinnerPopup").gameObject);
            Registry.AddResource("Popups/MaintenancePopup", () => Popup<MaintenancePopupController>("MaintenancePopup").gameObject);
            Registry.AddResource("Popups/UpdateDatabasePopup", () => Popup<UpdateDatabasePopupController>("UpdateDatabasePopup").gameObject);

            // The tutorial's popups. The dialogue lists its speakers and adds a line a tap (Next;
            // Show All adds the rest); the arrow lays its phantom button, a RectTransform, over the
            // button it points at, and a tap on it taps that button and closes the arrow.
            Registry.AddResource("Popups/DialogueCutIn", () =>
            {
                var popup = Popup<DialogueCutInPopupController>("DialogueCutIn");
                var go = popup.gameObject;
                var lines = List(go, "Messages", "Tutorial/CutInLine");
                Registry.SetField(popup, "_messageContainer", lines.gameObject);
                var messages = lines.gameObject.AddComponent<CutInMessageController>();
                Registry.SetField(messages, "_instantiator", lines);
                Registry.SetField(popup, "_messageController", messages);
                var speakers = List(go, "Characters", "Tutorial/CutInCharacter");
                var characters = speakers.gameObject.AddComponent<CutInCharacterListController>();
                Registry.SetField(characters, "_instantiator", speakers);
                Registry.SetField(popup, "_characterController", characters);
                Registry.SetField(popup, "_showAllButton", Button(go, "ShowAllButton", popup, "ShowAll"));
                Button(go, "NextButton", popup, "NextDialogue");
                return go;
            });
            Registry.AddResource("Tutorial/CutInLine", () => new GameObject("CutInLine", typeof(RectTransform), typeof(CutinCharacterModel)));
            Registry.AddResource("Tutorial/CutInCharacter", () => new GameObject("CutInCharacter", typeof(RectTransform), typeof(CutinCharacterModel)));
            Registry.AddResource("Popups/ArrowPointerPopup", () =>
            {
                var popup = Popup<ArrowPointerPopupController>("ArrowPointerPopup");
                var go = popup.gameObject;
                var phantom = go.AddComponent<PhantomButtonAdjuster>();
                Registry.SetField(phantom, "_phantomButton", Child(go, "PhantomButton", typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>());
                Registry.Wire(phantom.PhantomButton.onClick, phantom, "TriggerTarget");
                Registry.Wire(phantom.PhantomButton.onClick, popup, "Close");
                Registry.SetField(popup, "_phantomAdjuster", phantom);
                Registry.SetField(popup, "_arrowAdjuster", go.AddComponent<ArrowAdjuster>());
                Registry.SetField(popup, "_objectTracker", go.AddComponent<TargetTracker>());
                Registry.SetField(popup, "_closeButton", Button(go, "CloseButton", popup, "Close"));
                return go;
            });

            // Popups on Home: the daily bonus cards and announcements shown when it opens, and
            // those that its header and gifts open.
            // The daily bonus card: the campaign's title and text and a card for each day's reward;
            // tapping a card closes it.
            Registry.AddResource("Popups/BonusCardPopup", () =>
            {
                var popup = Popup<BonusCardPopupController>("BonusCardPopup");
                var go = popup.gameObject;
                var campaign = go.AddComponent<DailyBonusCampaignModel>();
                Registry.SetField(popup, "_model", campaign);
                TextView<DailyBonusCampaignNameView>(go, "Title", campaign);
                TextView<DailyBonusCampaignDescriptionView>(go, "Description", campaign);
                var cards = go.AddComponent<BonusCardPopulator>();
                Registry.SetField(cards, "_model", campaign);
                Registry.SetField(cards, "_loader", Rows(go, "BonusCard/BonusReward"));
                return go;
            });
            Registry.AddResource("BonusCard/BonusReward", () =>
            {
                var card = new GameObject("BonusReward", typeof(RectTransform), typeof(BonusRewardModel), typeof(ProductLinkModel));
                Button(card, "BonusCardButton", card.AddComponent<BonusRewardController>(), "OnTap");
                return card;
            });
            // The client too old for the server: Update opens the store page (the server's error's, or
            // else the master data's android_appstore_url).
            Registry.AddResource("Popups/ForceUpdatePopup", () =>
            {
                var popup = Popup<ForceUpdatePopupController>("ForceUpdatePopup");
                var linker = popup.gameObject.AddComponent<BridaFen.Robocon.Presentation.ForceUpdateLinkController>();
                Registry.SetField(popup, "_linker", linker);
                Button(popup.gameObject, "UpdateButton", linker, "GoToStore");
                return popup.gameObject;
            });
            Registry.AddResource("Popups/NewsArticlePopup", () =>
            {
                var popup = Popup<NewsPopupController>("NewsArticlePopup");
                Registry.SetField(popup, "_currentModel", popup.gameObject.AddComponent<NewsModel>());
                Button(popup.gameObject, "NextButton", popup, "ShowNext");
                return popup.gameObject;
            });
            // Home's rows: a gift (claim it), a mission (claim it, or go to its screen) and an
            // article (read it; its ticker lit while unread).
            Registry.AddResource("Home/GiftItem", () =>
            {
                var row = new GameObject("GiftItem", typeof(RectTransform));
                var controller = row.AddComponent<HomeGiftItemController>();
                Registry.SetField(controller, "_model", row.AddComponent<GiftModel>());
                Button(row, "ClaimGiftButton", controller, "OnTap");
                return row;
            });
            Registry.AddResource("Home/MissionItem", () =>
            {
                var row = new GameObject("MissionItem", typeof(RectTransform));
                var controller = row.AddComponent<HomeMissionItemController>();
                Registry.SetField(controller, "_model", row.AddComponent<MissionModel>());
                Button(row, "ClaimMissionButton", controller, "OnClaim");
                Button(row, "GoButton", controller, "OnGo");
                return row;
            });
            Registry.AddResource("Home/NewsItem", () =>
            {
                var row = new GameObject("NewsItem", typeof(RectTransform));
                var model = row.AddComponent<NewsModel>();
                var controller = row.AddComponent<HomeNewsItemController>();
                Registry.SetField(controller, "_model", model);
                Button(row, "NewsButton", controller, "OnTap");
                var ticker = row.AddComponent<NewNewsTickerView>();
                Registry.SetField(ticker, "_model", model);
                Registry.SetField(ticker, "_ticker", Child(row, "NewTicker"));
                Registry.SetField(ticker, "_bgImage", row.AddComponent<Image>());
                return row;
            });
            // The reveals, each a tap: the claimed gifts, then a mission's rewards and its XP; the
            // level-up shows the player's new level.
            Registry.AddResource("Popups/GiftRevealCutIn", () =>
            {
                var popup = Popup<GiftRevealCutInPopupController>("GiftRevealCutIn");
                Registry.SetField(popup, "_currentModel", popup.gameObject.AddComponent<GiftModel>());
                Button(popup.gameObject, "NextButton", popup, "ShowNext");
                return popup.gameObject;
            });
            Registry.AddResource("Popups/MissionRewardCutIn", () =>
            {
                var popup = Popup<MissionRewardCutInPopupController>("MissionRewardCutIn");
                var go = popup.gameObject;
                var reward = go.AddComponent<RewardModel>();
                Registry.SetField(popup, "_currentModel", reward);
                Registry.SetField(popup, "_xpModel", go.AddComponent<XPModel>());
                TextView<RewardQuantityView>(go, "Quantity", reward);
                Button(go, "NextButton", popup, "ShowNext");
                return go;
            });
            Registry.AddResource("Popups/PlayerLevelUpCutIn", () =>
            {
                var popup = Popup<PlayerLevelUpCutInPopupController>("PlayerLevelUpCutIn");
                var go = popup.gameObject;
                var level = go.AddComponent<LevelUpModel>();
                Registry.SetField(popup, "_model", level);
                var panel = go.AddComponent<LevelUpPanelView>();
                Registry.SetField(panel, "_model", level);
                foreach (var text in new[] { "_currentLevel", "_previousLevel", "_differenceLevel" })
                    Registry.SetField(panel, text, Child(go, text.Substring(1), typeof(Text)).GetComponent<Text>());
                Button(go, "OkButton", popup, "Close");
                return go;
            });
            // A chat message: its background (grey for a regular message, white for the others), who
            // sent it, when (how long ago) and what it says.
            Registry.AddResource("Chat/ChatMessage", () =>
            {
                var row = new GameObject("ChatMessage", typeof(RectTransform));
                var model = row.AddComponent<BridaFen.Chat.App.ChatMessageModel>();
                UIView<BridaFen.Chat.Presentation.ChatMessageBackgroundColorView, Image>(row, "Background", model);
                TextView<BridaFen.Chat.Presentation.ChatMessageSenderView>(row, "Sender", model);
                TextView<BridaFen.Chat.Presentation.ChatMessageTimestampView>(row, "Timestamp", model);
                TextView<BridaFen.Chat.Presentation.ChatMessageMessageView>(row, "Message", model);
                return row;
            });
            // The banks list their rows (the populators load the row prefab): credits bought through
            // the platform's billing (Buy, Details), cash bought with credits (Buy); each purchase
            // shows its cut-in.
            Registry.AddResource("Popups/ASCBankPopup", () =>
            {
                var popup = Popup<ASCBankPopupController>("ASCBankPopup").gameObject;
                var populator = popup.AddComponent<ASCBankPopulator>();
                Registry.SetField(populator, "_model", popup.AddComponent<GamerModel>());
                Registry.SetField(populator, "_loader", Rows(popup, "Bank/ASCStoreItem"));
                return popup;
            });
            Registry.AddResource("Bank/ASCStoreItem", () =>
            {
                var row = new GameObject("ASCStoreItem", typeof(RectTransform));
                var controller = row.AddComponent<ASCBankItemController>();
                Registry.SetField(controller, "_model", BankBanners(row.AddComponent<ASCStoreItemModel>()));
                Button(row, "BuyButton", controller, "OnBuy");
                Button(row, "DetailsButton", controller, "OnDetails");
                return row;
            });
            Registry.AddResource("Popups/CashBankPopup", () =>
            {
                var popup = Popup<CashBankPopupController>("CashBankPopup").gameObject;
                TextView<GamerCashChanceView>(popup, "CashChance", popup.AddComponent<GamerModel>(), "_format", "{0}/{1} left today");
                Registry.SetField(popup.AddComponent<CashBankPopulator>(), "_loader", Rows(popup, "Bank/CashStoreItem"));
                return popup;
            });
            Registry.AddResource("Bank/CashStoreItem", () =>
            {
                var row = new GameObject("CashStoreItem", typeof(RectTransform));
                var controller = row.AddComponent<CashBankItemController>();
                var model = row.AddComponent<CashStoreItemModel>();
                Registry.SetField(controller, "_model", model);
                Registry.SetField(On<CashSBankItemTopWidgetView.CashBankItemTopWidgetView>(model), "_banner", Child(row, "Banner"));
                Button(row, "BuyButton", controller, "OnBuy");
                return row;
            });
            // The cut-ins show what was bought (the bank item's banners; the cash) and close by OK.
            Registry.AddResource("Popups/CreditPurchaseCutIn", () =>
            {
                var popup = Popup<CreditPurchaseCutInPopupController>("CreditPurchaseCutIn");
                Registry.SetField(popup, "_ASCStoreModel", BankBanners(Child(popup.gameObject, "BankItem").AddComponent<ASCStoreItemModel>()));
                return Closed(popup, "OkButton");
            });
            Registry.AddResource("Popups/CashPurchaseCutIn", () =>
            {
                var popup = Popup<CashPurchaseCutInPopupController>("CashPurchaseCutIn");
                var cash = popup.gameObject.AddComponent<ItemModel>();
                Registry.SetField(popup, "_currentModel", cash);
                TextView<ItemNameView>(popup.gameObject, "ItemName", cash);
                return Closed(popup, "OkButton");
            });
            // A product's detail; dossiers of a family not owned show its base-grade pilot, how many
            // of them the player holds and needs, and, once enough, the Unlock that recruits it.
            Registry.AddResource("Popups/ItemDetailPopup", () =>
            {
                var popup = Popup<ItemDetailPopupController>("ItemDetailPopup");
                var dossier = popup.gameObject.AddComponent<PilotModuleModel>();
                var pilot = PilotViews(Child(popup.gameObject, "Pilot").AddComponent<PilotModel>(), "Pilot");
                Registry.SetField(popup, "_pilotModuleModel", dossier);
                Registry.SetField(popup, "_ASCStoreItemModel", BankBanners(Child(popup.gameObject, "BankItem").AddComponent<ASCStoreItemModel>()));
                Registry.SetField(popup, "_pilotModel", pilot);
                Registry.SetField(On<PilotModuleToPilotBaseGradeBridgeController>(dossier), "_pilotModel", pilot);
                TextView<PilotGamerModuleCountView>(pilot.gameObject, "DossiersOwned", pilot);
                TextView<PilotBuildModuleCountView>(pilot.gameObject, "DossiersNeeded", pilot);
                var unlock = Child(pilot.gameObject, "Unlock");
                unlock.SetActive(false);
                Registry.SetField(On<PilotUnlockableView>(pilot), "_unlockableObjects", new[] { unlock });
                var recruit = On<PilotUnlockController>(pilot);
                Button(unlock, "UnlockButton", recruit, "OnUnlockClicked");
                // once recruited, the detail closes before the cut-in shows the pilot
                Registry.SetField(recruit, "_successEvent", Event(popup, "Close"));
                UIView<PilotBuildProgressView, Slider>(pilot.gameObject, "DossiersBar", pilot);
                // the dossiers' own panel, shown while the detail is of dossiers: their name, description, icon
                // and count, the pilot of their family held (if any) and the grade they lead to next
                var panel = Child(popup.gameObject, "Dossier");
                Registry.SetField(On<PilotModuleModelIsValidController>(dossier), "_enableOnTrue", new[] { panel });
                TextView<PilotModuleNameView>(panel, "DossierName", dossier);
                TextView<PilotModuleDescriptionView>(panel, "DossierDescription", dossier);
                TextView<PilotModuleCountView>(panel, "DossierCount", dossier, "_format", "x{0}");
                Loaded<PilotModuleIconView>(panel, "DossierIcon", dossier);
                Registry.SetField(On<PilotModuleToGamerCurrentPilotBridgeController>(dossier), "_pilotModel", PilotViews(Child(panel, "Current").AddComponent<PilotModel>(), "Current"));
                Registry.SetField(On<PilotModuleToGamerNextPilotBridgeController>(dossier), "_pilotModel", PilotViews(Child(panel, "Next").AddComponent<PilotModel>(), "Next"));
                // how many of the product the player holds; an item's name and value, a robot's view range
                var held = Held(popup.gameObject);
                Held<GamerPilotModuleCountController>(dossier, held);
                var item = Child(popup.gameObject, "Item").AddComponent<ItemModel>();
                Registry.SetField(popup, "_item", item);
                TextView<ItemNameView>(item.gameObject, "ItemName", item);
                TextView<ItemValueView>(item.gameObject, "ItemValue", item, "_format", "VALUE {0}");
                Held<GamerItemCountController>(item, held);
                var robot = Child(popup.gameObject, "Robot").AddComponent<RobotBodyModel>();
                Registry.SetField(popup, "_robot", robot);
                var stats = Child(robot.gameObject, "Stats", typeof(RectTransform));
                TextView<RobotBodyMinViewRangeView>(stats, "MinViewRange", robot);
                TextView<RobotBodyMaxViewRangeView>(stats, "MaxViewRange", robot);
                Held<GamerRobotCountController>(robot, held);
                var parts = Child(popup.gameObject, "Parts").AddComponent<RobotModuleModel>();
                Registry.SetField(popup, "_bodyPart", parts);
                Held<GamerRobotModuleCountController>(parts, held);
                var module = Child(popup.gameObject, "CoreModule").AddComponent<CoreModuleModel>();
                Registry.SetField(popup, "_CoreModule", module);
                Held<GamerCoreModuleCountController>(module, held);
                Registry.SetField(On<RobotBodyCoreModuleStatsViewController>(robot, module), "_targets", new[] { stats }); // a robot's or core module's
                var submodule = Child(popup.gameObject, "CoreSubModule").AddComponent<CoreSubModuleModel>();
                Registry.SetField(popup, "_CoresubModeule", submodule);
                Held<GamerCoreSubModuleCountController>(submodule, held);
                return popup.gameObject;
            });
            // The player: name, level, ID and tag, the level's XP, credits and both energies with their
            // timers; the VIP level, its bar, the next level and the points to it (or the top level),
            // and the level's daily purchase limits.
            Registry.AddResource("Popups/PlayerInfoPopup", () =>
            {
                var popup = Popup<PlayerInfoPopupController>("PlayerInfoPopup");
                var go = popup.gameObject;
                var gamer = go.AddComponent<GamerModel>();
                TextView<GamerNickNameView>(go, "Nickname", gamer, "_format", "{0}");
                TextView<GamerLevelView>(go, "Level", gamer, "_format", "LV {0}");
                TextView<GamerIDView>(go, "ID", gamer, "_format", "ID {0}");
                TextView<GamerTagView>(go, "Tag", gamer, "_format", "{0}");
                var xp = UIView<GamerXPBarView, Slider>(go, "XPBar", gamer);
                Registry.SetField(xp, "_format", "XP {0}/{1}");
                Registry.SetField(xp, "_xpText", Child(xp.gameObject, "XP", typeof(Text)).GetComponent<Text>());
                TextView<GamerCreditsView>(go, "Credits", gamer, "_format", "{0}");
                TextView<GamerCampaignEneryView>(go, "Energy", gamer, "_altFormat", "{0}/{1}");
                TextView<GamerArenaEnergyView>(go, "ArenaEnergy", gamer, "_altFormat", "{0}/{1}");
                EnergyTimers(go, gamer);

                var vip = Child(go, "VIP").AddComponent<VIPLevelModel>();
                Registry.SetField(gamer, "_vipLevel", vip);
                var panel = vip.gameObject;
                TextView<GamerVIPLevelView>(panel, "VipLevel", gamer, "_format", "VIP {0} of {1}");
                var bar = UIView<GamerVIPBarView, Slider>(panel, "VipBar", gamer);
                Registry.SetField(bar, "_format", "{0}/{1}");
                Registry.SetField(bar, "_vipText", Child(bar.gameObject, "VipPoints", typeof(Text)).GetComponent<Text>());
                var next = TextView<GamerVIPNextLevelView>(panel, "VipNextLevel", gamer, "_format", "VIP {0}");
                var toNext = TextView<GamerVIPPointForNextLevelView>(panel, "VipPointsToNext", gamer, "_format", "{0} points");
                var max = TextView<GamerVIPMaxLevelView>(panel, "VipMaxLevel", gamer, "_format", "MAX");
                var reached = On<GamerVIPPointMaxView>(gamer);
                Registry.SetField(reached, "_normalView", new[] { next.gameObject, toNext.gameObject });
                Registry.SetField(reached, "_maxView", new[] { max.gameObject });
                TextView<VIPLevelMaxEnergyPurchasePerDayView>(panel, "EnergyPurchasesPerDay", vip, "_format", "{0}");
                TextView<VIPLevelMaxArenaEnergyPurchasePerDayView>(panel, "ArenaEnergyPurchasesPerDay", vip, "_format", "{0}");
                TextView<VIPLevelMaxSkillPointsPerDayView>(panel, "SkillPointPurchasesPerDay", vip, "_format", "{0}");
                TextView<VIPLevelMaxStoreRestockPurchasePerDayView>(panel, "StoreRestocksPerDay", vip, "_format", "{0}");
                Button(go, "VipButton", popup, "OnVipPoints");
                return go;
            });

            // The notifications popup lists a row for each notification the center registers: its
            // name and the toggle that turns it on or off. The rating prompt's title and text come
            // from master data; rating, or asking never again, ends the prompts.
            Registry.AddResource("Popups/NotificationsPopup", () =>
            {
                var popup = Popup<NotificationsPopupController>("NotificationsPopup").gameObject;
                var rows = List(popup, "Content", "Notifications/NotificationRow");
                Registry.SetField(popup.AddComponent<NotificationListController>(), "_instantiator", rows);
                return popup;
            });
            Registry.AddResource("Notifications/NotificationRow", () =>
            {
                var row = new GameObject("NotificationRow", typeof(RectTransform));
                var model = row.AddComponent<NotificationModel>();
                TextView<NotificationNameView>(row, "NotificationName", model);
                var enable = row.AddComponent<NotificationActiveStateController>();
                Registry.SetField(enable, "_model", model);
                var toggle = Toggle(row, "NotificationToggle", enable, "EnableNotification");
                var view = toggle.gameObject.AddComponent<NotificationToggleButtonView>();
                Registry.SetField(view, "_model", model);
                Registry.SetField(view, "_uiComponent", toggle);
                return row;
            });
            Registry.AddResource("Popups/RatingPromptPopup", () =>
            {
                var popup = Popup<RatingPromptPopupController>("RatingPromptPopup");
                var go = popup.gameObject;
                Registry.SetField(go.AddComponent<RatingPromptTitleController>(), "_text", Child(go, "Title", typeof(Text)).GetComponent<Text>());
                Registry.SetField(go.AddComponent<RatingPromptTextController>(), "_text", Child(go, "Message", typeof(Text)).GetComponent<Text>());
                var tracker = go.AddComponent<RatingPromptTracker>();
                foreach (var answer in new[] { "RateButton", "NeverButton" })
                    Registry.Wire(Button(go, answer, tracker, "DisableRating").onClick, popup, "Close");
                Button(go, "LaterButton", popup, "Close");
                return go;
            });

            // A daily mode cooling down (GamerProgress pushes it when a stage of the mode is tried too
            // soon): the time left until the next run, closed by OK.
            Registry.AddResource("Popups/CountdownPopup", () =>
            {
                var popup = Popup<CountdownPopupController>("CountdownPopup");
                var time = popup.gameObject.AddComponent<TimeSpanModel>();
                Registry.SetField(popup, "_time", time);
                TextView<BridaFen.Robocon.Presentation.Scripts.Popups.CountdownPopupView>(popup.gameObject, "TimeLeft", time, "_format", "{0:00}:{1:00}:{2:00}");
                return Closed(popup, "OkButton");
            });

            // The battle's loading screen (the results in Prefabs.PlayModes.cs).
            Registry.AddResource("Popups/BattleLoadingPopup", () => Popup<BattleLoadingPopupController>("BattleLoadingPopup").gameObject);

            // The battle board's prefabs: a cell (its model, its raise animation, played by an
            // Animator without clips), its highlight, inner hexagon and target highlight, the
            // path guide and the action icons.
            Registry.AddResource("Battle/defaultCellPrefab", Cell);
            Registry.AddResource("Battle/highlightCellPrefab", () => new GameObject("HighlightCell", typeof(Animator), typeof(CellRepresentationColorView3D)));
            Registry.AddResource("Battle/innerHexagonCellPrefab", () => new GameObject("InnerHexagon", typeof(Animator), typeof(CellRepresentationInnerHexagonView)));
            Registry.AddResource("Battle/highlightTargetCellPrefab", () => new GameObject("TargetHighlight", typeof(CellRepresentationSelectedTargetView)));
            Registry.AddResource("Battle/pathGuidePrefab3D", () => BoardView<BoardSelectedActionPath3DView>("PathGuide", typeof(LineRenderer), typeof(Animator)));
            Registry.AddResource("Battle/boardActionIconsPrefab", () => BoardView<BoardActionIcons3DView>("ActionIcons"));

            // A prefab in an asset bundle is a Resources path that the bundle names: the cell
            // tile of the plains and the ranged robots' bullet (the robot model in Prefabs.Battle.cs).
            Registry.AddResource("Bundles/cell~cell_grass/cell_grass", Cell);
            Registry.AddResource("Bundles/projectiles~bullet/bullet", () => new GameObject("bullet", typeof(BridaFen.Robocon.Domain.Battle.Bullet)));

            RegisterBattle();
            RegisterMarket();
            RegisterCollection();
            RegisterPlayModes();
        }

        /// <summary>A bank item's banners, beside its model: "HOT" or "ONE TIME" (none for the others), and the VIP level's bonus (none below VIP 1).</summary>
        static ASCStoreItemModel BankBanners(ASCStoreItemModel item)
        {
            var top = Child(item.gameObject, "TopBanner");
            var hot = On<ASCSBankItemTopWidgetView>(item);
            Registry.SetField(hot, "_panel", top);
            Registry.SetField(hot, "_hotString", "HOT");
            Registry.SetField(hot, "_oneTimeString", "ONE TIME");
            Registry.SetField(hot, "_topBannerText", Child(top, "TopBannerText", typeof(Text)).GetComponent<Text>());
            var vipBanner = Child(item.gameObject, "VipBanner");
            var vip = On<ASCSBankItemVIPWidgetView>(item);
            Registry.SetField(vip, "_panel", vipBanner);
            Registry.SetField(vip, "_vipFormat", "VIP {0}: +{1}%");
            Registry.SetField(vip, "_topBannerText", Child(vipBanner, "VipBannerText", typeof(Text)).GetComponent<Text>());
            return item;
        }

        /// <summary>The time to the next campaign and arena energy point and to full, of the gamer, under the parent.</summary>
        static void EnergyTimers(GameObject parent, GamerModel gamer)
        {
            TextView<GamerTimeNextCampaignEneryView>(parent, "EnergyNext", gamer, "_format", "{0:c}");
            TextView<GamerTimeTotalCampaignEneryView>(parent, "EnergyFull", gamer, "_format", "{0:c}");
            TextView<GamerTimeNextArenaEneryView>(parent, "ArenaEnergyNext", gamer, "_format", "{0:c}");
            TextView<GamerTimeTotalArenaEneryView>(parent, "ArenaEnergyFull", gamer, "_format", "{0:c}");
        }

        /// <summary>A view that the board loader binds to the scene's board model (none in the prefab).</summary>
        static GameObject BoardView<T>(string name, params System.Type[] components) where T : Component
        {
            var go = new GameObject(name, components);
            Registry.SetField(go.AddComponent<T>(), "_model", null);
            return go;
        }

        static GameObject Cell()
        {
            var cell = new GameObject("Cell", typeof(CellRepresentationModel), typeof(Animator), typeof(CellRepresentationMasterTileTypeView));
            cell.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController();
            Registry.SetField(cell.GetComponent<CellRepresentationMasterTileTypeView>(), "_model", cell.GetComponent<CellRepresentationModel>());
            return cell;
        }

        /// <summary>A list's content under the parent (named as given), whose rows the loader instantiates from the resource.</summary>
        internal static PrefabAutomaticInstantiator Rows(GameObject parent, string resource, string name = "Content")
        {
            var content = Child(parent, name, typeof(RectTransform));
            var loader = content.AddComponent<PrefabAutomaticInstantiator>();
            Registry.SetField(loader, "_resourceName", resource);
            Registry.SetField(loader, "_targetContent", content);
            return loader;
        }

        /// <summary>A popup prefab: a UI root holding its popup controller.</summary>
        static T Popup<T>(string name) where T : BasePopupController
        {
            return new GameObject(name, typeof(RectTransform)).AddComponent<T>();
        }
    }
}
