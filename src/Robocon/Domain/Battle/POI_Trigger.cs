using BridaFen.Robocon.Domain;
using BridaFen.Robocon.Domain.Battle;
using BehaviorDesigner.Runtime;
using BridaFen.Robocon.Domain.Battle.AI;
using ThriftMasterData;
using UnityEngine;
using System.Collections.Generic;

namespace BridaFen.Robocon.Domain.Battle
{
    //Interactivity for the POI, depends on the Trigger Type tag:
    public enum POITriggerType { OuterTrigger, InnerTrigger };

    /// <summary>
    /// One of these sits on each trigger collider; TriggerType picks whether entering starts the
    /// approach or ends it.
    /// </summary>
    public class POI_Trigger : MonoBehaviour
    {
        [Tooltip("Is this an Outter trigger(area range), or an Inner trigger(arrival).")]
        public POITriggerType TriggerType;
        //store a reference for the Behavior Tree of the robot that we are attracting
        private BehaviorTree attractingRobotBehaviorTree;

        [Tooltip("Add what AI chip types this POI is useful to.")]
        public List<GameObject> AI_Chip_Sensitivity;
        private GameObject attractedRobot;
        

        //Activate or deactivate these depending on conditions:

        [Tooltip("VFX to turn ON when Entering the Trigger.")]
        public List<GameObject> VFX_Enter_ON;
        [Tooltip("VFX to turn OFF when Entering the Trigger.")]
        public List<GameObject> VFX_Enter_OFF;
        [Tooltip("VFX to turn ON when Exiting the Trigger.")]
        public List<GameObject> VFX_Exit_ON;
        [Tooltip("VFX to turn OFF when Entering the Trigger.")]
        public List<GameObject> VFX_Exit_OFF;


        // Use this for initialization
        void Start()
        {

        }
        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Holds the chip of the last matching body that entered; a later matching entry
        /// overwrites it, so exit acts on the last matching robot seen.
        /// </summary>
        private ThriftMasterData.AIChip InsideRobotAIchip;
        //listening for any collider ending
        void OnTriggerEnter(Collider other)
        {
            // The body may sit on the collider's own object or on a child, so both are searched.
            IBodyComponent bodyComponent = (IBodyComponent)other.gameObject.GetComponent(typeof(IBodyComponent)) ?? (IBodyComponent)other.gameObject.GetComponentInChildren(typeof(IBodyComponent));
            if (bodyComponent == null)
            {
                // Colliders without a body component, such as scenery or projectiles, are ignored.
                return;
            }
            var enteringAIchip = bodyComponent.Participant.aiChip;
            if (IsAffinityAI(enteringAIchip))
            {
                InsideRobotAIchip = enteringAIchip;
                // the event will get the object map component.
                attractedRobot = other.gameObject;
                //get the OBJECT MAP BEHAVIOR TREE component of the GAMEOBJECT that is inside our gamebox
                attractingRobotBehaviorTree = (BehaviorTree)other.gameObject.GetComponent(typeof(BehaviorTree)) ?? (BehaviorTree)other.gameObject.GetComponentInChildren(typeof(BehaviorTree));

                // The robot's tree must define ShouldMoveToPOI and locationPOI; the cast and the
                // Value writes assume both exist.
                SharedBool ShouldMoveToPOI = (SharedBool)attractingRobotBehaviorTree.GetVariable("ShouldMoveToPOI");
                if (TriggerType == POITriggerType.OuterTrigger)
                {
                    // The outer zone starts the approach and stores this trigger's position as the
                    // destination.
                    ShouldMoveToPOI.Value = true; //move
                     
                    //Set location. We can use it from ChooseLocationOfPOITask to go to POI:
                    SharedVector3 locationPOI = (SharedVector3)attractingRobotBehaviorTree.GetVariable("locationPOI");
                    locationPOI.Value = gameObject.transform.position;

                }
                else if (TriggerType == POITriggerType.InnerTrigger)
                {
                    // The inner zone means the robot has arrived, so movement toward the point
                    // stops but the stored location is kept.
                    ShouldMoveToPOI.Value = false; //stop moving outside

                }

                // Effects only change for robots whose chip matches; other bodies entering leave
                // the effects as they were.
                foreach (var VFX in VFX_Enter_ON)
                {
                    foreach (var particle in VFX.GetComponentsInChildren<ParticleSystem>())
                    {
                        particle.Play();
                    }
                }
                foreach (var VFX in VFX_Enter_OFF)
                {
                    foreach (var particle in VFX.GetComponentsInChildren<ParticleSystem>())
                    {
                        particle.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Any collider leaving triggers this, but only the robot recorded on entry acts; it uses the
        /// chip and tree saved last.
        /// </summary>
        void OnTriggerExit(Collider other)
        {
            // Nothing happens before the first body has entered.
            if (InsideRobotAIchip != null && other.gameObject == attractedRobot)
            {
                if (IsAffinityAI(InsideRobotAIchip))
                {
                    SharedBool ShouldMoveToPOI = (SharedBool)attractingRobotBehaviorTree.GetVariable("ShouldMoveToPOI");
                    ShouldMoveToPOI.Value = false; //stop moving outside
                                                   //...and clear poi destination:
                    SharedVector3 locationPOI = (SharedVector3)attractingRobotBehaviorTree.GetVariable("locationPOI");
                    // The zero vector marks that there is no point of interest to move to.
                    locationPOI.Value = new Vector3(0, 0, 0);

                    foreach (var VFX in VFX_Exit_ON)
                    {
                        foreach (var particle in VFX.GetComponentsInChildren<ParticleSystem>())
                        {
                            particle.Play();
                        }
                    }
                    foreach (var VFX in VFX_Exit_OFF)
                    {
                        foreach (var particle in VFX.GetComponentsInChildren<ParticleSystem>())
                        {
                            particle.Stop();
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Same name match as the dispatcher, but checked against AI_Chip_Sensitivity.
        /// </summary>
        public bool IsAffinityAI(ThriftMasterData.AIChip robotAI)
        {
            //what are we checking?"
            var AI_chip_test = robotAI.Prefab;
            //is the prefab assigned to the AI chip sensitivity?
            for (int i = 0; i < AI_Chip_Sensitivity.Count; i++)
            {
                if (AI_chip_test == AI_Chip_Sensitivity[i].name)
                {
                    Debug.Log(" Found " + AI_chip_test + " AI Chip equipped Robot!");
                    return true;
                }
            }
            return false;
        }
    }
}
