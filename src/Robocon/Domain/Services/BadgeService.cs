/*
 * Works out whether each UI badge indicator should be shown, and tells listeners when badges may
 * need redrawing. Awake starts coroutines that watch five server-synced models (gamer, campaign
 * progress, available gachas, gifts and daily progress). Any change to one of them fires the
 * shared badgeServiceUpdated event, and RaiseInSeconds can schedule extra firings. Subscribers
 * respond by calling GetStatusFor, which maps a Badge value to a predicate. The predicate reads
 * the current models from SuperNovaModelManager, sometimes a view model passed in by the caller,
 * and PlayerPrefs timestamps. Nothing is cached, so every query reflects the models as they are at
 * that moment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Robocon.Presentation.Common;
using BridaFen.Robocon.Presentation.Scripts.StoryModeScene;
using BridaFen.Supernova.Client;
using ThriftMasterData;
using UnityEngine;
using BridaFen.HelpShiftWrapper;

namespace BridaFen.Robocon.Domain.Services
{
	public class BadgeService : Singleton<BadgeService>
	{
		/// <summary>
		/// Each value selects one predicate in GetStatusFor. NONE, GUILD and any value without a
		/// case always resolve to false.
		/// </summary>
		public enum Badge
		{
			NONE = 0,
			HOME,
			INVENTORY,
			STORE,
			GUILD,
			PLAY,
			NEWS,
			ACHIEVEMENTS,
			GIFTS,
			SETTINGS,
			DAILYMISSION,
			LIFETIMEMISSION,
			ARENAHISTORY,
			ROBOTCOREMODULE,
			ROBOTMODULEUPGRADE,
			ROBOTSKILLS,
			ROBOTXPBOOST,
			PILOTSKILLS,
			PILOTUPGRADE,
			INVENTORYROBOT,
			INVENTORYPILOT,
			ROBOTANY,
			PILOTANY,
			STORERESET,
			GACHAREADY,
			HARDREGION,
			HELLREGION,
			PREVWORLD,
			NEXTWORLD,
			STAGEBUTTONUNLOCK,
			STAGEBUTTONCLEAR,
			CAMPAIGN,
			ARENA,
			SURVIVAL,
			DAILYMODE
		}

		/// <summary>
		/// Holds the pending delayed raises started by RaiseInSeconds so that a later call can
		/// cancel them. It is created at the end of Awake, so RaiseInSeconds must not run before
		/// Awake.
		/// </summary>
		private List<Coroutine> _coroutines;

		public BadgeService()
		{
			
		}

		private void Awake()
		{
			// Each watcher routes a model change to a handler that ignores the new value and only
			// fires the update event.
			StartCoroutine(
				SuperNovaModelManager.Instance.OnChange<Gamer>(1, UpdateGamer)
				);
			StartCoroutine(
				SuperNovaModelManager.Instance.OnChange<CampaignProgress>(1, UpdateGamerProgress)
				);
			StartCoroutine(
				SuperNovaModelManager.Instance.OnChange<AvailableGachas>(1, UpdateStore)
				);
			StartCoroutine(
				SuperNovaModelManager.Instance.OnChange<GamerGifts>(1, UpdateGamerGifts)
				);
			StartCoroutine(
				SuperNovaModelManager.Instance.OnChange<GamerProgressDaily>(1, UpdateGamerProgressDaily)
				);
			_coroutines = new List<Coroutine>();
		}

		/// <summary>
		/// Replaces the whole schedule: every pending delayed raise is stopped, then one coroutine
		/// is started per entry. For example, [10, 30] raises at about 10.5 s and 30.5 s. A null
		/// list returns early and keeps the old schedule, while an empty list cancels it.
		/// </summary>
		public void RaiseInSeconds(List<float> seconds) 
		{
			if (seconds == null)
				return;
			for (int i = 0; i < _coroutines.Count; i++) 
				StopCoroutine(_coroutines[i]);
			_coroutines.Clear();
			for (int i = 0; i < seconds.Count; i++) 
				_coroutines.Add(StartCoroutine(RaiseInSeconds(seconds[i])));
		}

		IEnumerator RaiseInSeconds(float seconds)
		{
			// The extra half second makes the raise land just after the requested moment, so a
			// timer ending at 10 s is read at 10.5 s, when it has already run out.
			yield return new WaitForSeconds(seconds + 0.5f);
			Raise();
		}

		private void UpdateGamerProgressDaily(GamerProgressDaily progressDaily)
		{
			Raise();
		}

		private void UpdateGamer(Gamer gamer)
		{
			Raise();
		}

		private void UpdateGamerProgress(CampaignProgress progress)
		{
			Raise();
		}

		private void UpdateStore(AvailableGachas gachas)
		{
			Raise();
		}

		private void UpdateGamerGifts(GamerGifts gifts)
		{
			Raise();
		}
	     
		/// <summary>
		/// The null check skips the call when nobody is subscribed.
		/// </summary>
		private void Raise()
		{
			if (badgeServiceUpdated != null)
				badgeServiceUpdated();
		}

		/// <summary>
		/// The event is private, so listeners can only attach through Subscribe and UnSubscribe.
		/// Adding the same delegate twice makes it run twice until it is removed twice.
		/// </summary>
		private event System.Action badgeServiceUpdated;

		public void Subscribe(Action action)
		{
			badgeServiceUpdated += action;
		}

		public void UnSubscribe(Action action)
		{
			badgeServiceUpdated -= action;
		}

		/// <summary>
		/// A read-only query. The model argument is the view object that owns the badge. The
		/// predicates that need it cast it with 'as', and return false when it is null or of the
		/// wrong type.
		/// </summary>
		public bool GetStatusFor(Badge badge, UnityEngine.Object model = null)
		{
			switch (badge)
			{
				case Badge.NONE:
					return false;
				
				case Badge.ACHIEVEMENTS:
					return HasAchievementsNotification();
				
				case Badge.ARENA:
					return HasArenaNotification();
				
				case Badge.ARENAHISTORY:
					return HasArenaHistoryNotification();
				
				case Badge.CAMPAIGN:
					return HasCampaignNotification();
				
				case Badge.DAILYMODE:
					return HasDailyModeNotification(model);
				
				case Badge.DAILYMISSION:
					return HasDailyMissionNotification();
				
				case Badge.GACHAREADY:
					return HasGachaReadyNotification(model);
				
				case Badge.GIFTS:
					return HasGiftNotification();
				
				case Badge.GUILD:
					return HasGuildNotification();
				
				case Badge.HARDREGION:
					return HasRegionNotification(model, "HARD");
				
				case Badge.HELLREGION:
					return HasRegionNotification(model, "HELL");
				
				case Badge.HOME:
					return HasHomeNotification();
				
				case Badge.INVENTORY:
					return HasInventoryNotification();
				
				case Badge.INVENTORYPILOT:
					return HasInventoryPilotNotification();
				
				case Badge.INVENTORYROBOT:
					return HasinventoryRobotNotification();
				
				case Badge.LIFETIMEMISSION:
					return HasLifetimeMissionNotification();
				
				case Badge.NEWS:
					return HasNewsNotification();
				
				case Badge.NEXTWORLD:
					return HasNextWorldNotification(model);
				
				case Badge.PILOTANY:
					return HasPilotAnyNotification(model);
				
				case Badge.PILOTSKILLS:
					return HasPilotSkillsNotification(model);
				
				case Badge.PILOTUPGRADE:
					return HasPilotUpgardeNotification(model);
				
				case Badge.PLAY:
					return HasPlayNotification();
				
				case Badge.PREVWORLD:
					return HasPreviousWorldNotification(model);
				
				case Badge.ROBOTANY:
					return HasRobotAnyNotification(model);
				
				case Badge.ROBOTCOREMODULE:
					return HasRobotCoreModuleNotification(model);
				
				case Badge.ROBOTMODULEUPGRADE:
					return HasRobotUpgardeNotification(model);
				
				case Badge.ROBOTSKILLS:
					return HasRobotSkillsNotification(model);
				
				case Badge.ROBOTXPBOOST:
					return HasRobotXpNotification(model);
				
				case Badge.SETTINGS:
					return HastSettingsNotification();
				
				case Badge.STAGEBUTTONCLEAR:
					return HasStageButtonClearNotification(model);
				
				case Badge.STAGEBUTTONUNLOCK:
					return HasStageButtonUnlockNotification(model);
				
				case Badge.STORE:
					return HasStoreNotification();
				
				case Badge.STORERESET:
					return HasStoreReset(model);
				
				case Badge.SURVIVAL:
					return HasSurvivalNotification();
				
				default:
					return false;
			}
		}

		private bool HasDailyModeNotification(UnityEngine.Object model)
		{
			var dmModel = model as DailyModeModel;
			// The daily mode is reached through two nested Mode references, and any missing link
			// means no badge.
			if (dmModel == null || dmModel.Mode == null || dmModel.Mode.Mode == null)
				return false;
			return HasDailyModeNotification(dmModel.Mode.Mode);
		}

		/// <summary>
		/// A badge shows only for an active mode whose world the gamer's level has unlocked, whose
		/// clear limit is not used up, and whose cooldown has ended. This overload is also called
		/// directly from HasPlayNotification.
		/// </summary>
		private bool HasDailyModeNotification(DailyMode dailyMode)
		{
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			var world = masterData.World[dailyMode.WorldId];
			GamerProgressDailyMode progress = dailyMode.Progress;

			if (!dailyMode.IsActive)
				return false;
			if (gamer.CurrentLevel < world.UnlockLevel)
				return false;
			
			// A ClearLimit of 0 or less disables the limit. With ClearLimit 3, a Count of 3
			// suppresses the badge but a Count of 2 does not.
			if (dailyMode.ClearLimit > 0 && progress.Count >= dailyMode.ClearLimit)
				return false;
			
			if (progress.TimeLeft > TimeSpan.Zero)
				return false;
			
			return true;
		}

		/// <summary>
		/// True only when the gamer has reached the first survival region's MinPlayerLevel and has
		/// either no survival progress or a Difficulty of 0. Any exception thrown while reading the
		/// models yields false.
		/// </summary>
		private bool HasSurvivalNotification()
		{
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			var gamerProgressDaily = SuperNovaModelManager.Instance.Get<GamerProgressDaily>();

			try
			{
				SurvivalRegion survivalRegion = masterData.GetFirstSurvivalRegion();
				
				int unlockLevel = survivalRegion.MinPlayerLevel;
				int playerLevel = gamer.CurrentLevel;
				var playerDidntUnlockMode = playerLevel < unlockLevel;
				if (playerDidntUnlockMode)
					return false;
				
				GamerProgressSurvival gamerProgressSurvival = gamerProgressDaily.Survival;
				if (gamerProgressSurvival == null || gamerProgressSurvival.Difficulty == 0)
					return true;

				return false;
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Before registration, the badge shows if the gamer's level falls inside any league range
		/// of the current event, inclusive at both ends. For example, level 20 matches a league
		/// spanning 15 to 25. Once registered, the result comes from the battle history check
		/// instead.
		/// </summary>
		private bool HasArenaNotification()
		{
			var arenaRegistration = SuperNovaModelManager.Instance.Get<ArenaRegistration>();
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			ArenaRegistrationEvent registrationEvent = arenaRegistration.CurrentRegistrationEvent;
			if(registrationEvent == null)
			{
				// Check if player qualifies to register
				
				ThriftMasterData.Event currentEvent = masterData.GetCurrentEvent();
				if (currentEvent == null)
					return false;

				List<ArenaLeague> leagues = masterData.GetLeagues(currentEvent.Id);
				for(int i = 0; i<leagues.Count; i++)
				{
					var league = leagues[i];
					if (league.MinPlayerLevel <= gamer.CurrentLevel && gamer.CurrentLevel <= league.MaxPlayerLevel)
						return true; 
				}
				
				return false;
			}
			return HasArenaHistoryNotification();
		}
		
		/// <summary>
		/// Badges when any qualifying stage is Unlocked in campaign progress. Only stages with no
		/// Mode and with RequiredProgress set qualify.
		/// </summary>
		private bool HasCampaignNotification()
		{
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var campaignProgress = SuperNovaModelManager.Instance.Get<CampaignProgress>();

			var stageIds = new List<long>(masterData.Stage.Keys);
			// Keeps the stage ids whose last decimal digit is 1, so 1011 is kept and 1012 is not.
			var regionStages = stageIds.FindAll(i => i % 10 == 1);
				
			for (var i = 0; i < regionStages.Count; i++)
			{
				if(masterData.Stage[regionStages[i]].Mode != null)
					continue;
				
				if(!masterData.Stage[regionStages[i]].RequiredProgress)
					continue;

				// The long stage id is narrowed to int for the progress lookup.
				var campaignStage = campaignProgress.GetGamerStage((int)regionStages[i]); 
				if(campaignStage.Status == CampaignProgress.StatusType.Unlocked)
					return true;
			}
			
			return false;
		}

		private bool HasStageButtonClearNotification(UnityEngine.Object model)
		{
			var stageButton = model as StageButtonModel;
			if (stageButton == null)
				return false;

			if (stageButton.Stage == null)
				return false;
				
			// Every status except Locked and Cleared counts, so a stage that is playable but not
			// yet cleared keeps its badge.
			return stageButton.Stage.Status != CampaignProgress.StatusType.Locked && stageButton.Stage.Status != CampaignProgress.StatusType.Cleared;
		}
		
		private bool HasStageButtonUnlockNotification(UnityEngine.Object model)
		{
			var stageButton = model as StageButtonModel;
			if (stageButton == null)
				return false;

			if (stageButton.Stage == null)
				return false;
				
			// Narrower than the clear badge: only the exact Unlocked status counts.
			return stageButton.Stage.Status == CampaignProgress.StatusType.Unlocked;
		}
		
		private bool HasRegionNotification(UnityEngine.Object model, string difficulty)
		{
			var worldModel = model as WorldModel;
			if (worldModel == null)
				return false;

			if (worldModel.World == null)
				return false;
				
			return HasRegionNotification(worldModel.World.World, difficulty);
		}
		
		/// <summary>
		/// Finds the first region in this world whose upper-cased Title equals the difficulty
		/// string, then badges when its calculated status is Unlocked. If no region matches, the
		/// result is false.
		/// </summary>
		private bool HasRegionNotification(World world, string difficulty)
		{
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var region = new List<Region>(masterData.Region.Values).Find(r => r.Title.ToUpper() == difficulty && r.WorldId == world.Id);
			if (region == null)
				return false;
			
			var campaignProgress = SuperNovaModelManager.Instance.Get<CampaignProgress>();
			var status = campaignProgress.CalculateRegionStatus(region.Id);
			return status == CampaignProgress.StatusType.Unlocked;
		}
		
		/// <summary>
		/// Worlds of every realm are sorted by ascending Id and checked in order for unlocked HARD
		/// or HELL regions. The scan stops at the current world. If the current world's id is never
		/// matched, every world gets checked.
		/// </summary>
		private bool HasPreviousWorldNotification(UnityEngine.Object model)
		{
			var worldModel = model as WorldModel;
			if (worldModel == null)
				return false;

			if (worldModel.World == null)
				return false;
				
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var list = new List<World>(masterData.World.Values);
			list.Sort((a, b) => a.Id.CompareTo(b.Id));
			var worldCount = list.Count;
			for (int i = 0; i < worldCount; i++)
			{
				if(list[i].Id == worldModel.World.WorldId)
					break;
				
				if (HasRegionNotification(list[i], "HARD") ||
					HasRegionNotification(list[i], "HELL"))
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Unlike the previous-world check, this one looks only at realm 1. It skips ids up to and
		/// including the current world, and it also counts NORMAL regions.
		/// </summary>
		private bool HasNextWorldNotification(UnityEngine.Object model)
		{
			var worldModel = model as WorldModel;
			if (worldModel == null)
				return false;

			if (worldModel.World == null)
				return false;
				
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var list = new List<World>(masterData.World.Values).FindAll(w => w.Realm == 1);
			list.Sort((a, b) => a.Id.CompareTo(b.Id));
			var worldCount = list.Count;
			for (int i = 0; i < worldCount; i++)
			{
				if(list[i].Id <= worldModel.World.WorldId)
					continue;
				
				if (HasRegionNotification(list[i], "NORMAL") ||
					HasRegionNotification(list[i], "HARD") ||
					HasRegionNotification(list[i], "HELL"))
					return true;
			}
			return false;
		}

		private bool HasGachaReadyNotification(UnityEngine.Object model)
		{
			var serverGacha = model as ServerGachaModel;
			if (serverGacha == null)
				return false;

			if (serverGacha.Gacha == null)
				return false;
			
			return HasGachaReadyNotification(serverGacha.Gacha);
		}

		/// <summary>
		/// Scans the offers and returns true on the first one that can be claimed right now.
		/// </summary>
		private bool HasGachaReadyNotification(ServerGacha gacha)
		{			
			if(gacha.GachaOffers == null)
				return false;
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			for (int i = 0; i < gacha.GachaOffers.Length; i++) 
			{
				ServerGachaOffer offer = gacha.GachaOffers[i];
				// Offers priced at 0 skip every cost check and go straight to the claim-count and
				// cooldown tests.
				if(offer.Price != 0)
				{
					// Because && binds tighter than ||, this reads as cash currency OR (item
					// payment AND balance below price). For example, an item offer priced 100 with
					// a balance of 50 is skipped.
					if (offer.CurrencyId == (int)Const.Store.Cash || 
						offer.PaymentType == ServerGachaOffer_PaymentType.Item && gamer.ItemBalance(offer.CurrencyId) < offer.Price)
						continue;
					if (offer.PaymentType == ServerGachaOffer_PaymentType.Event)
						continue;
				}
				
				// Only an exact count of 0 blocks the offer, so any other value passes.
				if(offer.AvailableClaimCount == 0)
					continue;
				
				if(offer.CooldownETA.TotalSeconds>0)
					continue;
				
				return true;
			}
			return false;
		}

		private bool HasStoreReset(UnityEngine.Object model)
		{
			var storeModel = model as StoreModel;

			if (storeModel == null)
				return false;

			if (storeModel.Store == null)
				return false;

			return HasStoreReset(storeModel.Store);
		}
		
		/// <summary>
		/// Compares the store's last refresh, as whole seconds since ServerTime.Epoc, with the
		/// seconds value stored under a per-store key. If nothing is stored, the badge shows. With
		/// a stored value of 1000 and a refresh at 1200, the result is true. A stored value that is
		/// not a number makes long.Parse throw.
		/// </summary>
		private bool HasStoreReset(Store store)
		{
			DateTime checkTime = store.GetLastRefresh();
			string checkedTime = PlayerPrefs.GetString("pref_storelastchecked-" + store.Id);
			if (string.IsNullOrEmpty(checkedTime))
				return true;
			
			long ct = long.Parse(checkedTime);
			long t = (long)(checkTime - ServerTime.Epoc).TotalSeconds;
			return t > ct;
		}

		private bool HasPilotAnyNotification(UnityEngine.Object model)
		{
			// For pilots, the "any" badge reduces to the upgrade check alone.
			return HasPilotUpgardeNotification(model);
		}

		private bool HasRobotAnyNotification(UnityEngine.Object model)
		{   
			// Core-module readiness is checked before a general upgrade, and the first true result
			// ends the check.
			if(HasRobotCoreModuleNotification(model))
				return true; 
			if(HasRobotUpgardeNotification(model))
				return true;
			return false;
		}
		
		/// <summary>
		/// Pilot-only half of the inventory test. The upgrade check ignores cash, so a pilot can
		/// badge without the money to upgrade.
		/// </summary>
		private bool HasInventoryPilotNotification()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if(gamer.CanUnlockAnyPilot())
				return true;
			if(gamer.CanUpgradeAnyPilotIgnoringCash())
				return true;
			return false;
		}
		
		/// <summary>
		/// Robot-only half of the inventory test. The conditions are the same robot checks
		/// HasInventoryNotification makes first.
		/// </summary>
		private bool HasinventoryRobotNotification()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if(gamer.CanUnlockAnyRobot())
				return true;
			if(gamer.CanUpgradeAnyRobot())
				return true;
			if(gamer.CanUpgradeOSAnyRobot())
				return true;
			if(gamer.CanAssignAnyModule())
				return true;
			if(gamer.CanCraftAnyAssignableModule())
				return true;
			return false;
		}

		private bool HasPilotUpgardeNotification(UnityEngine.Object model)
		{
			var pilotModel = model as GamerPilotModel;
			if (pilotModel == null)
				return false;

			if (pilotModel.GamerPilot == null)
				return false;
				
			return pilotModel.GamerPilot.CanUpgradeIndependentOfCash();
		}

		/// <summary>
		/// Needs positive skill points and a pilot. Then any skill that is upgradable when cash is
		/// ignored turns the badge on.
		/// </summary>
		private bool HasPilotSkillsNotification(UnityEngine.Object model)
		{
			var pilotModel = model as GamerPilotModel;
			if (pilotModel == null)
				return false;
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if (gamer.Stats.CalculatedSkillPoints <= 0)
				return false;
			var pilot = pilotModel.GamerPilot;
			if(pilot == null)
				return false;
			foreach (var skill in pilot.Skills.Values)
			{
				if(gamer.IsPilotSkillUpgradableIgnoreCash(skill))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Shows when the robot can still gain levels and the gamer holds a positive balance of at
		/// least one XP boost item listed in master data.
		/// </summary>
		private bool HasRobotXpNotification(UnityEngine.Object model)
		{
			var robotModel = model as GamerRobotModel;
			if (robotModel == null)
				return false;
			var robot = robotModel.Robot;
			if (robot == null)
				return false;
			if(!robot.CanGainLevel)
				return false;
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var boosts = masterData.XPBoosts;
			for(int i = 0; i < boosts.Count; i++)
			{
				if (gamer.ItemBalance(boosts[i].Id) <= 0)
					continue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Needs positive skill points. A skill then qualifies when it is unlocked at the robot's
		/// OS version and its next level is allowed at the robot's current level. Cost is not
		/// checked here.
		/// </summary>
		private bool HasRobotSkillsNotification(UnityEngine.Object model)
		{
			var robotModel = model as GamerRobotModel;
			if (robotModel == null)
				return false;
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if (gamer.Stats.CalculatedSkillPoints <= 0)
				return false;	
			var robot = robotModel.Robot; 
			if(robot == null)
				return false;
			foreach (var completeSkill in robot.Skills.Values)
			{
				if(!completeSkill.Unlocked(robot.OSVer))
					continue;
				if(!completeSkill.NextLevel.IsAvailableForCharacterLevel(robotModel.RobotStats.Level)) 
					continue;
				return true;
			}
			return false;
		}

		private bool HasRobotUpgardeNotification(UnityEngine.Object model)
		{
			var robotModel = model as GamerRobotModel;
			if (robotModel == null)
				return false;
			var robot = robotModel.Robot;

			if (robot == null)
				return false;
				
			return robot.CanUpgradeRobot;
		}
		
		/// <summary>
		/// Any of the three core-module readiness flags is enough to show the badge.
		/// </summary>
		private bool HasRobotCoreModuleNotification(UnityEngine.Object model)
		{
			var robotModel = model as GamerRobotModel;
			if (robotModel == null)
				return false;

			var robot = robotModel.Robot;
			if (robot == null)
				return false;
			
			if (robot.CoreModuleCraftingReady) 
				return true; 
			if (robot.CoreModuleAsignmentReady) 
				return true;
			if (robot.IsReadyForCoreUpgrade)
				return true;

			return false;
		}
		
		private bool HasAchievementsNotification()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			
			
			// Counts unclaimed missions as reported by the gamer model.
			return gamer.GetUnclaimedMissonCount() > 0;
		}
		
		private bool HasGiftNotification()
		{
			var gifts = SuperNovaModelManager.Instance.Get<GamerGifts>();
			// Any pending gift at all, regardless of kind, turns the badge on.
			return gifts.Gifts.Count > 0;
		}
		
		private bool HasNewsNotification()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			
			return gamer.GetUnreadNewsCount() > 0;
		}
		
		private bool HastSettingsNotification()
		{
            // Shows when the help desk controller reports at least one in-app notification.
            return HelpShiftController.instance.GetInAppNotifications() > 0;
		}

		/// <summary>
		/// The home badge aggregates achievements, gifts, news and settings, checked in that order
		/// and stopping at the first true result.
		/// </summary>
		private bool HasHomeNotification()
		{
			if (HasAchievementsNotification())
				return true;
			if (HasGiftNotification())
				return true;
			if (HasNewsNotification())
				return true;
			if (HastSettingsNotification())
				return true;
			return false;
		}

		/// <summary>
		/// The union of the robot and pilot inventory checks, in the same order, so it is true
		/// whenever either sub-badge would be.
		/// </summary>
		private bool HasInventoryNotification()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			if(gamer.CanUnlockAnyRobot())
				return true;
			if(gamer.CanUpgradeAnyRobot())
				return true;
			if(gamer.CanUpgradeOSAnyRobot())
				return true;
			if(gamer.CanAssignAnyModule())
				return true;
			if(gamer.CanCraftAnyAssignableModule())
				return true;
			if(gamer.CanUnlockAnyPilot())
				return true;
			if(gamer.CanUpgradeAnyPilotIgnoringCash())
				return true;
			return false;
		}
		
		/// <summary>
		/// Looks first for any of the gamer's stores with a pending reset, skipping stores absent
		/// from master data. If none is found, it falls back to whether a free gacha is available.
		/// </summary>
		private bool HasStoreNotification()
		{
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			
			if (gamer.stores == null)
				return false;
			
			foreach (GamerStore store in gamer.stores.Values)
			{
				Store storeData;
				masterData.Store.TryGetValue(store.StoreId, out storeData);

				if (storeData == null)
					continue;
				
				if(HasStoreReset(storeData))
					return true;
			}

			var availableGachas = SuperNovaModelManager.Instance.Get<AvailableGachas>();
			if (availableGachas == null)
				return false;
			return availableGachas.IsFreeGachaAvailable();
		}
		
		private bool HasGuildNotification()
		{
			return false;
		}

		/// <summary>
		/// The play badge aggregates campaign, arena, survival and then every daily mode in master
		/// data, stopping at the first one that badges.
		/// </summary>
		private bool HasPlayNotification()
		{
			if (HasCampaignNotification())
				return true;
			
			if (HasArenaNotification())
				return true;
			
			if (HasSurvivalNotification())
				return true;
			
			
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			foreach(var dm in masterData.DailyMode.Values)
			{
				if (HasDailyModeNotification(dm))
					return true;
			}

			return false;
		}

		private bool HasDailyMissionNotification()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			return gamer.GetUnclaimedDailyMissonCount() > 0;
		}
		
		private bool HasLifetimeMissionNotification()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			return gamer.GetUnclaimedLifetimeMissonCount() > 0;
		}

		/// <summary>
		/// Looks at the current event's battles in which the gamer was not the attacker. It badges
		/// when the newest battle time is later than the timestamp stored under pref_battleHistory,
		/// or when nothing is stored.
		/// </summary>
		private bool HasArenaHistoryNotification()
		{
			var masterData = SuperNovaModelManager.Instance.Get<MasterData>();
			var arena = SuperNovaModelManager.Instance.Get<GamerEventProgress>();
			
			ThriftMasterData.Event currentEvent = masterData.GetCurrentEvent();
			if (currentEvent == null)
				return false;
			
			GamerEventProgressEvent ev;
			// Event progress is keyed by the event id as a string.
			arena.Events.TryGetValue(currentEvent.Id.ToString(), out ev);
			
			if (ev == null)
				return false;
			
			BattleHistory[] battles = Array.FindAll(ev.BattleHistory, bh => !bh.isAttacker);
			if(battles.Length <= 0)
				return false;
			
			// Sorting by BattleTime in descending order puts the newest battle at index 0.
			Array.Sort(battles, (a, b) => b.BattleTime.CompareTo(a.BattleTime));
			var last = battles[0];
			var lastChecked = PlayerPrefs.GetString("pref_battleHistory");
			if (string.IsNullOrEmpty(lastChecked))
				return true;
			
			// Like the store check, a stored value that is not a number makes long.Parse throw.
			long lc = long.Parse(lastChecked);
			return last.BattleTime > lc;
		}
		
	}
}
