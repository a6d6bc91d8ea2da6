/*
 * Rebuilds the team's participant list each time the model passes its checks. Earlier instances
 * are destroyed first. Then one prefab instance per participant is parented under the root and
 * handed that participant.
 */
using BridaFen.Robocon.Domain.Battle;
using UnityEngine;
using System.Collections.Generic;

namespace BridaFen.Robocon.Presentation.Common
{
    public class TeamDeckView : BaseTeamView
    {
        [SerializeField]
        private Transform _root;
        [SerializeField]
        private GameObject _robotPrefab;
        private List<GameObject> _instances;

        protected override void OnAllChecked(TeamModel model)
        {
            // Clearing first keeps old robots from piling up on repeated updates.
            if (this._instances != null)
            {
                foreach (var instance in this._instances)
                {
                    GameObject.Destroy(instance.gameObject);
                }
                this._instances = null;
            }
            this._instances = new List<GameObject>();
            foreach (var participant in model.Participants)
            {
                var instance = GameObject.Instantiate(this._robotPrefab);
                // Slot 2 gives the name "SkillTrigger2". Passing false to SetParent keeps the
                // prefab's local layout under the root.
                instance.name = $"SkillTrigger{participant.Slot}";
                instance.transform.SetParent(this._root, false);

                var robot = instance.GetComponent<BattleParticipantModel>();
                // An instance lacking BattleParticipantModel is destroyed and not tracked, so that
                // participant shows nothing.
                if (robot == null)
                {
                    GameObject.Destroy(instance);
                    continue;
                }

                // ロボットモデルをセットする
                robot.SetModel(participant);

                _instances.Add(instance);
            }
        }
    }
}
