/*
 * Turns master-data TutorialCondition records into runtime ICondition objects and evaluates them
 * together. ConditionFactory.Create casts the record's numeric Type to ConditionType and
 * constructs the matching class. For None or an unrecognised value it logs an error and returns
 * null. ConditionGroup builds itself by running Create on each record, silently dropping those
 * nulls, and reports whether every remaining condition passes.
 */
using System;
using System.Collections.Generic;
using ThriftMasterData;

namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
	public class ConditionFactory
	{
		/// <summary>
		/// The model must not be null, since its Type is read before any check. A new ConditionType
		/// needs a case here, or it falls into default and yields null.
		/// </summary>
		public static ICondition Create(TutorialCondition model)
		{
			ICondition condition = null;

			// The cast accepts any int, so values outside the enum reach the default branch rather
			// than throwing.
			var type = (ConditionType) model.Type;
			switch (type)
			{
				case ConditionType.None:
					// None is logged with its own message, separate from unknown values, but both
					// yield null.
					UnityEngine.Debug.LogErrorFormat("Condition Type is not set [{0}]. Returning null", model.Type);
					break;
				case ConditionType.SpecificScene:
					condition = new SpecificCurrentSceneCondition(model);
					break;
				case ConditionType.TutorialStepFinished:
					condition = new TutorialStepFinishedCondition(model);
					break;
				case ConditionType.TutorialStepNotFinished:
					condition = new TutorialStepNotFinishedCondition(model);
					break;
				case ConditionType.EnoughItems:
					condition = new EnoughItemsCondition(model);
					break;
				case ConditionType.EnoughCredits:
					condition = new EnoughCreditsCondition(model);
					break;
				case ConditionType.EnoughCampaignEnergy:
					condition = new EnoughCampaignEnergyCondition(model);
					break;
				case ConditionType.SkillReadyCondition:
					condition = new SkillReadyCondition(model);
					break;
				case ConditionType.SkillActivatedCondition:
					condition = new SkillActivatedCondition(model);
					break;
				case ConditionType.SkillSlotNotAtMaxLevel:
					condition = new SkillSlotNotAtMaxLevelCondition(model);
					break;
				case ConditionType.EnoughSkillPoints:
					condition = new EnoughSkillPointsCondition(model);
					break;
				case ConditionType.EnoughCashForSkillLevelUp:
					condition = new EnoughCashForSkillLevelUpCondition(model);
					break;
				case ConditionType.RobotLevelNotAtMax:
					condition = new RobotLevelNotAtMaxCondition(model);
					break;
				case ConditionType.CoreModuleUpgradeReady:
					condition = new CoreModuleUpdateReadyCondition(model);
					break;
				case ConditionType.EnoughCashForCoreModuleUpgrade:
					condition = new EnoughCashForCoreModuleUpgradeCondition(model);
					break;
				case ConditionType.SweepReady:
					condition = new SweepReadyCondition(model);
					break;
				case ConditionType.EnoughCurrentRobotModules:
					condition = new EnoughCurrentRobotModulesCondition(model);
					break;
				case ConditionType.EnoughCashForRobotUpgrade:
					condition = new EnoughCashForRobotUpgradeCondition(model);
					break;
				case ConditionType.RegionUnlocked:
					condition = new RegionUnlockedCondition(model);
					break;
				case ConditionType.BattleFinished:
					condition = new BattleFinishedCondition(model);
					break;
				case ConditionType.SpecificPopup:
					condition = new SpecificPopupCondition(model);
					break;
				case ConditionType.NoPopupOnScreen:
					condition = new NoPopupOnScreenCondition(model);
					break;
				case ConditionType.WaveStarted:
					condition = new WaveStartedCondition(model);
					break;
				case ConditionType.AnyItem:
					condition = new AnyItemCondition(model);
					break;
				case ConditionType.SkillSlotReadyToLevelUp:
					condition = new SkillSlotReadyToLevelUpCondition(model);
					break;
				case ConditionType.StageStatus:
					condition = new CurrentDisplayedStageStatusCondition(model);
					break;
				case ConditionType.PlayerLevelRange:
					condition = new PlayerLevelRangeCondition(model);
					break;
				case ConditionType.CurrentRobotDisplayed:
					condition = new CurrentRobotDisplayedCondition(model);
					break;
				case ConditionType.CurrentPilotDisplayed:
					condition = new CurrentPilotDisplayedCondition(model);
					break;
				case ConditionType.PilotSkillSlotNotAtMaxLevel:
					condition = new PilotSkillSlotNotAtMaxLevelCondition(model);
					break;
				case ConditionType.EnoughCashForPilotSkillLevelUp:
					condition = new EnoughCashForPilotSkillLevelUpCondition(model);
					break;
				case ConditionType.PilotSkillSlotReadyToLevelUp:
					condition = new PilotSkillSlotReadyToLevelUpCondition(model);
					break;
				default:
					UnityEngine.Debug.LogErrorFormat("Condition Type is not supported [{0}]", model.Type);
					break;
			}

			return condition;
		}
	}

	public class ConditionGroup : IConditionGroup
	{
		/// <summary>
		/// Holds only non-null conditions, in insertion order, which is also the evaluation order.
		/// </summary>
		List<ICondition> _conditions;

		public ConditionGroup()
		{
			_conditions = new List<ICondition>();
		}

		/// <summary>
		/// A null list gives an empty group, which reports its conditions as met.
		/// </summary>
		public ConditionGroup(IList<TutorialCondition> conditions) : this()
		{
			if (conditions == null)
				return;

			foreach (var condition in conditions)
			{
				this.AddCondition(ConditionFactory.Create(condition));
			}
		}

		/// <summary>
		/// Null conditions are ignored, so a record that Create could not map simply vanishes from
		/// the group instead of failing it.
		/// </summary>
		public void AddCondition(ICondition condition)
		{
			if (condition == null)
				return;

			_conditions.Add(condition);
		}

		/// <summary>
		/// Exposes the live list, not a copy.
		/// </summary>
		public IEnumerable<ICondition> Conditions
		{
			get { return _conditions; }
		}

		/// <summary>
		/// Evaluates in list order and stops at the first condition that fails. An exception thrown
		/// by a condition is caught and counts as not met, so later conditions are not evaluated.
		/// An empty group returns true, e.g. a group built from an empty or null list always
		/// passes.
		/// </summary>
		public bool areConditionsMet
		{
			get
			{
				try
				{
					for (int i = 0; i < _conditions.Count; i++)
					{
						var cond = _conditions[i];

						try
						{
							if (!cond.IsConditionMet())
							{
								return false;
							}
						}
						catch (Exception)
						{
							return false;
						}
					}

					return true;
				}
				finally
				{
				}
			}
		}
	}
}
