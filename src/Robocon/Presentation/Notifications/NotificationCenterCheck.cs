/*
 * Component that asks NotificationCenter to recheck the notification service configuration at
 * whichever of Awake, Start or OnEnable its Inspector flags select. Any combination can be on, so
 * one object may check more than once.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Notifications 
{
    public class NotificationCenterCheck : MonoBehaviour
    {
        [SerializeField]
        bool _checkOnAwake;
        [SerializeField]
        bool _checkOnStart;
        [SerializeField]
        bool _checkOnEnable;
        
        void Awake()
        {
            if( _checkOnAwake )
				CheckConfiguration();
        }
        
		void Start()
        {
            if( _checkOnStart )
                CheckConfiguration();
        }

		void OnEnable()
        {
            if( _checkOnEnable )
				CheckConfiguration();
        }

        public void CheckConfiguration ()
        {
            NotificationCenter.instance.CheckNotificationConfiguration();
        }
    }
}
