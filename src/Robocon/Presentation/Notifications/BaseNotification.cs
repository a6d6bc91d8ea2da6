/*
 * Shared base for every notification provider. Subclasses supply Name and Key, and Key maps to the
 * PlayerPrefs flag "NOTIFICATION_CENTER:{Key}", which records whether the user enabled the
 * notification and counts as on when absent. Helpers fetch the gamer and the master-data entry by
 * name, and copy that entry's title, message, screen target and background into a new
 * Notification.
 */
using BridaFen.Common;
using BridaFen.Robocon.Domain.Model;
using UnityEngine;
using BridaFen.LocalNotifications;
using Gamer = BridaFen.Robocon.Domain.Model.Gamer; 

namespace BridaFen.Robocon.Presentation.Notifications
{
    public abstract class BaseNotification
    {
        public abstract string Name { get; }
        public abstract string Key { get; }

        protected BaseNotification(){}

        public virtual bool isEnabled {
            get {
                string key = PrefsKey;
				CheckPrefKeys();
                return PlayerPrefs.GetInt( key ) > 0;
            }
            set {
                string key = PrefsKey;
				CheckPrefKeys();
                int savedValue = ( value == false ) ? 0 : 1;
                PlayerPrefs.SetInt( key, savedValue );
            }
        }
		
		/// <summary>
		/// Writes 1 for a missing key, so a notification the user never toggled reads as enabled;
		/// both the getter and the setter call this first.
		/// </summary>
		void CheckPrefKeys()
		{
			string key = PrefsKey;
			if( !PlayerPrefs.HasKey( key ))
                PlayerPrefs.SetInt( key, 1 );
		}

        string PrefsKey {
            get {
                return string.Format( "NOTIFICATION_CENTER:{0}", Key );
            }
        }

        public ThriftMasterData.Notification Master {
            get {
                return GetNotification( Key );
            }
        }

        /// <summary>
        /// Defaults to false; SuggestPlayNotification overrides it to true.
        /// </summary>
        public virtual bool isHiddden {
            get { 
                return false;
            }
        }

        protected Notification GenerateBaseData ( ThriftMasterData.Notification masterNotification )
        {
            Notification notification = new Notification ();
            notification.Title = masterNotification.Title;
            notification.Message = masterNotification.Message;

            // Config and Background keep their default values when the master entry leaves them
            // null or empty.
            if( !string.IsNullOrEmpty( masterNotification.TakeToScreen ) )
                notification.Config = masterNotification.TakeToScreen;

            if( !string.IsNullOrEmpty( masterNotification.Background ) )
                notification.Background = masterNotification.Background;
			
			return notification;

        }

        /// <summary>
        /// Returns null when master data is not loaded or holds no entry with that name; callers
        /// treat null as a reason not to schedule.
        /// </summary>
        protected ThriftMasterData.Notification GetNotification ( string name )
        {
            ThriftMasterData.MasterData masterData = SuperNovaModelManager.Instance.Get< ThriftMasterData.MasterData >();
            if( masterData == null )
                return null;

            ThriftMasterData.Notification masterNotification = masterData.GetNotificationByName( name );
            if( masterNotification == null )
                return null;

            return masterNotification;
        }

        protected Gamer GetGamer ()
        {
            Gamer gamer = SuperNovaModelManager.Instance.Get< Gamer >();
            if( gamer == null )
                return null;
			
			return gamer;
        }
    }
}
