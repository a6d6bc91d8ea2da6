using CriAtomsDefine;
using BridaFen.ABLib;
using BridaFen.ABLib.GameModels;
using BridaFen.AudioMiddleware.Cri.Battle;
using BridaFen.AudioMiddleware.Lib;
using BridaFen.MVP.Popups.Base;
using UnityEngine;
using UIAnimation = BridaFen.Robocon.Presentation.Battle.UIAnimation;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using TMPro;
using BridaFen.Common.Timer;
using BridaFen.PerfLib.Profiling;
using BridaFen.Robocon.App.ApiCallers;
using BridaFen.Robocon.Domain.Calculators.DamageProcess;
using BridaFen.Robocon.Domain.Common;
using BridaFen.Robocon.Domain.MissionStageProgress;
using BridaFen.Robocon.Domain.Stats;
using BridaFen.Robocon.GameModel;
using BridaFen.Robocon.GameModel.Entity;
using BridaFen.Robocon.Model.Entity;
using BridaFen.Robocon.Presentation.Battle.Cell;
using BridaFen.Robocon.Presentation.Battle.Robot;
using BridaFen.Robocon.Presentation.Effect;
using BridaFen.Robocon.Presentation.Events;
using BridaFen.Robocon.Presentation.Rendering;
using BridaFen.Robocon.Presentation.Robocon.UI.Card;
using BridaFen.Robocon.Presentation.UGUI.UI.Robot.Gauge;
using BridaFen.Robocon.Presentation.UGUI.UI.Robot.Input;
using BridaFen.Robocon.Presentation.UGUI.UI.Robot.Render;
using BridaFen.Robocon.Presentation.UGUI.UI.Robot.Render.BattleEffectRender;
using BridaFen.Robocon.Presentation.UGUI.UI.Robot.Render.EnemyGimmickRender;
using BridaFen.Robocon.Presentation.UGUI.UI.Robot.Render.ProjectileEffectRender;
using BridaFen.Robocon.SimpleStorage.Entity;
using BridaFen.Robocon.Storage.Entity;
using BridaFen.Robocon.UI.GridHelper;
using ThriftMasterData;
using UnityEngine.Serialization;
using UnityEngine.UI;
using DG.Tweening;
using Hive.AB;
using BridaFen.Robocon.Presentation.Common.UI.LcdText;

namespace BridaFen.Robocon.App.PopupControllers
{
	/// <summary>
	/// Popup with no behaviour of its own; everything shown is set up on the prefab.
	/// </summary>
	public class CashBankPopupController : BasePopupController
	{
		/// <summary>
		/// Nothing to set up, so the override is left empty.
		/// </summary>
		public override void Initialize()
		{

		}

	}
}
