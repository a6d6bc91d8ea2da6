/*
 * Holds one GamerRobot and stats derived from it, and hands parts of both to optional child
 * models: master data to the body model, current and next core version to the version model,
 * module assignments and skills to per-slot lists, and stats to the stats model. After each update
 * it raises its own event. A null robot clears the child models and still raises it, so listeners
 * can show an empty state.
 */
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotModel : MonoEventModel<GamerRobotModel>
    {
        [SerializeField]
        private RobotBodyModel _bodyModel;
        [SerializeField]
        private CoreVersionModel _versionModel;
        /// <summary>
        /// Slot models filled by position: slot i receives assignment i.
        /// </summary>
        [SerializeField]
        private List<CoreModuleAssignmentModel> _coreAssignments;
        /// <summary>
        /// Slot models filled by position: slot i receives skill i.
        /// </summary>
        [SerializeField]
        private List<GamerRobotSkillModel> _skills;
        [SerializeField]
        private RobotStatsModel _stats;
        
        public GamerRobot Robot { get { return _gamerRobot; } }
        public GamerRobotStats RobotStats { get { return _gamerStats; } }
        public int LastAiId { get; set;}
        /// <summary>
        /// Makes sure both slot lists exist even when nothing was assigned in the inspector.
        /// </summary>
        private void Awake() {
            if (_coreAssignments == null)
            {
                _coreAssignments = new List<CoreModuleAssignmentModel>();
            }
            if (_skills == null)
            {
                _skills = new List<GamerRobotSkillModel>();
            }
        }

        /// <summary>
        /// SetModel always sets or clears robot and stats together, so in practice the two agree.
        /// </summary>
        public override bool IsEmpty { get { return _gamerRobot == null && _gamerStats == null; } }
        #region Private Fields

        private GamerRobot _gamerRobot;
        private GamerRobotStats _gamerStats;

        #endregion

        public void SetModel(GamerRobot robot) {
            // Clears every child and still raises the event, so listeners see the cleared state.
            if (robot == null) {
                _gamerRobot = null;
                _gamerStats = null;
                UpdateRobotModel(null);
                UpdateCoreAssignment(null);
                UpdateCoreVersion(null, null);
                UpdateSkills(null);
                UpdateRobotStatsModel(null);
                RaiseEvent(this);
                return;
            }

            _gamerRobot = robot;
            // A new stats object is built from the robot on each call and kept for RobotStats.
            _gamerStats = new GamerRobotStats(_gamerRobot);
            UpdateRobotModel(robot.Master);
            UpdateCoreVersion(robot.CurrentVersion, robot.NextVersion);
            UpdateCoreAssignment(robot.CurrentCoreModuleAssignments);
            UpdateSkills(robot.GetUpdatedSkills);
            UpdateRobotStatsModel(_gamerStats);
            RaiseEvent(this);
        }

        private void UpdateRobotModel(Robot robot) {
            if (_bodyModel == null) {
                return;
            }
            _bodyModel.SetModel(robot);
        }

        private void UpdateCoreVersion(CoreVersion version, CoreVersion nextVersion) {
            if (_versionModel == null) {
                return;
            }

            _versionModel.SetModel(version, nextVersion);
        }

        /// <summary>
        /// A null or empty list clears every slot. Otherwise only the first min(slots, assignments)
        /// slots are set, and missing slot entries are skipped. For example, with 4 slots and 3
        /// assignments, slots 0–2 are set and slot 3 keeps its previous value.
        /// </summary>
        private void UpdateCoreAssignment(List<CoreModuleAssignment> list) {
            if (_coreAssignments == null) {
                return;
            }

            if (list == null || list.Count <= 0) {
                for (int i = 0; i < _coreAssignments.Count; i++) {
                    _coreAssignments[i].SetModel(null);
                }

                return;
            }

            int assignmentCount = Mathf.Min(_coreAssignments.Count, list.Count);
            for (int i = 0; i < assignmentCount; i++)
            {
                var coreModel = _coreAssignments[i];
                if (coreModel == null)
                {
                    continue;
                }
                coreModel.SetModel(list[i]);
            }
        }

        private IEnumerator UpdateCoreAssignmentCoroutine(List<CoreModuleAssignment> list) {
            if (_coreAssignments == null) {
                yield break;
            }

            if (list == null || list.Count <= 0) {
                for (int i = 0; i < _coreAssignments.Count; i++) {
                    _coreAssignments[i].SetModel(null);
                    yield return null;
                }
                yield break;
            }

            int total = Mathf.Min(_coreAssignments.Count, list.Count);
            for (int i = 0; i < total; i++) {
                CoreModuleAssignmentModel viewModel = _coreAssignments[i];
                if (viewModel == null) {
                    continue;
                }

                viewModel.SetModel(list[i]);
                yield return null;
            }                        
        }

        /// <summary>
        /// Unlike the core assignments, every skill slot is visited. Slots past the end of the list
        /// get null, so with 3 slots and 2 skills, slot 2 is cleared.
        /// </summary>
        private void UpdateSkills(List<GamerRobotSkill> list) {
            if (_skills == null) {
                return;
            }

            if (list == null || list.Count <= 0) {
                for (int i = 0; i < _skills.Count; i++) {
                    _skills[i].SetModel(null);
                }
                return;
            }

            for (int i = 0; i < _skills.Count; i++) {
                GamerRobotSkillModel viewModel = _skills[i];
                GamerRobotSkill model = null;
                if (i < list.Count) {
                    model = list[i];
                } else {
                    viewModel.SetModel(null);
                }
                viewModel.SetModel(model);
            }
        }

        private void UpdateRobotStatsModel(RobotStats stats) {
            if (_stats == null) {
                return;
            }

            _stats.SetModel(stats);
        }
    }
}
