/*
 * Builds one restock notification per qualifying store, using the single "store_restocked" entry
 * as a template and putting each store's name in place of "{Store}" in the message. A store is
 * skipped when the gamer's level is below its minimum, when it is store 103 and the gamer owns no
 * grade-5 robots, when its refresh ETA is not positive, or when the template is inactive at the
 * computed time. It returns an empty list when no store qualifies, and null when the gamer or
 * template is missing.
 */
using System;
using BridaFen.Robocon.Presentation.Notifications;
using BridaFen.LocalNotifications;
using BridaFen.Robocon.Domain.Model;
using System.Collections.Generic;
using BridaFen.Common;
using UnityEngine;
using Store = ThriftMasterData.Store;
using Gamer = BridaFen.Robocon.Domain.Model.Gamer;
using BridaFen.Robocon.Domain.Networking;

namespace BridaFen.Robocon.Presentation.Notifications
{
    public class StoreNotification : BaseMultipleNotification
    {
        const string CONST_NAME = "StoreRefresh";
        const string CONST_KEY = "store_restocked";
		
		protected override IList<Notification> GenerateNotification ()
		{
            Gamer gamer = GetGamer();
            if( gamer == null )
                return null;

            ThriftMasterData.Notification masterNotification = GetNotification( CONST_KEY );
            if( masterNotification == null )
                return null;

            List<Notification> notifications = new List< Notification >();
            ThriftMasterData.MasterData master = SuperNovaModelManager.Instance.Get< ThriftMasterData.MasterData >();
            Dictionary< int, Store > stores = master.Store;
            foreach( ThriftMasterData.Store store in stores.Values )
            {
                TimeSpan timeToNotify = store.NextRefreshETA;

                // A gamer at exactly MinPlayerLevel passes; one level below is skipped.
                if( gamer.CurrentLevel < store.MinPlayerLevel ) continue;
                if( store.Id == 103 )
                {
                    IList<GamerRobot> robots = gamer.GetRobotsByGrade(5);
                    if( robots == null || robots.Count <= 0  )
                        continue;
                }

                if( timeToNotify.TotalSeconds <= 0 )
                    continue;

                // Each store gets its own time; for example, ETAs of 1h and 6h give two
                // notifications five hours apart.
                DateTime notificationTime = DateTime.Now + timeToNotify;
                if( !masterNotification.WillBeActiveAt( notificationTime ) )
                    continue;

                Notification notification = GenerateBaseData( masterNotification );
                notification.NotificationTime = notificationTime;
                // Replace returns a new string, so the template's placeholder stays intact for the
                // next store.
                notification.Message = notification.Message.Replace( "{Store}", store.Name );

                Debug.LogFormat( "Store Restock Notification Generated:  {0}", notification );

                notifications.Add( notification );

            }

            return notifications;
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
