/*
 * Plays a region's story cutins each time its object is enabled. For an unlocked region, an unseen
 * start cutin is pushed as a dialogue popup. For a region that is cleared but not yet marked seen,
 * the world-clear victory popup is pushed, followed by any unseen end cutin. Each id is marked
 * seen in the "seencutins" list as soon as its popup is pushed.
 */
using System.Collections;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.MVP.Common;
using BridaFen.MVP.Popups;
using BridaFen.MVP.Popups.Messages;
using BridaFen.Robocon.Domain.Model;
using Thrift.Protocol;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class RegionCutinView : MonoEventView<RegionModel>
	{
		/// <summary>
		/// Left empty because all the work happens in OnEnable, which reads _model directly.
		/// </summary>
		protected override void OnModelUpdate(RegionModel model)
		{
			
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			
			if (_model.Region.Region.BegCutin > 0 && _model.Unlocked && !gamer.HasSeen(_model.Region.Region.BegCutin, "seencutins") )
			{
				//Show Cutin
				StartCoroutine(ShowDialogueCutIn(_model.Region.Region.BegCutin));
				// StartCoroutine runs up to the first yield at once, so the popup is already
				// pushed. Marking it seen now, before the popup closes, stops a re-enable during
				// the cutin from queueing it again.
				gamer.MarkAsSeen(_model.Region.Region.BegCutin, "seencutins");
			}
			
			if (_model.Cleared)
			{
				StartCoroutine(ShowClearedCutIn());
			}
		}

		private IEnumerator ShowDialogueCutIn(int id)
		{
			bool cutinDone = false;
			
			// The popup's close callback sets the flag, and the loop waits one frame at a time, so
			// the coroutine ends only when the popup closes.
			SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<int>("Popups/DialogueCutIn", id, () => cutinDone = true));
			
			while (!cutinDone) yield return 0;
			
		}
		
		private IEnumerator ShowClearedCutIn()
		{
			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();
			
			 
			if (!gamer.HasSeen(_model.Region.Region.Id, "seencutins") )
			{
				SingletonUnit<PopupSystemController>.instance.Push(new PopupRequestModel<TBase>("Popups/StageResultWorldClearVictoryPopup", _model.Region.Region));
				
				//cutin
				if (_model.Region.Region.EndCutin > 0 && !gamer.HasSeen(_model.Region.Region.EndCutin, "seencutins"))
				{
					StartCoroutine(ShowDialogueCutIn(_model.Region.Region.EndCutin));
					gamer.MarkAsSeen(_model.Region.Region.EndCutin, "seencutins");
				}
				gamer.MarkAsSeen(_model.Region.Region.Id, "seencutins");
			}
			
			yield return 0;
		}
	}
}
