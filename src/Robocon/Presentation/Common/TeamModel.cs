/*
 * Wraps a battle Team for views and forwards the participants, the UseAuto flag and its change
 * event to it. On each new team it derives whether the auto toggle is shown and whether it can be
 * changed, then raises the change event.
 */
using BridaFen.Common;
using BridaFen.MVP.Common;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Domain.Networking.Responses;
using System;
using System.Collections.Generic;


namespace BridaFen.Robocon.Presentation.Common {
  public class TeamModel : MonoEventModel<TeamModel> {
    Team _model;

    /// <summary>
    /// Handlers attach to the Team held at subscription time, so subscribe after SetModel. If
    /// SetModel later switches teams, existing handlers stay on the previous Team.
    /// </summary>
    public event Action<bool> UseAutoChanged {
      add {
        _model.UseAutoChanged += value;
      }
      remove {
        _model.UseAutoChanged -= value;
      }
    }

    public IEnumerable<IBattleParticipant> Participants {
      get {
        return _model.Participants;
      }
    }

    public IEnumerable<IBattleParticipant> LivingParticipants {
      get {
        return _model.LivingParticipants;
      }
    }

    public bool UseAuto {
      get {
        return _model.UseAuto;
      }
      set {
        _model.UseAuto = value;
      }
    }

    public override bool IsEmpty {
      get { return _model == null; }
    }

    public bool UseAutoEnabled { get; private set; }

    public bool UseAutoInteractable { get; private set; }

    public void SetModel(Team model) {
      // Passing the same reference again does nothing and raises no event.
      if (model == _model) {
        return;
      }

      _model = model;

      var campaign = SuperNovaModelManager.Instance.Get<CampaignProgress>();
      // The new team's current wave stage id is read, so the team must have a battle with a
      // current wave.
      var gamerStage = campaign.GetGamerStage(_model.Battle.CurrentWave.StageId);
      // Enough stars make auto fully usable. Otherwise, a team already in auto shows it locked on,
      // and any other team hides it. UseAuto here reads the newly assigned team.
      if (gamerStage != null && gamerStage.Stars >= Const.MIN_STAR_FOR_AUTO_PLAY) {
        UseAutoEnabled = true;
        UseAutoInteractable = true;
      } else if (UseAuto) {
        UseAutoEnabled = true;
        UseAutoInteractable = false;
      } else {
        UseAutoEnabled = false;
        UseAutoInteractable = false;
      }

      RaiseEvent(this);
    }
  }
}
