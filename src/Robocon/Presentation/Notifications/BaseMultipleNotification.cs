/*
 * Base for providers that can schedule several notifications. GetNotifications returns null while
 * the user has disabled the notification, and otherwise returns the subclass's list.
 */
using BridaFen.LocalNotifications;
using System.Collections.Generic;

namespace BridaFen.Robocon.Presentation.Notifications
{
    public abstract class BaseMultipleNotification : BaseNotification
    {
        protected BaseMultipleNotification (){}

        public IList<Notification> GetNotifications ()
        {
            if( !isEnabled )
                return null;

            return GenerateNotification();
        }

        protected abstract IList<Notification> GenerateNotification ();
    }
}
