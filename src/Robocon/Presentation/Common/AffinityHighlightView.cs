/*
 * Shows or hides one affinity icon depending on whether the robot's affinity matches the affinity
 * of the current story mode. The serialized list is turned into a lookup by name on first use, and
 * each time the robot view runs OnAllChecked the icon named by the mode's affinity is switched on
 * or off for the given robot.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class AffinityHighlightView : BaseGamerRobotView
    {
        [SerializeField]
        private List<AffinityHighlighInfo> _affinities;

        /// <summary>
        /// Lazily built name-to-entry lookup; after the first read it is never rebuilt, so list
        /// edits made later are not picked up.
        /// </summary>
        private Dictionary<string, AffinityHighlighInfo> _afDict;
        private Dictionary<string, AffinityHighlighInfo> Affinities {
            get {
                if (_afDict == null) {
                    _afDict = new Dictionary<string, AffinityHighlighInfo>();
                    _affinities.ForEach(info => {
                        // Entries without a name or icon are skipped, so every lookup result has
                        // an Icon to toggle; two entries with the same name make Dictionary.Add
                        // throw.
                        if (info.Name == null || info.Icon == null) {
                            return;
                        }
                        _afDict.Add(info.Name, info);
                    });
                }
                return _afDict;
            }
        } 

        protected override void OnAllChecked(GamerRobotModel model) {
            Domain.Model.GamerProgressDailyMode mode = Singleton<App.Common.StorySceneState>.instance.CurrentMode;
            // Outside a daily mode, or when the mode has no affinity, the icon is left in whatever
            // state it had.
            if (mode == null) { 
                return;
            }

            string aff = mode.Mode.Affinity;
            if (aff == null) {
                return;
            }
            if (Affinities.ContainsKey(aff)) {
                // The robot's affinity by its name (Physical, Thermal, Electrical), as the mode names it.
                Domain.Battle.RobotAffinity modelAff = (Domain.Battle.RobotAffinity)model.Robot.Master.AffinityId;
                // Only the entry named by the mode is touched. For example, with mode affinity
                // "Thermal", that icon shows only when the robot's enum name is also "Thermal".
                Affinities[aff].Icon.SetActive(aff.Equals(modelAff.ToString()));
            }
        }
    }
}
