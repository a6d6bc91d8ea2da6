namespace BridaFen.Robocon.Presentation.Common
{

    /// \~english @brief Enumerator used to sort robots
    /// \~japanese @brief ロボットのソートに使われる列挙子
    public enum GamerRobotSortType
    {

        /// \~english @brief Robot name
        /// \~japanese @brief ロボットの名前
        NAME,

        /// \~english @brief Robot grade (rarity)
        /// \~japanese @brief ロボットのグレード (レア度)
        GRADE,

        /// \~english @brief Robot level
        /// \~japanese @brief ロボットのレベル
        LEVEL,

        /// \~english @brief Robot hp
        /// \~japanese @brief ロボットのhp
        HP,

        /// \~english @brief Robot attack
        /// \~japanese @brief ロボットのアタック
        ATTACK,

        /// \~english @brief Robot defense
        /// \~japanese @brief ロボットのディフェンス
        DEFENSE,

        /// \~english @brief Robot agility
        /// \~japanese @brief ロボットのアジリティ
        AGILITY,

        /// \~english @brief Robot mobility
        /// \~japanese @brief ロボットのモビリティ
        MOBILITY,

        /// \~english @brief Robot range
        /// \~japanese @brief ロボットのレンジ
        RANGE,

        /// \~english @brief Robot obtention order
        /// \~japanese @brief ロボットの獲得順
        NEWEST = 10,

        /// \~english @brief Robot unlocking probability
        /// \~japanese @brief ロボットの解除確率
        PERCENT_UNLOCKABLE
    }
}
