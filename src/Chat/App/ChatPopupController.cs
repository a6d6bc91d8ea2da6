/*
 * Chat popup controller whose Initialize override is empty, adding no setup of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using BridaFen.MVP.Popups.Base;
using BridaFen.Chat.Domain;
using BridaFen.Common.Singleton;
using SendBird.Model;

namespace BridaFen.Chat.App
{
	public class ChatPopupController : BasePopupController
	{
		public override void Initialize ()
		{
		}
	}
}
