using System;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// Game-wide constants and the enums that the server and master data send as plain ints.
    /// Callers that want the nested enums unqualified import it with "using static".
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// Kind of product a reward, gift, store item or gacha result names; the int value is the
        /// productType the server and master data use.
        /// </summary>
        public enum ProductType
        {
            Robot = 1,
            Pilot = 2,
            PilotModule = 3,
            CoreModule = 4,
            CoreSubmodule = 5,
            RobotModule = 6,
            Item = 7,
            ASC = 8,
            AI = 9,
            AIChipModule = 10
        }

        /// <summary>
        /// Flags that Gamer.AddFilter and RemoveFilter combine.
        /// </summary>
        [Flags]
        public enum GenericType
        {
            None = 0
        }

        /// <summary>
        /// The decks a gamer keeps; DeckTypeID gives the key each one is stored under.
        /// </summary>
        public enum DeckType
        {
            DEFAULT,
            CAMPAIGN,
            SURVIVAL,
            ARENA_OFFENSE,
            ARENA_DEFENSE
        }

        /// <summary>
        /// Phase of an arena event by server time: before its start, running, or past its end.
        /// </summary>
        public enum EventState
        {
            PRE_START,
            IN_PROGRESS,
            CLOSING
        }

        /// <summary>
        /// How a price is paid: 1 in hard currency (the wallet), 2 in an item balance.
        /// </summary>
        public enum PaymentType
        {
            HardCurrency = 1,
            SoftCurrency = 2
        }

        /// <summary>
        /// The server's offer type of a gacha offer.
        /// </summary>
        public enum GachaOfferType
        {
        }

        /// <summary>
        /// Where a product's "go to" link leads; master data's ProductGoTo.DestType holds the int.
        /// </summary>
        public enum ProductGoToDestType
        {
            Stage = 1,
            ArenaStage = 2,
            Arena = 3,
            Gacha = 4,
            Store = 5
        }

        /// <summary>
        /// Pilot races; the int value is the key of master data's Race table.
        /// </summary>
        public enum Race
        {
            HUMAN = 1,
            CYBORG = 2,
            PSYCHIC = 3
        }

        /// <summary>
        /// Run counts offered by the raid buttons; 9999 stands for as many as possible.
        /// </summary>
        public enum Sweep
        {
            Sweep1 = 1,
            Sweep2 = 10,
            Sweep3 = 9999
        }

        /// <summary>
        /// Items that have a bank to buy them in, by item id.
        /// </summary>
        public enum Store
        {
            Cash = 71201
        }

        /// <summary>
        /// Slots in a deck.
        /// </summary>
        public const int DECK_SIZE = 5;

        public const int MIN_STAR_FOR_RAID = 3;

        public const int MIN_STAR_FOR_AUTO_PLAY = 1;

        /// <summary>
        /// Player level that opens the arena when master data has no "arena_unlock_lvl" key.
        /// </summary>
        public const int DEFAULTARENAUNLOCKLEVEL = 10;

        public const int SKILL_GAUGE_MAX = 100;

        /// <summary>
        /// Key of each deck type in Gamer.Decks.
        /// </summary>
        public static readonly Dictionary<DeckType, string> DeckTypeID = new Dictionary<DeckType, string>
        {
            { DeckType.DEFAULT, "default" },
            { DeckType.CAMPAIGN, "campaign" },
            { DeckType.SURVIVAL, "survival" },
            { DeckType.ARENA_OFFENSE, "arena_offense" },
            { DeckType.ARENA_DEFENSE, "arena_defense" }
        };

        /// <summary>
        /// Section of the story map that shows a region: 0 normal, 1 hard, 2 hell, by the region's
        /// title.
        /// </summary>
        public static int RegionToIndex(ThriftMasterData.Region region)
        {
            switch (region.Title.ToUpper())
            {
                case "HARD":
                    return 1;
                case "HELL":
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Background colour of a grade, from grey at grade 1 up to red at grade 6; other grades
        /// are white.
        /// </summary>
        public static Color GetGradeColor(int grade)
        {
            switch (grade)
            {
                case 1:
                    return new Color(0.62f, 0.62f, 0.62f);
                case 2:
                    return new Color(0.31f, 0.69f, 0.31f);
                case 3:
                    return new Color(0.25f, 0.52f, 0.85f);
                case 4:
                    return new Color(0.61f, 0.35f, 0.82f);
                case 5:
                    return new Color(0.95f, 0.65f, 0.15f);
                case 6:
                    return new Color(0.86f, 0.24f, 0.22f);
                default:
                    return Color.white;
            }
        }
    }
}
