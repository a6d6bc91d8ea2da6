/*
 * Schedules a reminder for the next free campaign energy window later today. It walks the
 * master-data FreeCampaignEnergy windows in dictionary order and returns the first whose start and
 * end hours both lie after the current server UTC hour and whose entry will be active at that
 * start. If no window qualifies, it returns null.
 */
using System;
using BridaFen.Robocon.Presentation.Notifications;
using BridaFen.LocalNotifications;
using BridaFen.Robocon.Domain.Model;
using Gamer = BridaFen.Robocon.Domain.Model.Gamer;
using BridaFen.Robocon.Domain.Networking;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.Presentation.Notifications
{
    public class FreeCampaignEnergyNotification : BaseSingleNotification
    {
        const string CONST_NAME = "FreeCampaignEnergy";
        const string CONST_KEY = "free_campaign_energy";
        protected override Notification GenerateNotification ()
        {
            Gamer gamer = GetGamer();
            if( gamer == null )
                return null;

            ThriftMasterData.Notification masterNotification = GetNotification( CONST_KEY );
            if( masterNotification == null )
                return null;

            DateTime dateTime = ServerTime.CurrentServerTimeUTC;
            ThriftMasterData.MasterData master = BridaFen.Common.SuperNovaModelManager.Instance.Get< ThriftMasterData.MasterData >();
            foreach( ThriftMasterData.FreeCampaignEnergy freeEnergy in master.FreeCampaignEnergy.Values )
            {
                // Only windows not yet begun today count; a running or finished window is passed
                // over, and windows on later days are never considered. Example: at 09:40 UTC a
                // 12–14 window qualifies, but an 08–10 window does not.
                if( ( dateTime.Hour < freeEnergy.StartHour ) && ( dateTime.Hour < freeEnergy.EndHour ) ) 
                {
                    Notification notification = GenerateBaseData( masterNotification );
                    DateTime notificationTime = 
                        new DateTime( dateTime.Year, dateTime.Month, dateTime.Day, freeEnergy.StartHour, 0, 0 );

                    // The delay is measured entirely in server UTC and then added to local
                    // DateTime.Now, so the device's time zone does not shift the start. Example:
                    // 09:40 to 12:00 is 2h20m.
                    TimeSpan timeToNotify = notificationTime - dateTime;

                    DateTime nextNotificationTime = DateTime.Now + timeToNotify;
                    if( !masterNotification.WillBeActiveAt( nextNotificationTime ) )
                        continue;

                    notification.NotificationTime = nextNotificationTime;
                    return notification;
                }
            }

            return null;            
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
    }
}
