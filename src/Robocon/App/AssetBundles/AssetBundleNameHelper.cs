/*
 * Maps game data objects to AssetDescriptor pairs of bundle name and asset name, so callers of
 * AssetBundleManager do not build these strings themselves. Most bundle names join a category and
 * an id or icon with '~', such as "robot~" plus a family id. Shared bundles such as
 * "assetbundle~items" hold many assets, told apart by asset name. A few methods first resolve ids
 * through the MasterData held by SuperNovaModelManager.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Stats;
using System;
using System.Collections.Generic;
using ThriftMasterData;

namespace BridaFen.Robocon.App.AssetBundles
{
	public class AssetBundleNameHelper
	{
		/// <summary>
		/// Bundle from the stats' AssetFamilyId, asset "g" plus the grade: family 12 and grade 3
		/// give ("robot~12", "g3").
		/// </summary>
		public static AssetDescriptor GetAssetForBattleRobot(IRobotStats robot)
		{
			return new AssetDescriptor("robot~" + robot.AssetFamilyId, "g" + robot.Grade);
		}

		/// <summary>
		/// Same bundle naming as the stats overload, but the asset is the robot's Prefab string
		/// instead of a grade-based name.
		/// </summary>
		public static AssetDescriptor GetAssetForBattleRobot(Robot robot)
		{
			int familyId = robot.FamilyId;
			return new AssetDescriptor("robot~" + familyId, robot.Prefab);
		}

		/// <summary>
		/// The 3D UI uses the battle descriptor, so both screens load the same asset.
		/// </summary>
		public static AssetDescriptor GetAssetFor3DUIRobot(Robot robot)
		{
			return GetAssetForBattleRobot(robot);
		}

		public static AssetDescriptor GetAssetForManufacturerLogo(Manufacturer manufacturer)
		{
			return new AssetDescriptor("manufacture~" + manufacturer.Id, "logo_ab");
		}

		public static AssetDescriptor GetAssetForFaction(string iconName)
		{
			return new AssetDescriptor("organization~faction", iconName);
		}

		public static AssetDescriptor GetAssetForOrganizationLogo(Organization organization)
		{
			// __isset is Thrift's flag for an optional field that was assigned. An organization
			// tied to a manufacturer borrows that manufacturer's logo; otherwise its Icon is
			// looked up in the shared faction bundle.
			if (organization.__isset.manufactId)
			{
				var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
				var manufacturer = masterData.Manufacturer[organization.ManufactId];
				return GetAssetForManufacturerLogo(manufacturer);
			}
			return GetAssetForFaction(organization.Icon);
		}

		public static AssetDescriptor GetAssetForOrganizationBackground(Organization organization)
		{
			// The organization id becomes the asset name: id 7 gives asset "7" in
			// "organization~background".
			return new AssetDescriptor("organization~background", organization.Id.ToString());
		}

		public static AssetDescriptor GetAssetForRobotPortrait(Robot robot)
		{
			int familyId = robot.FamilyId;
			// Family 12 and grade 3 give ("robotportraits~12", "icon_g3").
			return new AssetDescriptor("robotportraits~" + familyId, string.Format("icon_g{0}", robot.Grade));
		}

		public static AssetDescriptor GetAssetForRobotModule(RobotModule robotModule)
		{
			int familyId = robotModule.FamilyId;
			// Module icons live in the robot portrait bundle of the same family: family 12 gives
			// ("robotportraits~12", "icon_12_module").
			return new AssetDescriptor("robotportraits~" + familyId, string.Format("icon_{0}_module", familyId));
		}

		public static AssetDescriptor GetAssetFor3DRobotModule(RobotModule robotModule)
		{
			// Shows the module as the first robot listed for its family; an empty family throws
			// instead of returning a descriptor.
			List<Robot> robotsInFamily = SuperNovaModelManager.Instance.Get<MasterData>().GetRobotsByFamily(robotModule.FamilyId);
			if (robotsInFamily.Count > 0)
			{
				Robot robot = robotsInFamily[0];
				return GetAssetFor3DUIRobot(robot);
			}
			throw new Exception("Missing Robot Family");
		}

		public static AssetDescriptor GetAssetForRobotSkill(RobotSkill robotSkill)
		{
			// Resolves the skill record by SkillId, then names it the same way GetAssetForSkill
			// does.
			var skill = SuperNovaModelManager.Instance.Get<MasterData>().Skill[robotSkill.SkillId];
			return GetAssetForSkill(skill);
		}

		public static AssetDescriptor GetAssetForPilotPortrait(Pilot pilot)
		{
			return new AssetDescriptor(string.Format("pilot~{0}", pilot.FamilyId), string.Format("icon_g{0}", pilot.Grade));
		}

		/// <summary>
		/// Fixed descriptor that needs no pilot, unlike the portrait and cutout methods that take a
		/// pilot.
		/// </summary>
		public static AssetDescriptor GetAssetForUnkownPilotPortrait()
		{
			return new AssetDescriptor("assetbundle~pilot", "shadowpilot");
		}

		public static AssetDescriptor GetAssetForPilotCutout(Pilot pilot)
		{
			return new AssetDescriptor(string.Format("pilot~{0}", pilot.FamilyId), "cutout");
		}

		public static AssetDescriptor GetAssetForUnknownPilotCutout()
		{
			return new AssetDescriptor("assetbundle~pilot", "shadowpilot_cutout");
		}

		public static AssetDescriptor GetAssetForPilotRaceIcon(Pilot pilot)
		{
			return new AssetDescriptor("assetbundle~race", pilot.Race.Icon);
		}

		public static AssetDescriptor GetAssetForSkill(Skill skill)
		{
			// Each skill icon has its own bundle named after it: icon "fire" gives ("skills~fire",
			// "fire").
			return new AssetDescriptor(string.Format("skills~{0}", skill.IconName), skill.IconName);
		}

		public static AssetDescriptor GetAssetForItem(Item item, bool large = false)
		{
			// Item and ASC icons share one bundle; large selects the large icon string.
			return new AssetDescriptor("assetbundle~items", large ? item.LargeIconString : item.SmallIconString);
		}

		public static AssetDescriptor GetAssetForASC(ASC asc, bool large = false)
		{
			return new AssetDescriptor("assetbundle~items", large ? asc.IconStringLarge : asc.IconStringSmall);
		}

		public static AssetDescriptor GetAssetCharacter(CutinCharacter character)
		{
			return new AssetDescriptor("character~" + character.Id, "neutral_ab");
		}

		public static AssetDescriptor GetAssetCharacter(CutinCharacter character, Emotion emotion)
		{
			// The emotion text is lower-cased and suffixed: "Happy" gives "happy_ab" in the bundle
			// "character~" plus the character id.
			return new AssetDescriptor("character~" + character.Id, emotion.Emotion_.ToLower() + "_ab");
		}

		/// <summary>
		/// A chip with no icon name is keyed by its id plus "_ab", as its icon view names it.
		/// </summary>
		public static AssetDescriptor GetAssetForAIChipIcon(AIChip aiChip)
		{
			// With a null Icon and Id 5, icon becomes "5_ab", giving ("aichip~5_ab", "5_ab").
			string icon = aiChip.Icon ?? aiChip.Id + "_ab";
			return new AssetDescriptor(string.Format("aichip~{0}", icon), icon);
		}

		public static AssetDescriptor GetAssetForCoreModule(CoreModule module)
		{
			return new AssetDescriptor(string.Format("coremodule~{0}", module.Icon), module.Icon);
		}

		public static AssetDescriptor GetAssetForCoreSubmodule(CoreSubmodule submodule)
		{
			return new AssetDescriptor(string.Format("submodule~{0}", submodule.Icon), submodule.Icon);
		}

		public static AssetDescriptor GetAssetForWorldMap(int world)
		{
			// The world number selects the bundle and the asset is always "Map"; GetAssetForStage
			// uses the same bundle for a stage's MapIcon.
			return new AssetDescriptor(string.Format("worlds~{0}", world), "Map");
		}

		public static AssetDescriptor GetAssetForBattlefield(int battlefieldId)
		{
			// The battlefield id is resolved to a name, which is used for both the bundle and the
			// asset.
			var battlefield = SuperNovaModelManager.Instance.Get<MasterData>().Battlefield[battlefieldId];
			return new AssetDescriptor(string.Format("battlefield~{0}", battlefield.BattlefieldName), battlefield.BattlefieldName);
		}

		public static AssetDescriptor GetAssetForCellTile(int environmentId)
		{
			var environment = SuperNovaModelManager.Instance.Get<MasterData>().Environment[environmentId];
			return new AssetDescriptor(string.Format("cell~{0}", environment.CellPrefab), environment.CellPrefab);
		}

		public static AssetDescriptor GetAssetForEnvironment(int environmentId)
		{
			var environment = SuperNovaModelManager.Instance.Get<MasterData>().Environment[environmentId];
			// Only the bundle part is lower-cased: "Desert" gives ("environment~desert",
			// "Desert_env").
			return new AssetDescriptor(string.Format("environment~{0}", environment.EnvironmentName.ToLower()), environment.EnvironmentName + "_env");
		}

		public static AssetDescriptor GetAssetForStage(Stage stage)
		{
			return new AssetDescriptor(string.Format("worlds~{0}", stage.WorldId), stage.MapIcon);
		}

		public static AssetDescriptor GetAssetForHomeBanner(Banner banner)
		{
			// The file path is lower-cased for the bundle name, and the asset is always "Banner".
			return new AssetDescriptor(string.Format("home~{0}", banner.Filepath.ToLower()), "Banner");
		}

		public static AssetDescriptor GetAssetForStoreBanner(StoreBanner banner)
		{
			return new AssetDescriptor("store~" + banner.Id, "banner_ab");
		}

		public static AssetDescriptor GetAssetForEventBanner(Event arenaEvent)
		{
			// TopImage is used as given, without lower-casing.
			return new AssetDescriptor(string.Format("event~{0}", arenaEvent.TopImage), "banner");
		}

        public static AssetDescriptor GetAssetForCostPattern(CostPattern costpattern)
        {
            return new AssetDescriptor("costpattern~" + costpattern.PatternId, "icon_ab");
        }

		public static AssetDescriptor GetAssetForASCStoreItem(ASCStoreItem storeItem)
		{
			return new AssetDescriptor("assetbundle~ascstoreitem", storeItem.Icon);
		}

		public static AssetDescriptor GetAssetForCashStoreItem(CashStoreItem storeItem)
		{
			return new AssetDescriptor("assetbundle~cashstoreitem", storeItem.Icon);
		}

		public static AssetDescriptor GetAssetForFXPreset(string fxPreset)
		{
			return new AssetDescriptor(string.Format("fxpresets~{0}", fxPreset), fxPreset);
		}

		public static AssetDescriptor GetAssetForProjectile(string name)
		{
			return new AssetDescriptor(string.Format("projectiles~{0}", name), name);
		}

		public static AssetDescriptor GetAssetForArenaLeague(ArenaLeague league)
		{
			return new AssetDescriptor("assetbundle~arenaleague", league.Icon);
		}

		public static AssetDescriptor GetAssetForXPIcon()
		{
			return new AssetDescriptor("assetbundle~items", "xp-reward-hifi");
		}

		public static AssetDescriptor GetDailyModeBanner(string name)
		{
			return new AssetDescriptor("banner~dailymode", name);
		}

		public static AssetDescriptor GetIconAssetForPilotModule(PilotModule pilotModule)
		{
			int familyId = pilotModule.FamilyId;
			// Unlike GetAssetForRobotModule, the icon lives in the pilot family bundle: family 4
			// gives ("pilot~4", "icon_4_module").
			return new AssetDescriptor("pilot~" + familyId, string.Format("icon_{0}_module", familyId));
		}
	}
}
