/*
 * Builds the arena-energy-full reminder from the master entry "arena_energy_full". It returns
 * null, so nothing is scheduled, when there is no gamer, no master entry or no positive time left,
 * or when the entry will not be active at the computed moment.
 */
using BridaFen.LocalNotifications;
using BridaFen.Robocon.Domain.Model;
using BridaFen.Robocon.Presentation.Notifications;
using System;

namespace BridaFen.Robocon.Presentation.Notifications
{
    public class ArenaEnergyNotification : BaseSingleNotification
    {
        const string CONST_NAME = "ArenaEnergy";
        const string CONST_KEY = "arena_energy_full";

        protected override Notification GenerateNotification ()
        {
            Gamer gamer = GetGamer();
            if( gamer == null )
                return null;
			
			ThriftMasterData.Notification masterNotification = GetNotification( CONST_KEY );
            if( masterNotification == null )
                return null;
			
            TimeSpan timeToNotify = gamer.Stats.MaxArenaEnergyETA;
            // A zero or negative ETA means nothing is left to fill, so no reminder is made.
            if( timeToNotify.TotalSeconds <= 0 )
                return null;
			
            // Example: an ETA of 2h30m read at 14:00 local time gives 16:30.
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
