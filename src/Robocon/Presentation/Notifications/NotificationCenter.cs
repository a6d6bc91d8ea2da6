/*
 * Singleton that, on Awake, creates its provider list, registers six providers with the local
 * NotificationService, and then sets up that service: enabled, Android bundle id from AppConfig,
 * and default icon. Each provider is stored in RegisteredNotifications and handed to the service
 * under its Name, with GetNotification or GetNotifications as the callback. The overload chosen
 * depends on the provider's base class.
 */
using BridaFen.Common.Singleton;
using BridaFen.LocalNotifications;
using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Notifications 
{
    public class NotificationCenter : Singleton<NotificationCenter>
    {
        const string AI_CHIP_NOTIFICATION_NAME = "ai_chip_build_finished";

        List< BaseNotification > _notificationlist;

        private void Awake ()
        {
            // The list must exist before RegisterNotifications adds to it.
            _notificationlist = new List<BaseNotification>();
            RegisterNotifications();
            Singleton< LocalNotifications.NotificationService >.instance.IsNotificationEnabled = true;
            Singleton<LocalNotifications.NotificationService>.instance.AndroidBundleId = AppConfig.bundleId;
            Singleton<LocalNotifications.NotificationService>.instance.DefaultIcon = "icon_notif72";
        }

        /// <summary>
        /// Only forwards to the service; NotificationCenterCheck calls this from its lifecycle
        /// hooks.
        /// </summary>
        public void CheckNotificationConfiguration()
        {
            Singleton<LocalNotifications.NotificationService>.instance.CheckNotificationConfiguration();
        }

        private void RegisterNotifications ()
        {
            RegisterNotification( new CampaignEnergyNotification() );
            RegisterNotification( new SkillPointsNotification() );
            RegisterNotification( new StoreNotification() );
            RegisterNotification( new ArenaEnergyNotification() );
            RegisterNotification( new SuggestPlayNotification() );
            // StoreNotification is the only one of these that derives from
            // BaseMultipleNotification and takes the list-returning overload.
            RegisterNotification( new FreeCampaignEnergyNotification() );
        }

        public IList<BaseNotification> RegisteredNotifications {
            get {
                return _notificationlist;
            }
        }

        private void RegisterNotification ( BaseSingleNotification notification )
        {
            _notificationlist.Add( notification );
            // The service keeps the method itself, so the enabled flag and all data are read each
            // time it asks, not at registration.
            Singleton< LocalNotifications.NotificationService >.instance.RegisterNotificationProvider( notification.Name, notification.GetNotification );
        }

        private void RegisterNotification ( BaseMultipleNotification notification )
        {
            _notificationlist.Add( notification );
            Singleton<LocalNotifications.NotificationService>.instance.RegisterMultipleNotificationProvider( notification.Name, notification.GetNotifications );   
        }
    }
}
