/*
 * Relays story-map input to the parent StoryModeSceneController. Stage icon taps and the previous
 * and next arrows pass through settable actions, and each relay does nothing while its action is
 * null. It also exposes the normal, hard and hell panels. Daily-mode data is forwarded to a
 * DailyModeModel on the same object only if one is present.
 */
using System;
using BridaFen.MVP.Common;
using BridaFen.Robocon.App.SceneController;
using BridaFen.Robocon.Domain.Model;
using static BridaFen.Robocon.Domain.Networking.Responses.CampaignProgress;
using BridaFen.Robocon.Presentation.Common;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class Map : MonoBehaviour {

		[SerializeField] private GameObject _normal;
		[SerializeField] private GameObject _hard;
		[SerializeField] private GameObject _hell;

		public Action<GamerStage> ButtonAction { get; set; }
		public Action PrevAction { get; set; }
		public Action NextAction { get; set; }

		

		/// <summary>
		/// Start runs after Awake. Any actions other scripts assigned before this point are
		/// replaced by the controller's handlers.
		/// </summary>
		private void Start(){
			ButtonAction = GetComponentInParent<StoryModeSceneController>().OnIconTap;
			PrevAction = GetComponentInParent<StoryModeSceneController>().OnPrevArrow;
			NextAction = GetComponentInParent<StoryModeSceneController>().OnNextArrow;
			
		}

		public void PrevMap(){
			if (PrevAction != null) PrevAction();
		}

		public void NextMap(){
			if (NextAction != null) NextAction();
		}
		
		public void OnIconTap(GamerStage stage)
		{
			if (ButtonAction != null) ButtonAction(stage);
		}

		public GameObject NormalPanel
		{
			get { return _normal; }
		}

		public GameObject HardPanel
		{
			get { return _hard; }
		}

		public GameObject HellPanel
		{
			get { return _hell; }
		}

		public void SetDailyMode( GamerProgressDailyMode mode)
		{
			var dailyModeModel = GetComponent<DailyModeModel>();
			if (dailyModeModel != null)
			{
				dailyModeModel.SetData(mode);
			}
		}

	}
}
