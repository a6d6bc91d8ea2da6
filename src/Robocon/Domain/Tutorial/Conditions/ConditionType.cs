/*
 * Tutorial condition kinds, each with an explicit number, so reordering or inserting members
 * leaves existing values unchanged. Numbers 18, 21, 22, 23 and 30 have no member. None is 0, the
 * default.
 */
namespace BridaFen.Robocon.Domain.Tutorial.Conditions
{
    public enum ConditionType
    {
        None = 0,
        SpecificScene = 1,
        TutorialStepFinished = 2,
        TutorialStepNotFinished = 3,
        EnoughItems = 4,
        EnoughCredits = 5,
        EnoughCampaignEnergy = 6,
        SkillReadyCondition = 7,
        SkillActivatedCondition = 8,
        SkillSlotNotAtMaxLevel = 9,
        EnoughSkillPoints = 10,
        EnoughCashForSkillLevelUp = 11,
        RobotLevelNotAtMax = 12,
        CoreModuleUpgradeReady = 13,
        EnoughCashForCoreModuleUpgrade = 14,
        SweepReady = 15,
        EnoughCurrentRobotModules = 16,
        EnoughCashForRobotUpgrade = 17,
        RegionUnlocked = 19,
        BattleFinished = 20,
        SpecificPopup = 24,
        NoPopupOnScreen = 25,
        WaveStarted = 26,
        AnyItem = 27,
        SkillSlotReadyToLevelUp = 28,
        /// <summary>
        /// StageStatus here is a member name; the StageStatus enum is in
        /// BridaFen.Robocon.Domain.Model.
        /// </summary>
        StageStatus = 29,
        StageFailedNTimes = 31,
        PlayerLevelRange = 32,
        EnoughCurrentPilotModules = 33,
        EnoughCashForPilotUpgrade = 34,
        CurrentRobotDisplayed = 35,
        CurrentPilotDisplayed = 36,
        PilotSkillSlotNotAtMaxLevel = 37,
        EnoughCashForPilotSkillLevelUp = 38,
        PilotSkillSlotReadyToLevelUp = 39
    }
}
