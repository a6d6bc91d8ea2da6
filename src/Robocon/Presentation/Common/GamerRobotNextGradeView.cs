/*
 * Switches between two inspector lists of GameObjects by whether the robot master has a NextGrade:
 * _content is shown while a next grade exists, and _maxGradeContent when NextGrade is null. A
 * failed check hides both lists, so neither state shows for a model that fails the check.
 */
using System.Collections.Generic;
using BridaFen.MVP.Common;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common
{
    public class GamerRobotNextGradeView : BaseGamerRobotView
    {
        #region implemented abstract members of SingleEventView

        protected override void OnAllChecked(GamerRobotModel model)
        {
            Robot nextGradeMaster = model.Robot.Master.NextGrade;
            if (nextGradeMaster != null)
            {
                GameObjectUtility.SetActive(this._content, true);
                GameObjectUtility.SetActive(this._maxGradeContent, false);
            }
            else
            {
                GameObjectUtility.SetActive(this._content, false);
                GameObjectUtility.SetActive(this._maxGradeContent, true);
            }
        }

        protected override void OnModelNotChecked(GamerRobotModel model)
        {
            GameObjectUtility.SetActive(this._content, false);
            GameObjectUtility.SetActive(this._maxGradeContent, false);
        }

        #endregion

        /// <summary>
        /// Shown only while another grade is reachable from the current master.
        /// </summary>
        [SerializeField]
        List<GameObject> _content;

        /// <summary>
        /// Shown only when the master's NextGrade is null.
        /// </summary>
        [SerializeField]
        List<GameObject> _maxGradeContent;
    }
}
