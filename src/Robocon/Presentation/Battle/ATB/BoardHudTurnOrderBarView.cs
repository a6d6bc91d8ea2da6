/*
 * Keeps a bar of pooled thumbnails in step with the turn order, with one thumbnail per sorted turn
 * after the first. If the active turn is unchanged, only the existing thumbnails are restyled.
 * Otherwise a new slice of sorted turns is taken and, a frame later, thumbnails of dead
 * participants are removed, surviving ones are restyled and new ones are created. _participantList
 * pairs each participant with its thumbnail and is the only record of what is shown.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.ObjectPool.Sync;
using UnityEngine;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.MVP.Common;

namespace BridaFen.Robocon.Presentation.Battle.ATB {
	using ParticipantPair = KeyValuePair<BridaFen.Robocon.Domain.Battle.IBattleParticipant, BattleParticipantTurnBarThumbnail>;

    public class BoardHudTurnOrderBarView : SingleEventView<BoardModel>
    {

	    private const int ROBOTS_TO_SHOW = 6;

	    private List<BridaFen.Robocon.Domain.Battle.ATB.TurnObject> _sortedTurns = new List<BridaFen.Robocon.Domain.Battle.ATB.TurnObject> ();
	    [SerializeField] private PrefabInstanceProvider _loader;
		[SerializeField] private GameObjectSyncPool _oPool;
		[SerializeField] private Transform _entryPoint;

		private List<ParticipantPair> _participantList = new List<ParticipantPair>();
	    private ITurnObject _currentActiveTurn;
        private IBattleParticipant _currentActiveTarget;
		/// <summary>
		/// New thumbnails adopt this state, so they match the ones already shown.
		/// </summary>
		private bool iconsToggled = false;
        /// <summary>
        /// Replaced only when the current turn has a possible-targets collection; otherwise the
        /// previous set carries over.
        /// </summary>
        private HashSet<ParticipantRef> _possibleTargets;

		protected override void Awake()
		{
			base.Awake();

			// Returned thumbnails are moved back to the entry point, so a reused one starts from
			// there.
			_oPool.SetOnReturnAction(t => t.transform.position = _entryPoint.position);
		}

		/// <summary>
		/// Returns false when the turn controller or its sorted turns are missing; OnAllChecked
		/// reads both without null checks of its own.
		/// </summary>
		protected override bool CheckModel(BoardModel model)
		{
			if(model == null || model.TurnController == null || model.TurnController.SortedTurns == null)
				return false;

			return true;
		}

		protected override void OnAllChecked(BoardModel model)
		{
			TurnController turnController = model.TurnController;
			
			if (model.CurrentTurn != null) {
	            _currentActiveTarget = model.CurrentTurn.currentTarget;
				if (model.CurrentTurn.possibleTargetsByCurrentActionType != null) {
					var possibleTargets = model.CurrentTurn.possibleTargetsByCurrentActionType.Select(t => t.GetRef());
					_possibleTargets = new HashSet<ParticipantRef>(possibleTargets);
				}
			}
			
            if(turnController.ActiveTurn == this._currentActiveTurn)
            {
	            UpdateThumbIcons(_sortedTurns, _possibleTargets, _currentActiveTarget);
            }
            else
            {
                this._currentActiveTurn = turnController.ActiveTurn;

				// Skips the first sorted turn when there is one, and an empty list gives skip 0
				// and fetch 0, so GetRange stays in range; for example, 5 sorted turns give
				// entries 1 to 4.
				int turnsToSkip = Mathf.Min(1, turnController.SortedTurns.Count);
				int turnsToFetch = turnController.SortedTurns.Count - turnsToSkip;
                this._sortedTurns = turnController.SortedTurns.GetRange(turnsToSkip, turnsToFetch);

                //delay the icons instantiation so that incoming removal animation won't be cleaned out
				StartCoroutine(AddThumbIcons(_sortedTurns, _possibleTargets, _currentActiveTarget));
            }
		}

	    private void UpdateThumbIcons(List<TurnObject> turns, ICollection<ParticipantRef> possibleTargets, IBattleParticipant currentTarget)
	    {
		    int index = 0; 
		    foreach (var turn in turns)
		    {
			    // Participants are matched by reference; the default pair has a null Key, which
			    // means there is no thumbnail. The index only advances for matched turns, so slots
			    // stay contiguous.
			    var pair = _participantList.FirstOrDefault(q => q.Key == turn.Participant);
			    if (pair.Key != null)
			    {
				    bool selectable = possibleTargets != null && possibleTargets.Contains(turn.Participant.GetRef()); 
				    bool selected = (turn.Participant == currentTarget); 
				    pair.Value.UpdateSelection(selectable, selected, index++);;
			    }
		    }
	    }

	    private IEnumerator AddThumbIcons(List<TurnObject> turns, ICollection<ParticipantRef> possibleTargets, IBattleParticipant currentTarget)
		{

	        yield return null;

	        // ToList takes a snapshot first, because RemoveThumbIcon changes _participantList
	        // inside the loop.
	        foreach (var participant in _participantList.Where(k => k.Key.IsDead).Select(p => p.Key).ToList())
	        {
	            this.RemoveThumbIcon(participant);
	        }

	        int index = 0; 
		    foreach (var turn in turns)
		    {
			    bool selectable = possibleTargets != null && possibleTargets.Contains(turn.Participant.GetRef()); 
			    bool selected = (turn.Participant == currentTarget); 
				// A fighter already shown keeps its thumbnail, which slides to its new slot.
				var pair = _participantList.FirstOrDefault(q => q.Key == turn.Participant);
				if (pair.Key != null)
					pair.Value.UpdateSelection(selectable, selected, index++);
				else
					this.InstantiateThumb(turn.Participant, selectable, selected, index++);
		    }
		}
        
        /// <summary>
        /// The new thumbnail gets the model's HandleUserInput callback and is styled and toggled to
        /// the current state before it is recorded.
        /// </summary>
        private void InstantiateThumb(IBattleParticipant participant, bool selectable, bool selected, int index)
        {
			var go = _loader.InstantiateResource();
			
			var thumb = go.FindComponentBottom<BattleParticipantTurnBarThumbnail>(true);
            thumb.Setup(participant, _model.HandleUserInput);
			thumb.UpdateSelection(selectable, selected, index);
			thumb.ToggleIcons(iconsToggled);

            var pair = new ParticipantPair(participant, thumb);
            this._participantList.Add(pair);
        }

        private void RemoveThumbIcon(IBattleParticipant participant)
        {
            if (_participantList.Any())
            {
                var pair = _participantList.FirstOrDefault(t => t.Key == participant);
                if (pair.Key != null)
                {
	                var thumb = pair.Value;
					// Once the pair is dropped, a later turn for this participant creates a fresh
					// thumbnail.
					_loader.ReturnObject(thumb.gameObject);
                    _participantList.Remove(pair);
                }
            }
        }

		public void ToogleIcons()
		{
			// Flips the shared state, applies it to every shown thumbnail, then stores it for
			// thumbnails created later.
			bool toggle = !iconsToggled;
			foreach(var pair in _participantList)
			{
				var thumbnail = pair.Value;
				thumbnail.ToggleIcons(toggle);
			}

			iconsToggled = toggle;
		} 
    }
}
