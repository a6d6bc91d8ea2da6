namespace BridaFen.Robocon.Presentation.Common
{

    /// \~english @brief Enumerator used to sort pilots
    /// \~japanese @brief パイロットのソートに使われる列挙子
    public enum GamerPilotSortType
    {

        /// \~english @brief Pilot name
        /// \~japanese @brief パイロットの名前
        NAME,

        /// \~english @brief Pilot grade (rarity)
        /// \~japanese @brief パイロットのグレード (レア度)
        GRADE,

        /// \~english @brief Pilot hp
        /// \~japanese @brief パイロットのhp
        HP,

        /// \~english @brief Pilot attack
        /// \~japanese @brief パイロットのアタック
        ATTACK,

        /// \~english @brief Pilot defense
        /// \~japanese @brief パイロットのディフェンス
        DEFENSE,

        /// \~english @brief Pilot agility
        /// \~japanese @brief パイロットのアジリティ
        AGILITY,

        /// \~english @brief Pilot obtention order
        /// \~japanese @brief パイロットの獲得順
        NEWEST,

        /// \~english @brief Pilot unlocking probability
        /// \~japanese @brief パイロットの解除確率
        PERCENT_UNLOCKABLE
    }
}
