/*
 * Builds one local notification for each AI chip build the gamer still has in progress. Each copy
 * starts from the template stored under the ai_chip_build_finished key. It is timed for when that
 * build finishes, and the chip's name replaces the {AI} placeholder in its message.
 */
using System;
using System.Collections.Generic;
using BridaFen.LocalNotifications;
using BridaFen.Robocon.Domain.Model;
using ThriftMasterData;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Notifications {
	public class AINotification : BaseMultipleNotification {

        private const string CONST_NAME = "AIChipsBuilt";
        private const string CONST_KEY = "ai_chip_build_finished";

		protected override IList<BridaFen.LocalNotifications.Notification> GenerateNotification() {

            var gamer = this.GetGamer();
            // A missing gamer or template returns null rather than an empty list. With no builds
            // in progress, the result is an empty list.
            if (gamer == null)
            {
                return null;
            }

            var notification = this.GetNotification(CONST_KEY);
            if (notification == null)
            {
                return null;
            }

            var ret = new List<BridaFen.LocalNotifications.Notification>();

            foreach (var ai in gamer.aisInprogress.Values)
            {
                // A finished or zero-time build is skipped; the other chips still get their
                // alerts.
                if (ai.FinishIn <= 0)
                {
                    continue;
                }
                var n = this.GenerateBaseData(notification);
                // FinishIn counts seconds from now, in local time: a value of 3600 schedules the
                // alert one hour after this call.
                n.NotificationTime = DateTime.Now.AddSeconds(ai.FinishIn);
                n.Message = n.Message.Replace("{AI}", ai.Chip.Name);

                Debug.LogFormat("AI Chip Notification Generated: {0}", n);
                ret.Add(n);
            }

			return ret;
		}

		public override string Name {
			get { return CONST_NAME; }
		}

		public override string Key {
			get { return CONST_KEY; }
		}
	}
}
