/*
 * Builds the skill-points-full reminder from the master entry "skill_points_full", scheduled at
 * local now plus the gamer's MaxSkillPointsETA. It returns null when the gamer or entry is
 * missing, when the ETA is not positive, or when the entry will not be active then.
 */
using System;
using BridaFen.Robocon.Presentation.Notifications;
using BridaFen.LocalNotifications;
using BridaFen.Robocon.Domain.Model;
using Gamer = BridaFen.Robocon.Domain.Model.Gamer;

namespace BridaFen.Robocon.Presentation.Notifications
{
    public class SkillPointsNotification : BaseSingleNotification
    {
        const string CONST_NAME = "SkillPoints";
        const string CONST_KEY = "skill_points_full";
        protected override Notification GenerateNotification ()
        {
            Gamer gamer = GetGamer();
            if( gamer == null )
                return null;
			
			ThriftMasterData.Notification masterNotification = GetNotification( CONST_KEY );
            if( masterNotification == null )
                return null;
			
            TimeSpan timeToNotify = gamer.Stats.MaxSkillPointsETA;
			// A zero or negative ETA means points are already capped, so there is nothing to
			// remind about.
			if( timeToNotify.TotalSeconds <= 0 )
                return null;
			
			// Example: 3h10m left at 09:00 local time gives 12:10.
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
