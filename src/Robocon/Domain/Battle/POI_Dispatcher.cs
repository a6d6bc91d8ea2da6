using ThriftMasterData;
using UnityEngine;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle
{
//properties to dispatch the POI task. checks when robot is in the trigger, and if it has matching AI chip.
    public class POI_Dispatcher : MonoBehaviour
    {
        /// <summary>
        /// Robots inside this range are drawn toward the centre only when one of their AI chips is
        /// listed in AI_Chip_Affinity.
        /// </summary>
        [Tooltip("The Outter trigger is the range. Attach a Collider with [x]Trigger checked. Robots within range will try to move to the center if they have the right AI.")]
        public Collider OuterTrigger;
        [Tooltip("The Inner trigger for checking if robot arrived in the correct zone. Attach a Collider with [x]Trigger checked. ")]
        public Collider InnerTrigger;
        [Tooltip("Add what AI chip types this POI is useful to.")]
        public List<GameObject> AI_Chip_Affinity;


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

//checks if given AI chip and relative AI chip are suited for the functionality of the POI:
        public bool IsAffinityAI(AIChip robotAI)
        {
            //what are we checking?"
            var AI_chip_test = robotAI.Prefab;
            //is the prefab assigned to the AI chip affinity?
            for (int i = 0; i < AI_Chip_Affinity.Count; i++)
            {
                // Matches by name: the chip's Prefab string must equal the listed GameObject's
                // name exactly, with case counting.
                if (AI_chip_test == AI_Chip_Affinity[i].name)
                {
                    Debug.Log(" Found " + AI_chip_test + " AI Chip equipped Robot!");
                    return true;
                }
            }
            // An empty affinity list never matches, so no robot is drawn to it.
            return false;
        }

    }
}
