/*
 * Event model for the arena entry point. It is never empty and raises its event at Start and again
 * from the OnChange coroutine started with 1f whenever the Gamer model changes. Lock state and
 * unlock level are computed on each read from the "arena_unlock_lvl" key-value, with a default
 * constant.
 */
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.PlayModeScene
{
    public class ArenaModel : MonoEventModel<ArenaModel>
    {
        public override bool IsEmpty {
            get {
                return false;
            }
        }

        private void Start()
        {
            StartCoroutine(BridaFen.Common.SuperNovaModelManager.Instance.OnChange<Gamer>(1f, UpdateGamer));

            RaiseEvent(this);
        }

        void UpdateGamer(Gamer gamer)
        {
            RaiseEvent(this);
        }

        public bool IsLocked
        {
            get {
                
                int minLevel = ThriftMasterData.KeyValue.GetIntValue("arena_unlock_lvl", Const.DEFAULTARENAUNLOCKLEVEL);
                Gamer gamer = BridaFen.Common.SuperNovaModelManager.Instance.Get<Gamer>();
                // Reaching the level exactly unlocks: level 10 against an unlock level of 10 is
                // not locked.
                return gamer.CurrentLevel < minLevel;
            }

        }
        public int UnlockLevel
        {
            get
            {
               return ThriftMasterData.KeyValue.GetIntValue("arena_unlock_lvl", Const.DEFAULTARENAUNLOCKLEVEL);
            }
        }
    }
}
