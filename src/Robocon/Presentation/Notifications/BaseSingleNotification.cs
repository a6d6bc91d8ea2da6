/*
 * Base for providers that schedule at most one notification. GetNotification returns null while
 * the user has it disabled, and otherwise returns the subclass's GenerateNotification result.
 */
using BridaFen.LocalNotifications;

namespace BridaFen.Robocon.Presentation.Notifications
{
    public abstract class BaseSingleNotification : BaseNotification
    {
        protected BaseSingleNotification(){}

        public Notification GetNotification ()
        {
            if( !isEnabled )
                return null;

            return GenerateNotification( );
        }

        protected abstract Notification GenerateNotification ();

    }
}
