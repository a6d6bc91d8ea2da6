/*
 * Holds one CompletePilot and hands it on to the child models assigned in the Inspector. The gamer
 * pilot model gets the whole pilot, the pilot model gets its MasterPilot, and each skill model
 * gets the skill stored under its slot key. SetModel updates every assigned child first and raises
 * this model's event last, so listeners see the children already current. Passing null clears each
 * assigned child and makes IsEmpty true.
 */
using UnityEngine;

using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;

namespace BridaFen.Robocon.Presentation.Common {
    public class CompletePilotModel : BridaFen.MVP.Common.MonoEventModel<CompletePilotModel> {
        //==============================================================
        // Inspector Fields
        //==============================================================
        [SerializeField]
        private GamerPilotModel _gamerPilotModel;
        [SerializeField]
        private PilotModel _pilotModel;
        [SerializeField]
        private GamerPilotSkillModel[] _skillModels;

        //==============================================================
        // Fields
        //==============================================================
        private CompletePilot _completePilot;

        //==============================================================
        // Constructors
        //==============================================================
        public CompletePilotModel() { }

        //==============================================================
        // Properties
        //==============================================================
        public override bool IsEmpty { get { return _completePilot == null; } }

        /// <summary>
        /// Unassigned child models are skipped. The stored pilot is replaced even when the new
        /// value is null.
        /// </summary>
        public void SetModel( CompletePilot comPilot ) {
            _completePilot = comPilot;

            if( _gamerPilotModel != null ) {
                _gamerPilotModel.SetModel( comPilot );
            }

            if( _pilotModel != null ) {
                // A null pilot passes null down rather than reading MasterPilot.
                _pilotModel.SetModel( comPilot == null ? null : comPilot.MasterPilot );
            }

            UpdateSkillModels( comPilot );

            // RaiseEvent이 SetModel 내부에 위치해야
            // GamerPilotModel과 PilotModel, GamerPilotSkillModel가 업데이트 된 상태로 이벤트가 전송됨.
            RaiseEvent( this );
        }

        /// <summary>
        /// A null array means there are no skill slots. Null entries in the array are skipped and
        /// keep whatever they held before.
        /// </summary>
        private void UpdateSkillModels( CompletePilot comPilot ) {
            if( _skillModels == null ) {
                return;
            }

            for( int i = 0; i < _skillModels.Length; i++ ) {
                var skillModel = _skillModels[i];
                if( skillModel == null ) {
                    continue;
                }

                // Array index i maps to the skill key i+1 as a string. Element 0 reads key "1" and
                // element 2 reads key "3".
                string masterSlot = ( i + 1 ).ToString();
                GamerPilotSkill model;
                // A missing skill key, or no pilot, clears that skill model.
                if( comPilot != null
                    && comPilot.Skills != null
                    && comPilot.Skills.ContainsKey( masterSlot ) ) {
                    model = comPilot.Skills[masterSlot];
                    skillModel.SetModel( model );
                } else {
                    skillModel.SetModel( null );
                }
            }
        }

        public CompletePilot Pilot {
            get { return _completePilot; }
        }
    }
}
