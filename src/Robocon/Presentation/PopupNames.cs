/*
 * Central table of popup paths, all under the "Popups/" prefix, kept as compile-time constants so
 * callers can pass them to popup requests instead of repeating literals. Ordinary popups come
 * first and cut-in popups follow the blank line. PilotShowDescriptionPopupController and
 * PilotUnlockController pass literal strings equal to PILOT_DESCRIPTION and UNLOCK_PILOT_CUTIN, so
 * renaming either asset means changing the literal as well as the constant.
 */
namespace BridaFen.Robocon.Presentation {
    /// <summary>
    /// Holds only constants; because they are const, referencing assemblies copy the values in at
    /// compile time, so changing one requires recompiling its users.
    /// </summary>
    public sealed class PopupNames
    {
        public const string BATTLE_PAUSE = "Popups/PausePopup";
        public const string GRADE_PARTS = "Popups/GradePartsPopup";
        public const string BUILD_PARTS = "Popups/BuildPartsPopup";
        public const string MESSAGE = "Popups/MessagePopup";
        public const string ROBOT_SKILL_DETAIL = "Popups/RobotSkillDetailPopup";
        public const string ENEMY_DETAILS = "Popups/EnemyDetailPopup";
        public const string DAMAGE_DEALT = "Popups/DamageDealtPopup";
        public const string ITEM_DETAIL = "Popups/ItemDetailPopup";
        public const string STAGE_RESULT_VICTORY = "Popups/StageResultVictoryPopup";
        public const string STAGE_RESULT_FAILURE = "Popups/StageResultFailurePopup";
        /// <summary>
        /// The name says region while the path says World; the path is what the popup request
        /// carries.
        /// </summary>
        public const string STAGE_RESULT_REGION_CLEAR_VICTORY = "Popups/StageResultWorldClearVictoryPopup";
        public const string RAID_RESULT = "Popups/RaidResultPopup";
        public const string REFILL_SKILL_POINTS = "Popups/RefillSkillPointsPopup";
        public const string ASC_BANK = "Popups/ASCBankPopup";
        public const string CASH_BANK = "Popups/CashBankPopup";
        public const string NO_CURRENCY = "Popups/InsufficientCurrencyPopup";
        public const string COREMODULE_DETAIL = "Popups/CoreModuleDetailPopup";
        public const string ITEM_COLLECT = "Popups/ItemCollectPopup";
        public const string PLAYER_INFO = "Popups/PlayerInfoPopup";
        public const string BONUS_CARD = "Popups/BonusCardPopup";
		public const string STORE_ITEM_CONFIRMATION = "Popups/StoreItemConfirmationPopup";
        public const string STORE_REFRESH_CONFIRMATION = "Popups/StoreRefreshPurchaseConfirmationPopup";
        /// <summary>
        /// Name and path differ: the path names a no-chances-left popup.
        /// </summary>
        public const string CLEAR_CHANCES = "Popups/NoChancesLeftPopup";
        public const string INSUFFICIENT_CAMPAIGN_ENERGY = "Popups/InsufficientEnergyPopup";
        /// <summary>
        /// Unlike the campaign entry above, this path does not contain the word Insufficient.
        /// </summary>
        public const string INSUFFICIENT_ARENA_ENERGY = "Popups/ArenaEnergyPopup";
		public const string LOADING_POPUP = "Popups/LoadingPopup";
		public const string BATTLE_LOADING_POPUP = "Popups/BattleLoadingPopup";
        public const string MAINTENANCE_POPUP = "Popups/MaintenancePopup";
        public const string FORCE_UPDATE_POPUP = "Popups/ForceUpdatePopup";
        public const string UPDATE_DATABASE_POPUP = "Popups/UpdateDatabasePopup";
        public const string NEWS_ARTICLE_POPUP = "Popups/NewsArticlePopup";
        public const string RATING_PROMPT_POPUP = "Popups/RatingPromptPopup";
        /// <summary>
        /// The path spells LeaderBoard with a capital B, unlike the weekly leaderboard cut-in
        /// below.
        /// </summary>
        public const string LEADERBOARD_REWARDS = "Popups/LeaderBoardRewardPopup";
        public const string DAILY_EP_REWARD = "Popups/DailyEPRewardPopup";
        /// <summary>
        /// Differs from DAILY_EP_REWARD only by the Daily prefix; the two paths name separate
        /// popups.
        /// </summary>
        public const string EP_REWARD = "Popups/EPRewardPopup";
        public const string ARROW_POINTER_POPUP = "Popups/ArrowPointerPopup";
        public const string ROBOT_DESCRIPTION = "Popups/RobotDescriptionPopup";
        /// <summary>
        /// The path uses the plural Details, as PILOT_DETAILS does.
        /// </summary>
        public const string ROBOT_DETAIL = "Popups/RobotDetailsPopup";
        public const string ENERGY_PURCHASE_CONFIRMATION = "Popups/EnergyPurchaseConfirmationPopup";
        public const string ARENA_ENERGY_PURCHASE_CONFIRMATION = "Popups/ArenaEnergyPurchaseConfirmationPopup";
        public const string URL_POPUP = "Popups/UrlPopup";
        public const string PVP_RESULT_VICTORY = "Popups/PVPResultVictoryPopup";
        public const string NETWORK_SPINNER = "Popups/NetworkSpinnerPopup";
        public const string COUNTDOWN = "Popups/CountdownPopup";
        /// <summary>
        /// The path uses the RepParts name rather than PilotParts.
        /// </summary>
        public const string PILOT_PARTS = "Popups/RepPartsPopup";
        /// <summary>
        /// Same string as the literal passed by PilotShowDescriptionPopupController.
        /// </summary>
        public const string PILOT_DESCRIPTION = "Popups/PilotDescriptionPopup";
        public const string PILOT_DETAILS = "Popups/PilotDetailsPopup";
        public const string SELECT_SURVIVAL = "Popups/SelectSurvivalPopup";
        public const string PILOT_SKILL_DETAIL = "Popups/PilotSkillDetailPopup";
        public const string SETTING_POPUP = "Popups/SettingsPopup";
        public const string NOTIFICATION_SETTING_POPUP = "Popups/NotificationsPopup";
        public const string GIFTS_POPUP = "Popups/GiftsPopup";
        public const string NEWS_POPUP = "Popups/NewsPopup";
        public const string MISSIONS_POPUP = "Popups/MissionsPopup";
        public const string NICKNAME_POPUP = "Popups/NicknamePopup";

        /// <summary>
        /// Entries from here on are cut-in popups, each path ending in CutIn.
        /// </summary>
        public const string DIALOGUE_CUTIN = "Popups/DialogueCutIn";
        public const string LEVELUP_CUTIN = "Popups/PlayerLevelUpCutIn";
        public const string GACHA_REVEAL_CUTIN = "Popups/GachaRevealCutIn";
        public const string GIFT_REVEAL_CUTIN = "Popups/GiftRevealCutIn";
        public const string SKILL_UNLOCKED_CUTIN = "Popups/SkillUnlockedCutIn";
        public const string OS_VERSION_UP_CUTIN = "Popups/OsVersionUpCutIn";
        public const string UPGRADE_ROBOT_CUTIN = "Popups/UpgradeRobotCutIn";
        public const string UNLOCK_ROBOT_CUTIN = "Popups/UnlockRobotCutIn";
        /// <summary>
        /// The path adds Reveal, which the constant name leaves out.
        /// </summary>
        public const string DAILY_BONUS_CUTIN = "Popups/DailyBonusRevealCutIn";
        public const string ARENA_RESULT_CUTIN = "Popups/ArenaResultCutIn";
        public const string EP_REWARD_CUTIN = "Popups/EpRewardCutIn";
        public const string WEEKLY_LEADERBOARD_REWARD_CUTIN = "Popups/WeeklyLeaderboardRewardCutIn";
        /// <summary>
        /// EP in the name appears spelled out as EventPoint in the path.
        /// </summary>
        public const string EP_GET_CUTIN = "Popups/EventPointGetCutIn";
        public const string CASH_PURCHASE_CUTIN = "Popups/CashPurchaseCutIn";
        public const string CREDIT_PURCHASE_CUTIN = "Popups/CreditPurchaseCutIn";
        public const string MISSION_REWARD_CUTIN = "Popups/MissionRewardCutIn";
        public const string UNLOCK_MARKET_CUTIN = "Popups/UnlockMarketCutIn";
        public const string UPGRADE_PILOT_CUTIN = "Popups/UpgradePilotCutIn";
        /// <summary>
        /// Same string as the literal PilotUnlockController pushes after a successful unlock.
        /// </summary>
        public const string UNLOCK_PILOT_CUTIN = "Popups/UnlockPilotCutIn";
    }
}
