/*
 * Holds the player's campaign progress entry for one world and raises the model event whenever
 * World is assigned. The entry is matched by world id against the available worlds of that world's
 * mode, first in Awake from the serialized id and later through SetModel. Unlocked combines the
 * entry's status with the player's current level.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
    public class WorldModel : MonoEventModel<WorldModel>
    {
        private GamerWorld _world;
        
        private bool _unlocked;

        /// <summary>
        /// Set in the Inspector for Awake and overwritten by SetModel; it keys both the master-data
        /// lookup and the match against progress entries.
        /// </summary>
        [SerializeField]
        private int _worldId;

        private void Awake()
        {
            World world = SuperNovaModelManager.Instance.Get<MasterData>().World[_worldId];
            CampaignProgress progress =
                SuperNovaModelManager.Instance.Get<CampaignProgress>();	
            GamerWorld[] campaignWorlds = progress.GetAvailableWorlds(world.ModeId);

            // Linear search by WorldId. If nothing matches, World is never assigned here, so no
            // event is raised and the model stays empty.
            for (int i = 0; i < campaignWorlds.Length;++i)
            {
                if (campaignWorlds[i].WorldId == _worldId)
                {
                    World = campaignWorlds[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the chapter of the given master-data world: its progress entry is looked up in
        /// the world's mode, as in Awake. A world the player has no entry for leaves the model
        /// empty; listeners are told either way. Null does nothing.
        /// </summary>
        public void SetModel(World world)
        {
            if (world == null)
            {
                return;
            }

            _worldId = world.Id;
            CampaignProgress progress =
                SuperNovaModelManager.Instance.Get<CampaignProgress>();
            GamerWorld[] campaignWorlds = progress.GetAvailableWorlds(world.ModeId);

            GamerWorld found = null;
            for (int i = 0; i < campaignWorlds.Length; ++i)
            {
                if (campaignWorlds[i].WorldId == _worldId)
                {
                    found = campaignWorlds[i];
                    break;
                }
            }
            World = found;
        }

        public override bool IsEmpty
        {
            get { return _world == null; }
        }

        public GamerWorld World
        {
            get { return _world; }
            // Every assignment, including null, calls RaiseEvent with this model.
            private set
            {
                _world = value;
                RaiseEvent(this);
            }
        }

        public bool Unlocked
        {
            get
            {
                bool unlocked = false;

                // Starts true only for an entry whose status is not Locked.
                if (_world != null && _world.Status != StatusType.Locked)
                {
                    unlocked = true;
                }

                Gamer gamer = SuperNovaModelManager.Instance.Get<Gamer>();

                // The level gate overrides status: with UnlockLevel 10, CurrentLevel 8 reports
                // false, while level 10 or more keeps true.
                if (_world != null && _world.World.UnlockLevel > gamer.CurrentLevel)
                {
                    unlocked = false;
                }

                return unlocked;
            }
        }
    }
}
