/*
 * Schedules one reminder a number of days from now, replacing "{Player}" in the message with the
 * gamer's nickname. The day count comes from the master KeyValue entry under the same
 * "suggest_play" key and falls back to 10 when that entry is absent. The notification is marked
 * hidden through isHiddden.
 */
using System;
using BridaFen.Robocon.Presentation.Notifications;
using BridaFen.LocalNotifications;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Common;
using Gamer = BridaFen.Robocon.Domain.Model.Gamer;
using BridaFen.Robocon.Domain.Networking;

namespace BridaFen.Robocon.Presentation.Notifications
{
    public class SuggestPlayNotification : BaseSingleNotification
    {
        const string CONST_NAME = "SuggestPlay";
        const string CONST_KEY = "suggest_play";

        protected override Notification GenerateNotification ()
        {
            Gamer gamer = GetGamer();
            if( gamer == null )
                return null;

            ThriftMasterData.Notification masterNotification = GetNotification( CONST_KEY );
            if( masterNotification == null )
                return null;

            ThriftMasterData.MasterData master = SuperNovaModelManager.Instance.Get<ThriftMasterData.MasterData>();
            int retentionDays = 10;
            if( master.KeyValue.ContainsKey( CONST_KEY ) )
                int.TryParse( master.KeyValue[ CONST_KEY ].Value, out retentionDays );  

            // Example: a stored "3" read at noon gives noon three days later, local time.
            DateTime notificationTime = DateTime.Now.AddDays ((double)retentionDays);
            if( !masterNotification.WillBeActiveAt ( notificationTime ) )
                return null;

            Notification notification = GenerateBaseData( masterNotification );
            notification.NotificationTime = notificationTime;
            notification.Message = notification.Message.Replace( "{Player}", gamer.Nickname );

            return notification;
        }

        public override string Name {
            get {
                return CONST_NAME;
            }
        }

        public override string Key {
            get {
                return CONST_KEY;
            }
        }

        public override bool isHiddden {
            get { return true; }
        }
    }
}
