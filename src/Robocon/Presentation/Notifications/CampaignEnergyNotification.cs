/*
 * Builds the campaign-energy-full reminder from the master entry "energy_full". The time is local
 * now plus the gamer's MaxEnergyETA. It returns null when the gamer or the entry is missing, when
 * the ETA is not positive, or when the entry will not be active at that time.
 */
using System;
using BridaFen.Robocon.Presentation.Notifications;
using BridaFen.LocalNotifications;
using BridaFen.Robocon.Domain.Model;
using Gamer = BridaFen.Robocon.Domain.Model.Gamer;
using BridaFen.Robocon.Domain.Networking;

namespace BridaFen.Robocon.Presentation.Notifications
{
    public class CampaignEnergyNotification : BaseSingleNotification
    {
        const string CONST_NAME = "CampaignEnergy";
        const string CONST_KEY = "energy_full";
        protected override Notification GenerateNotification ()
        {
            Gamer gamer = GetGamer();
            if( gamer == null )
                return null;
			
			ThriftMasterData.Notification masterNotification = GetNotification( CONST_KEY );
            if( masterNotification == null )
                return null;
			
            // Zero or negative means energy needs no further time, so no reminder is scheduled.
            TimeSpan timeToNotify = gamer.Stats.MaxEnergyETA;
            if( timeToNotify.TotalSeconds <= 0 )
                return null;
			
            // Example: 45 minutes left, read at 20:30, schedules 21:15 local time.
            DateTime notificationTime = DateTime.Now + timeToNotify;
            if( !masterNotification.WillBeActiveAt ( notificationTime ) )
				return null;
			
            Notification notification = GenerateBaseData( masterNotification );
			
            notification.NotificationTime = notificationTime;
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
    }
}
