/*
 * Creates the NotificationCenter singleton in Awake, before any Start call runs.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Notifications
{
    public class NotificationCenterStarter : MonoBehaviour
    {
        public void Awake()
        {
            Singleton<NotificationCenter>.Instantiate();
        }
    }
}
