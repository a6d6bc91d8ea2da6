using System.Collections.Generic;
using System.Linq;
using BridaFen.MVP.Scenes;
using BridaFen.Robocon.App.Services;
using UnityEngine;
using Xunit;

namespace Robocon.Tests
{
    public partial class StartupTests
    {
        [Fact]
        public void EditDeck_TwoRobotsAndPilotsInTheSquad_OneSwapped_AndTheServerKeepsIt()
        {
            StartAtHome();
            var region = _server.MasterData.Region[_server.MasterData.Stage[1].RegionId];
            // the collection's manufacturer filter (Fen's: Longshot) stays the collection's: the squad's lists and
            // Auto see every robot; the story stage's squad, where a pilot needs a robot in the loadout first
            var printed = Play("back", "tap RobotsButton", "tap ManufacturerFenHeavyIndustriesButton", "tap PlayButton", "tap StoryButton", "tap Stage1Button", "tap SquadButton",
                "tap Slot1Button", "tap [Aya]", "show",
                "tap [Striker]", "tap [Aya]", "tap AcceptButton", "tap Slot2Button", "tap [Longshot]", "tap [Bram]", "tap AcceptButton",
                "tap Slot1Button", "tap [Bulwark]", "tap AcceptButton", "show", "tap AutoButton", "show",
                "drag Robot1 Robot2", "drag Pilot1 Pilot2", "drag Pilot4 Pilot4", "show", "tap BattleButton");
            int dragged = printed.IndexOf("drag Robot1 Robot2");
            int shown = printed.FindLastIndex(dragged, line => line == "show: scene EditDeckScene");
            int edited = printed.FindLastIndex(shown - 1, line => line == "show: scene EditDeckScene");
            System.Func<System.Collections.Generic.IEnumerable<string>, string[]> squad = lines =>
                lines.Where(line => line.StartsWith("show:   Robot") || line.StartsWith("show:   Pilot")).Select(line => line.Split('"')[1]).ToArray();
            Assert.DoesNotContain(printed.Take(edited), line => line.StartsWith("show:   LoadoutPilotName"));
            Assert.Equal(new[] { "BULWARK", "AYA", "LONGSHOT", "BRAM" }, squad(printed.Take(shown).Skip(edited)));
            // each slot's robot and pilot together, and the squad's totals
            Assert.Equal(new[] { "4", "1,100" }, Shown(printed.Take(shown).Skip(edited), "Slot2Range").Concat(Shown(printed.Take(shown).Skip(edited), "DeckHP")));
            Assert.NotEqual("0", Shown(printed.Take(shown).Skip(edited), "DeckStrength").Single()); // the master data's weights
            // Auto: each robot with a pilot
            Assert.Equal(new[] { "BULWARK", "AYA", "STRIKER", "BRAM", "LONGSHOT", "COLE" }, squad(printed.Take(dragged).Skip(shown)));
            // slot 1's robot dragged onto slot 2 swaps them, and so does its pilot (one dropped on its own slot stays)
            Assert.Equal(new[] { "STRIKER", "BRAM", "BULWARK", "AYA" }, new[] { "Robot1Name", "Pilot1Name", "Robot2Name", "Pilot2Name" }.Select(name => Shown(printed.Skip(dragged), name).Single()));

            // its battle button: the server keeps the deck under the region's id, pilots by family
            Assert.Equal("Battle", SceneSystemController.instance.CurrentScene);
            var kept = _server.Player.Gamer.Decks[region.DeckId.ToString()];
            Assert.Equal(new[] { 1, 3, 0, 2, 0 }, kept.RobotFamilyIds);
            Assert.Equal(new[] { 2, 1, 0, 3, 0 }, kept.PilotIds);
        }

        [Fact]
        public void Collection_ListsTheRobotsAndPilots_SortsAndFilters_AndAnItemOpensItsDetail()
        {
            StartAtHome();
            // the class filter keeps the snipers and guardians, All shows every class again
            var printed = Play("back", "tap RobotsButton", "show", "tap RobotSortButton", "show",
                "tap ClassSniperButton", "tap ClassGuardianButton", "show", "tap ClassAllButton", "tap [Longshot]", "show");
            Assert.Equal(new[] { "BULWARK", "LONGSHOT", "STRIKER", "STRIKER", "LONGSHOT", "BULWARK", "LONGSHOT", "BULWARK" }, Shown(printed, "Name").Take(8));
            // the sort button's arrow turns with the order
            int sorted = printed.IndexOf("tap RobotSortButton");
            Assert.Equal(new[] { "A-Z", "Z-A" }, Shown(printed.Take(sorted), "Ascending").Concat(Shown(printed.Skip(sorted).Take(12), "Descending")));
            Assert.DoesNotContain(printed.Skip(sorted), line => line.StartsWith("show:   Ascending"));
            // (no upgrade ready: the robots' tab shows no badge)
            Assert.DoesNotContain(printed, line => line.StartsWith("show:   RobotsBadge"));
            Assert.Equal("RobotDetailScene", SceneSystemController.instance.CurrentScene);
            Assert.Contains("show:   HP \"500\"", printed);
            Assert.Contains("show:   Attack \"60\"", printed);

            // the manufacturer filter keeps Fen Heavy Industries' robots, and its Off button all again
            // the pilots by organization (Vanguard's) and by race (the cyborgs)
            printed = Play("tap BackButton", "tap PilotsTab", "tap OrganizationVanguardButton", "show", "tap OrganizationAllButton", "tap RaceCyborgButton", "show",
                "tap [Bram]", "show", "tap BackButton", "tap RobotsTab",
                "tap ManufacturerFenHeavyIndustriesButton", "show", "tap ManufacturerFenHeavyIndustriesOffButton", "show");
            Assert.Equal(new[] { "AYA", "COLE", "BRAM", "BRAM", "LONGSHOT", "STRIKER", "LONGSHOT", "BULWARK" }, Shown(printed, "Name"));
            Assert.Contains("show: scene PilotDetailScene", printed);
        }

        [Fact]
        public void RobotDetail_ShowsItsPopups_UpgradesTheCoreAndTheGrade_AndShortOfCashOffersTheBank()
        {
            StartAtHome(player =>
            {
                SetCash(player, 4000);
                player.Gamer.RobotModules["1001"] = 20;
                player.Gamer.RobotModules["1002"] = 20;
            });
            // Scrap Run's first clear salvages two of each core module that the first core's slots ask
            int turns, confirmed;
            PlayBattle("Popups/StageResult", out turns, out confirmed, "back", "tap PlayButton", "tap ScrapRunButton", "tap Stage7Button", "tap SquadButton", "tap AutoButton", "tap BattleButton");
            // four XP items lift Striker to the reactor's level; slot 2's module fits, slot 3's reactor is crafted from one of
            // each and fits; the last slot's module is held: its detail's Install fits it, and the core upgrade opens
            var printed = Play("tap NextButton", "tap CloseButton", "tap RobotsButton", "show", "tap [Striker]", "show",
                "tap UseXPButton", "tap UseXPButton", "tap UseXPButton", "tap UseXPButton", "tap CoreSlot2Button", "tap InstallButton",
                "tap CoreSlot3Button", "tap BuildButton", "tap InstallButton", "tap CoreSlot1Button", "show", "tap InstallButton",
                "tap DetailsButton", "show", "tap CloseButton",
                "tap DescriptionButton", "show", "back", "tap PartsButton", "list", "back", "tap OverviewButton", "show", "tap OverviewButton", "tap UpgradeCoreButton", "show", "tap OkButton", "show");
            // its XP (Scrap Run's, then the items' to level 5), base stats and the next grade's gains
            Assert.Equal(new[] { "70/100", "20/250", "150%", "+15" }, Shown(printed, "XP").Concat(Shown(printed, "CritMult")).Concat(Shown(printed, "NextAttack")).Distinct());
            // the list's badges: Striker's module to fit and its grade's upgrade (and the robots' tab's)
            Assert.Equal(new[] { "1", "2", "2" }, Shown(printed, "Badge").Take(3));
            Assert.Contains("show:   RobotsBadge \"!\"", printed);
            // the detail's badges: its grade's upgrade and a module to fit, gone once the core is upgraded
            int upgraded = printed.IndexOf("tap UpgradeCoreButton");
            Assert.Contains("show:   GradeBadge \"!\"", printed.Take(upgraded));
            Assert.Contains("show:   CoreModuleBadge \"!\"", printed.Take(upgraded));
            Assert.DoesNotContain(printed.Skip(upgraded), line => line.StartsWith("show:   CoreModuleBadge"));
            Assert.Contains("show:   CoreSlot1Install \"INSTALL\"", printed);
            Assert.Contains("show:   Held \"HELD 1\"", printed);
            // the salvaged modules all fitted, two of them through the crafted reactor
            Assert.All(new[] { 501, 502, 503 }, id => Assert.Equal(0, GameServer.Player.Count(_server.Player.Gamer.CoreModules, id)));
            // the overview button hides the stats' breakdown
            int hidden = printed.IndexOf("tap OverviewButton");
            Assert.DoesNotContain(printed.Skip(hidden).Take(printed.LastIndexOf("tap OverviewButton") - hidden), line => line.StartsWith("show:   BaseCritMult"));
            // the parts' sources: the gacha, the store and the stage that give them
            Assert.Contains("list: popup Popups/GradePartsPopup: GoButton, GoButton, GoButton, CloseButton", printed);
            Assert.Contains("show:   CritRate \"5%\"", printed);
            Assert.Contains("show:   Description \"STRIKER\"", printed);
            // the core version's cut-in, then the skill it unlocked
            Assert.Contains("show: popup Popups/OsVersionUpCutIn", printed);
            Assert.Contains("show:   Core \"CORE 2.0\"", printed);
            Assert.Contains("show: popup Popups/SkillUnlockedCutIn", printed);
            Assert.Equal(2, _server.Player.Gamer.RobotBodys[1].OSVer);

            printed = Play("tap OkButton", "tap UpgradeGradeButton", "show", "tap OkButton", "show", "list");
            Assert.Contains("show:   BeforeName \"STRIKER\"", printed);
            Assert.Contains("show:   AfterName \"STRIKER II\"", printed);
            Assert.Contains("show:   HP \"725\"", printed.Skip(printed.LastIndexOf("show: scene RobotDetailScene")));
            // Striker II is the top grade: no next grade's gains, no grade upgrade
            Assert.Contains("show:   MaxGrade \"MAX GRADE\"", printed.Skip(printed.LastIndexOf("show: scene RobotDetailScene")));
            Assert.DoesNotContain(printed.Skip(printed.LastIndexOf("show: scene RobotDetailScene")), line => line.StartsWith("show:   NextAttack"));
            Assert.DoesNotContain("UpgradeGradeButton", printed.Last());
            Assert.Equal(102, _server.Player.Gamer.RobotBodys[1].RobotBodyId);
            Assert.Equal(500, _server.Player.ItemCount(GameServer.Ids.Cash));

            // Longshot's grade costs 1000: the popup names the cash lacking, and its OK opens the cash bank
            // Longshot's slot 1 asks the same module, no longer held: Install leaves it empty and the popup open
            printed = Play("tap BackButton", "tap [Longshot]", "tap CoreSlot1Button", "tap InstallButton", "show", "tap CloseButton",
                "tap UpgradeGradeButton", "show", "tap OkButton");
            Assert.Contains("show:   Held \"HELD 0\"", printed);
            Assert.DoesNotContain("show:   CoreSlot1Install \"INSTALL\"", printed);
            Assert.Equal(0, _server.Player.Gamer.RobotBodys[2].CoreModuleIds[0]);
            Assert.Contains("show:   Currency \"CASH\"", printed);
            Assert.Equal("Popups/CashBankPopup", TopPopup());
            Assert.Equal(201, _server.Player.Gamer.RobotBodys[2].RobotBodyId);
        }

        [Fact]
        public void PilotDetail_ShowsItsPopups_UpgradesASkill_RefillsThePoints_UpgradesTheGrade_AndShortOfCashOffersTheBanks()
        {
            StartAtHome(player =>
            {
                SetCash(player, 1400);
                player.Gamer.PilotModules["2001"] = 20;
                player.Gamer.PilotModules["2002"] = 20;
                player.Gamer.VipPoints = 100; // VIP 1: 12 skill points at most
                player.SetSkillPoints(2);
            });
            var printed = Play("back", "tap RobotsButton", "tap PilotsTab", "show", "tap [Aya]", "tap DetailsButton", "show", "back",
                "tap DescriptionButton", "show", "back", "tap SkillDetailButton", "show", "tap SkillUpgradeButton", "show");
            // the list's badges: Aya's and Bram's dossiers suffice for their grades, Cole has none
            Assert.Equal(new[] { "!", "!" }, Shown(printed.Take(printed.IndexOf("tap [Aya]")), "Badge"));
            Assert.Contains("show:   Organization \"VANGUARD\"", printed);
            Assert.Contains("show:   CatchPhrase \"\"READY.\"\"", printed);
            Assert.Contains("show: popup Popups/PilotSkillDetailPopup", printed);
            Assert.Equal(2, _server.Player.Gamer.Pilots[1].Skills["1"].Level);
            Assert.Equal(1, _server.Player.SkillPoints);
            // the detail's boosts (the stand-in's whole stats, read as fractions), dossiers held and needed, the skill's
            // phrase, and the time to the next skill point (one of 12 spent)
            var detail = printed.Skip(printed.LastIndexOf("show: scene PilotDetailScene")).ToList();
            Assert.Equal(new[] { "+15%", "20", "20", "FOCUS!", "1 SP" }, new[] { "AttackBoost", "Dossiers", "DossiersNeeded", "SkillPhrase", "SkillPoints" }.Select(name => Shown(detail, name).Single()));
            Assert.Matches("^00:(0[5-9]|10):[0-5][0-9]$", Shown(detail, "NextSkillPoint").Single());

            // the refill takes its cost in cash and grants the points
            printed = Play("tap RefillButton", "tap RefillButton", "tap UpgradeGradeButton", "show", "tap OkButton", "show");
            Assert.Equal(11, _server.Player.SkillPoints);
            Assert.Contains("show:   BeforeGrade \"1\"", printed);
            Assert.Contains("show:   AfterGrade \"2\"", printed);
            Assert.Equal("2", Shown(printed.Skip(printed.LastIndexOf("show: scene PilotDetailScene")), "Grade").Single());
            Assert.Equal(12, _server.Player.Gamer.Pilots[1].PilotId);
            Assert.Equal(0, _server.Player.ItemCount(GameServer.Ids.Cash));

            // with no cash left, Bram's grade names the cash lacking, and the refill opens the credits' bank
            printed = Play("tap BackButton", "tap PilotsTab", "show", "tap [Bram]", "tap UpgradeGradeButton", "show", "tap CloseButton", "tap RefillButton", "tap RefillButton");
            Assert.Equal(new[] { "!" }, Shown(printed, "Badge")); // Aya's grade is done: Bram's alone
            Assert.Contains("show:   Currency \"CASH\"", printed);
            Assert.Equal("Popups/ASCBankPopup", TopPopup());
            Assert.Equal(21, _server.Player.Gamer.Pilots[2].PilotId);
            Assert.Equal(11, _server.Player.SkillPoints);
        }

        [Fact]
        public void AIChips_AHeldChipIsFitted_ItsBuffShows_AndOneNotHeldShowsItsRecipeAndWhereItsModulesCome_AnXPItemRaisesTheRobotsXP()
        {
            StartAtHome(player =>
            {
                player.AddItem(GameServer.Ids.XpChip, 1 - player.ItemCount(GameServer.Ids.XpChip));
                player.Gamer.AiChipModules["601"] = 1;
                player.Gamer.AiChipModules["602"] = 2;
            });
            // a chip not held opens its detail (its recipe), and a module's tap where it is collected
            var errors = new List<string>();
            Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception || type == LogType.Error) errors.Add(text); };
            Application.logMessageReceived += log;
            List<string> printed;
            try
            {
                printed = Play("back", "tap RobotsButton", "tap [Longshot]", "tap AIButton", "show", "tap Chip2Button", "show",
                    "tap Material4Button", "list", "show", "back", "back", "tap Chip1Button", "show", "tap BackButton", "tap [Striker]", "show");
            }
            finally
            {
                Application.logMessageReceived -= log;
            }
            // the fitted chip's icon loads from the server's bundles
            Assert.Empty(errors);
            Assert.Contains("show:   Chip1Name \"GUARD LOGIC\"", printed);
            Assert.Contains("show:   Range \"LONG\"", printed);
            Assert.Contains("show:   Material4Needed \"/1\"", printed);
            // the chip held (none), the level it needs, the crafting slots, and its modules held
            Assert.Equal(new[] { "HELD 0", "LV 99", "1/1 SLOTS FREE", "2", "1" }, new[] { "Held", "LevelRequired", "CraftSlots", "Material2Held", "Material4Held" }.SelectMany(name => Shown(printed, name)));
            // (and the master data's go-to row of it, with its comment)
            Assert.Contains("list: popup Popups/ItemCollectPopup: GoButton, GoToButton, CloseButton", printed);
            Assert.Contains("show:   GoToComment \"STAGE 3 DROPS IT\"", printed);
            // the held chip is fitted: the popup closes and the chip's buff flies over the robot
            Assert.Contains("show:   Kicker(Clone) \"DEFENSE +10\"", printed);
            Assert.Equal(701, _server.Player.Gamer.RobotBodys[2].AiId);
            Assert.Equal(0, GameServer.Player.Count(_server.Player.Gamer.Ais, 701));
            // and is gone when the next robot opens
            Assert.DoesNotContain(printed.Skip(printed.LastIndexOf("show: scene RobotDetailScene")), line => line.StartsWith("show:   Kicker"));

            // Remove takes the chip off (it is held again); a second Remove, with no chip fitted, changes nothing
            printed = Play("tap BackButton", "tap [Longshot]", "tap AIButton", "tap RemoveButton", "tap RemoveButton", "tap CloseButton", "show", "tap UseXPButton", "show", "tap UseXPButton");
            Assert.Equal(0, _server.Player.Gamer.RobotBodys[2].AiId);
            Assert.Equal(1, GameServer.Player.Count(_server.Player.Gamer.Ais, 701));
            Assert.Contains("show: scene RobotDetailScene", printed);
            // the one XP item held used on the robot: its XP rises on both sides, one level up; with none left, Use is off
            Assert.Equal(new[] { "0/50", "50/100" }, Shown(printed, "XP"));
            Assert.Equal(new[] { "x1", "x0" }, Shown(printed, "XPItemHeld"));
            Assert.Equal("tap UseXPButton: nothing of that name can be tapped now", printed.Last());
            Assert.Equal(100, _server.Player.Gamer.RobotBodys[2].Xp);
            Assert.Equal(0, _server.Player.ItemCount(GameServer.Ids.XpChip));

            // fitted again, the chip's icon loads again in place of the fallback that its removal showed
            var icon = GameObject.Find("AIIcon").GetComponent<UnityEngine.UI.Image>();
            var fallback = icon.sprite;
            Play("tap AIButton", "tap Chip1Button");
            Assert.Equal(701, _server.Player.Gamer.RobotBodys[2].AiId);
            Assert.True(RunUntil(() => icon.sprite != fallback, 5), "the chip's icon did not show again");
        }

        [Fact]
        public void PilotUnlock_EvesDossiersShowHer_TooFewOfferNoUnlock_EnoughRecruitHer_AnOwnedPilotsShowNone()
        {
            StartAtHome(player => { SetCash(player, 4000); player.Credits = 100; });
            string[] draw = { "tap SkipButton", "tap NextButton", "tap OkButton", "tap SingleDrawButton" };
            // the seeded 4th draw gives 5 of Eve's dossiers, short of the 10 she needs
            var printed = Play(new[] { "back", "tap StoreButton", "tap GachaButton", "tap DailyFreeDrawButton" }
                .Concat(draw).Concat(draw).Concat(draw).Concat(new[] { "tap SkipButton", "tap NextButton", "tap InfoButton", "show", "list" }).ToArray());
            Assert.Equal(new[] { "EVE", "5", "10" }, Shown(printed, "PilotName").Concat(Shown(printed, "DossiersOwned")).Concat(Shown(printed, "DossiersNeeded")));
            Assert.Contains("list: popup Popups/ItemDetailPopup: nothing", printed);
            // the dossiers' own panel: their name and count, and the grade they lead to (no pilot of hers held)
            Assert.Equal(new[] { "EVE DOSSIER", "x5", "EVE" }, Shown(printed, "DossierName").Concat(Shown(printed, "DossierCount")).Concat(Shown(printed, "NextName")));
            Assert.Empty(Shown(printed, "CurrentName"));

            // the ten draws give 5 more 6th: her Unlock takes the 10, her detail closes and the cut-in shows her
            printed = Play(new[] { "back", "tap OkButton", "tap TenDrawsButton", "tap SkipButton" }.Concat(Enumerable.Repeat("tap NextButton", 10))
                .Concat(new[] { "tap InfoButton 6", "tap UnlockButton", "show" }).ToArray());
            Assert.Equal("Popups/UnlockPilotCutIn", TopPopup());
            Assert.Null(Shown("Popups/ItemDetailPopup"));
            Assert.Contains("show:   Name \"EVE\"", printed);
            Assert.Equal(GameServer.MasterDataFactory.PilotId(5, 1), _server.Player.Gamer.Pilots[5].PilotId);
            Assert.Equal(0, _server.Player.Gamer.PilotModules["2005"]);

            // the next draw gives Aya's dossiers: she is owned, so their detail shows no pilot to unlock
            int ayas = _server.Player.Gamer.PilotModules["2001"];
            // (the rating prompt that the credits draws queued shows over the offers first)
            printed = Play("back", "tap OkButton", "tap NeverButton", "tap SingleDrawButton", "tap SkipButton", "tap NextButton", "tap InfoButton", "show");
            Assert.Equal(ayas + 5, _server.Player.Gamer.PilotModules["2001"]);
            Assert.Equal("Popups/ItemDetailPopup", TopPopup());
            Assert.DoesNotContain(printed, line => line.StartsWith("show:   PilotName") || line.StartsWith("show:   Dossiers"));
            Assert.Equal(new[] { "AYA", "1", "2" }, Shown(printed, "CurrentName").Concat(Shown(printed, "CurrentGrade")).Concat(Shown(printed, "NextGrade")));
        }

        /// <summary>The texts shown of the objects of that name, in order.</summary>
        static string[] Shown(System.Collections.Generic.IEnumerable<string> printed, string name)
        {
            string prefix = "show:   " + name + " \"";
            return printed.Where(line => line.StartsWith(prefix)).Select(line => line.Substring(prefix.Length).TrimEnd('"')).ToArray();
        }
    }
}
