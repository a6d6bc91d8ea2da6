/*
 * Event model for the campaign entry point. An outside caller sets the lock flag through SetModel,
 * which raises the event. Completion reads campaign progress fresh on every access and returns 0
 * when no CampaignProgress model is loaded.
 */
using BridaFen.MVP.Common;
using BridaFen.Common;
using BridaFen.Robocon.Domain.Networking.Responses;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.PlayModeScene
{
    public class CampaignModel : MonoEventModel<CampaignModel>
    {
        public override bool IsEmpty {
            get {
                return false;
            }
        }

        public void SetModel( bool isLocked )
        {
            IsLocked = isLocked;
            RaiseEvent( this );
        }

        public float Completion {
            get {
                CampaignProgress progressModel = SuperNovaModelManager.Instance.Get<CampaignProgress>();
                if( progressModel == null )
                    return 0f;
                else
                    return progressModel.GetCampaignProgress();
            }

        }

        public bool IsLocked {
            get;
            private set;
        }
    }
}
