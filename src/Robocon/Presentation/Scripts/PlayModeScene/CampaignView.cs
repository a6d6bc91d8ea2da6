/*
 * Reflects CampaignModel: shows the lock panel and disables the button when locked, and writes
 * completion as a percentage through _format, so 0.42 progress is passed as about 42. Unassigned
 * references are skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Scripts.PlayModeScene
{
	public class CampaignView : MonoEventView< CampaignModel >
	{
	    [SerializeField]
	    GameObject _lockPanel;
	    [SerializeField]
	    Button _button;
	    [SerializeField]
	    Text _completion;
	    [SerializeField]
        string _format;

		protected override void OnModelUpdate( CampaignModel model )
		{
            if (_lockPanel != null)
                _lockPanel.SetActive(model.IsLocked);

		    if( _button != null ) {
                _button.interactable = !model.IsLocked;
            }

		    if( _completion != null ) {
                 _completion.text = string.Format( _format, model.Completion * 100f );
            }
		}
	}
}
