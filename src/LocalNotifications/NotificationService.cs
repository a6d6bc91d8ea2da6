using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

namespace BridaFen.LocalNotifications
{
    /// <summary>
    /// Asks the registered providers for their reminders when the game goes to the background and
    /// hands them to the device, and takes them back when the game returns. This build has no
    /// device notifications: the reminders go to the log.
    /// </summary>
    public class NotificationService : Singleton<NotificationService>
    {
        private readonly Dictionary<string, Func<Notification>> _providers = new Dictionary<string, Func<Notification>>();
        private readonly Dictionary<string, Func<IList<Notification>>> _multipleProviders = new Dictionary<string, Func<IList<Notification>>>();
        private readonly List<Notification> _scheduled = new List<Notification>();

        public bool IsNotificationEnabled { get; set; }

        public string AndroidBundleId { get; set; }

        public string DefaultIcon { get; set; }

        /// <summary>
        /// Raised with the Config of the reminder the game was opened from.
        /// </summary>
        public event Action<string> OnConfigChange;

        /// <summary>
        /// A provider registered again under the same name replaces the earlier one.
        /// </summary>
        public void RegisterNotificationProvider(string name, Func<Notification> provider)
        {
            _providers[name] = provider;
        }

        public void RegisterMultipleNotificationProvider(string name, Func<IList<Notification>> provider)
        {
            _multipleProviders[name] = provider;
        }

        /// <summary>
        /// On a device this reads the reminder the game was opened from and raises OnConfigChange
        /// with its Config. Here no reminder opens the game, so there is nothing to raise.
        /// </summary>
        public void CheckNotificationConfiguration()
        {
        }

        private void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                Schedule();
            }
            else
            {
                CancelAll();
            }
        }

        /// <summary>
        /// Null answers and reminders whose time has passed are skipped.
        /// </summary>
        private void Schedule()
        {
            CancelAll();
            if (!IsNotificationEnabled)
            {
                return;
            }
            var notifications = new List<Notification>();
            foreach (var provider in _providers.Values)
            {
                notifications.Add(provider());
            }
            foreach (var provider in _multipleProviders.Values)
            {
                var many = provider();
                if (many != null)
                {
                    notifications.AddRange(many);
                }
            }
            foreach (var notification in notifications)
            {
                if (notification != null && notification.NotificationTime > DateTime.Now)
                {
                    _scheduled.Add(notification);
                    Debug.Log("Local notification scheduled: " + notification);
                }
            }
        }

        private void CancelAll()
        {
            _scheduled.Clear();
        }
    }
}
