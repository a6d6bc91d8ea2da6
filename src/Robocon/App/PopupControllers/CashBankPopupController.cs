/*
 * A popup controller that takes no typed popup data. Its Initialize override is empty, so opening
 * this popup runs no setup of its own.
 */
using BridaFen.ABLib;
using BridaFen.MVP.Popups.Base;
using UnityEngine;
using BridaFen.Robocon.App.Battle;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Battle;
using BridaFen.Robocon.Domain.Battle.ATB;
using BridaFen.Robocon.Presentation.Common;
using TMPro;
using BridaFen.PerfLib.Profiling;
using BridaFen.Robocon.Domain.Stats;
using ThriftMasterData;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace BridaFen.Robocon.App.PopupControllers
{
	public class CashBankPopupController : BasePopupController
	{
		public override void Initialize()
		{

		}

	}
}
