/*
 * Turns the reply to a user-data web request into a Helpshift configuration and hands it to the
 * callback. onSuccess parses the JSON reply and stores the spender flag, tier and paid tags,
 * install date and last login in customMetaDataMap, then calls processSupport. onFailure calls
 * processSupport with no user data. processSupport adds a device timestamp and passes the callback
 * a dictionary of contact-us options plus the metadata map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LCD.Internal.Web;
using UnityEngine;
using Helpshift;
using HSMiniJSON;

namespace BridaFen.HelpShiftWrapper
{
    public class HelpShiftCallbackHandler : SDKWebCallbackHandler
    {
        /// <summary>
        /// Dictionary.Add throws on an existing key, so each instance can handle only one reply.
        /// </summary>
        Dictionary<string, object> customMetaDataMap = new Dictionary<string, object>();

        System.Action<Dictionary<string, object>> callback = null;

        public HelpShiftCallbackHandler(Action<Dictionary<string,object>> callback)
        {
            this.callback = callback;
        }

        private void processSupport()
        {
            var configID = new Dictionary<string, object>();
            configID.Add("gotoConversationAfterContactUs", "yes");
            configID.Add("enableContactUs", "yes");

            customMetaDataMap.Add("Device Timestamp", System.DateTime.UtcNow.ToLongTimeString());

            configID.Add("hs-custom-metadata", customMetaDataMap);
            callback(configID);
        }

        public void onSuccess(string message)
        {
            try
            {
                Debug.Log(message);
                // Any exception from here on is only logged, such as a reply that is not a JSON
                // object. In that case processSupport is never reached and the callback never
                // runs.
                var response = (Dictionary<string, object>)Json.Deserialize(message);

                string[] existingTags = null;

                if (customMetaDataMap.ContainsKey("hs-tags"))
                {
                    var hsTag = customMetaDataMap["hs-tags"];

                    if (hsTag != null)
                        existingTags = (string[]) hsTag;
                }

                var tags = existingTags == null ? new List<string>() : existingTags.ToList();

                if (response != null)
                {
                    // A missing "paid" key counts as unpaid, which gives Spender "false" and no
                    // Paid tag.
                    var paid = response.ContainsKey("paid") && (bool) response["paid"];

                    if (paid)
                    {
                        customMetaDataMap.Add("Spender", "yes");
                        tags.Add("Paid");
                    }
                    else
                        customMetaDataMap.Add("Spender", "false");

                    if (response.ContainsKey("tier"))
                    {
                        var tier = (string) response["tier"];
                        tags.Add(tier);
                    }

                    if (response.ContainsKey("createdAt"))
                    {
                        var createdAt = (string) response["createdAt"];
                        customMetaDataMap.Add("Install Date", createdAt);
                    }

                    if (response.ContainsKey("updatedAt"))
                    {
                        var updatedAt = (string) response["updatedAt"];
                        customMetaDataMap.Add("Last Login", updatedAt);
                    }
                }

                customMetaDataMap.Add("hs-tags", tags.ToArray());

                processSupport();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                Debug.Log(ex.StackTrace);
            }
        }

        public void onFailure(string message)
        {
            Debug.LogWarning(message);
            // A failed request still opens support, with only the device timestamp in the
            // metadata.
            processSupport();
        }
    }    
}
