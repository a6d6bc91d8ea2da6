/*
 * Maps short JSON keys onto the stat interfaces through one inheritance chain: first the damage
 * types, then rate of attack, then range.
 */
using System;
using BridaFen.Robocon.Domain.Stats;
using Newtonsoft.Json;

namespace BridaFen.Robocon.Domain.Model
{
    public class AttackRangedJson: AttackMeleeJson, IRangedAttack
    {
        [JsonProperty("rng")]
        public int Range { get; set; }

        /// <summary>
        /// Not read from JSON; it always reports 0.
        /// </summary>
        public float BulletSpeed
        {
            get { return 0f; }
        }
    }

    public class AttackMeleeJson : DefenseJson, IAttackStats
    {
        [JsonProperty("rof")]
        public float RateOfAttack { get; set; }
    }

    public class DefenseJson: IBaseStats
    {   
        [JsonProperty("phy")]
        public float Physical { get; set; }

        [JsonProperty("thm")]
        public float Thermal { get; set; }

        [JsonProperty("elc")]
        public float Electrical { get; set; }
    }
}
