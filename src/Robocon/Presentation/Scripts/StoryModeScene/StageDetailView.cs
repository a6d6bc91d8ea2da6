/*
 * Fills the stage detail panel from StageDetailModel: name, description, energy cost, star
 * colours, three raid buttons and the remaining-chances text. The raid panel appears only once the
 * stage has at least one star. Each raid button model gets the stage and a run count from
 * SetupRaidButton. Start also runs the model manager's OnChange coroutine for GamerProgressDaily,
 * and each callback redraws the panel.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;
using UnityEngine.UI;
using Const = BridaFen.Robocon.Domain.Model.Const;

namespace BridaFen.Robocon.Presentation.Scripts.StoryModeScene
{
	public class StageDetailView : MonoEventView<StageDetailModel> {

		[SerializeField] private Text stageName;
		[SerializeField] private Text stageDetails;
		[SerializeField] private Text stageCost;
		[SerializeField] private Image[] stars;
		[SerializeField] private Color unlockedStar;
		[SerializeField] private Color lockedStar;
		[SerializeField] private Text chances;
		[SerializeField] private GameObject raidPanel;

		[SerializeField] private RaidButtonModel raid1;
		[SerializeField] private RaidButtonModel raid2;
		[SerializeField] private RaidButtonModel raid3;
		

		/// <summary>
		/// The run count is the smaller of the clear limit and the sweep value, where 0 or less in
		/// either means no limit; if both are unlimited the count becomes -1. For example, a clear
		/// limit of 3 and a sweep value of 10 give 3, while a clear limit of 0 and a sweep value of
		/// 5 give 5.
		/// </summary>
		void SetupRaidButton
		(
			StageDetailModel model,
			RaidButtonModel button,
			Const.Sweep suggestedSweep
		)
		{
			int clearLimit = model.Stage.Stage.ClearLimit;
			if( clearLimit <= 0 )
			{
				clearLimit = int.MaxValue;
			}
			
			int limit = (int)suggestedSweep;
			if( limit <= 0 )
			{
				limit = int.MaxValue;
			}
			
			int raidCount = System.Math.Min( clearLimit, limit );
			if( raidCount == int.MaxValue ) raidCount = -1;
			
			// The stage is set first because the RaidCount setter reads the stage's daily mode.
			button.Stage = model.Stage;
			button.RaidCount = raidCount;
		}

		protected override void Start()
		{
			base.Start();
			StartCoroutine(SuperNovaModelManager.Instance.OnChange<GamerProgressDaily>(1f, ProgressDaily));
		}

		private void ProgressDaily(GamerProgressDaily progress)
		{
			OnModelUpdate(_model);
		}

		protected override void OnModelUpdate(StageDetailModel model){

			// Skips the redraw until a stage is set, which also covers daily-progress callbacks
			// that arrive before one.
			if (model.Stage == null) return;

			Stage stage = model.Stage.Stage;

			stageName.text = stage.Name;
			stageDetails.text = stage.Desc;
			stageCost.text = string.Format("{0}", stage.EnergyCost);
			
			int starNum = model.Stage.Stars;
			int i = 0;
			for (; i < starNum; ++i)
			{
				stars[i].color = unlockedStar;
			}
			for (; i < stars.Length; ++i)
			{
				stars[i].color = lockedStar;
			}

			var gamer = SuperNovaModelManager.Instance.Get<Gamer>();

			if (model.Stage.Stars < 1)
			{	
				raidPanel.SetActive(false);
			}
			else
			{
				raidPanel.SetActive(true);


				SetupRaidButton( model, raid1, Const.Sweep.Sweep1);
				SetupRaidButton( model, raid2, Const.Sweep.Sweep2);
				SetupRaidButton( model, raid3, Const.Sweep.Sweep3);
				
				
				if( model.Stage.Stage.ClearLimit > 0 && model.Stage.Stage.ClearLimit <= 10 )
				{
					// This comes after SetupRaidButton because setting RaidCount may itself toggle
					// the object.
					raid3.gameObject.SetActive( false );
				}
				
			}
			
			// ----- Plays -----
			if( model.Stage.Stage.ClearLimit == 0 )
			{
				chances.gameObject.SetActive(false);
			}
			else
			{
				// For example, a limit of 5 with 2 clears shows "CHANCES LEFT 3/5".
				var left = model.Stage.Stage.ClearLimit -gamer.GetCurrentStageClears( model.Stage.StageId );
				chances.gameObject.SetActive(true);
				chances.text = string.Format("CHANCES LEFT {0}/{1}",left, model.Stage.Stage.ClearLimit);
			}
		}

		
	}
	

}
