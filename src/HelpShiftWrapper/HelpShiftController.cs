/*
 * Singleton that sets up the Helpshift SDK for a user and opens its conversation and FAQ screens.
 * Init installs the SDK, using Info.plist keys when config is null and keys from HelpshiftConfig
 * otherwise. It then sets the user id and nickname, and only after that sets initialized. Every
 * other method checks that flag first. While it is false, ShowConversation and ShowFAQs just
 * invoke the caller's callback. Otherwise they request /helpshift/userextradata, and
 * HelpShiftCallbackHandler builds the config, invokes the callback and then opens the screen.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using LCD.User;
using UnityEngine;
using Helpshift;
using HSMiniJSON;
using LCD;
using LCD.Internal.Web;
using LCD.Payment;

namespace BridaFen.HelpShiftWrapper
{
    public class HelpShiftController : Singleton<HelpShiftController>
    {
        /// <summary>
        /// Set only after install and user setup both succeed; every public method checks it.
        /// </summary>
        private bool initialized = false;

        public HelpShiftController()
        {
        }

        /// <summary>
        /// Init Helpshift
        /// </summary>
        /// <param name="user"></param>
        /// <param name="nickname"></param>
        /// <param name="config"></param>
        public void Init(LCD.User.User user, string nickname, Dictionary<string, object> config = null)
        {
            // Any exception from install or user setup is swallowed, leaving initialized false so
            // later calls take their fallback paths.
            try
            {
                var helpShift = HelpshiftSdk.getInstance();
                if (config == null)
                {
                    // Helpshift init with plist key value pairs.  
                    // install() will search apiKey,domainName,appId in Info.plist
                    // If you set those value on Info.plist
                    helpShift.install();
                }
                else
                {
                    // With a config, the API key, domain and Android app id come from
                    // HelpshiftConfig, and the config is passed along with them.
                    helpShift.install(HelpshiftConfig.Instance.ApiKey,
                        HelpshiftConfig.Instance.DomainName, HelpshiftConfig.Instance.AndroidAppId, config);
                }

                helpShift.setUserIdentifier(user.userId.ToString());
                helpShift.setNameAndEmail(nickname, null);
                initialized = true;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Show a conversation screen with new issue screen if not previous incomplete conversations
        /// </summary>
        public void ShowConversation(Action callback)
        {
            if (!initialized)
            {
                if (callback != null)
                    callback();

                return;
            }

            // The caller's callback runs just before the screen opens, and only after the
            // user-data reply or failure has been turned into a config.
            var cb = new HelpShiftCallbackHandler(configID =>
            {
                if (callback != null)
                    callback();

                HelpshiftSdk.getInstance().showConversation(configID);
            });

            LCDSDK.LCDExecute("GET", "/helpshift/userextradata", null, null, cb);
        }

        /// <summary>
        /// Show a FAQ screen
        /// </summary>
        public void ShowFAQs(Action callback)
        {
            if (!initialized)
            {
                if (callback != null)
                    callback();

                return;
            }

            var cb = new HelpShiftCallbackHandler(configID =>
            {
                if (callback != null)
                    callback();

                HelpshiftSdk.getInstance().showFAQs(configID);
            });

            LCDSDK.LCDExecute("GET", "/helpshift/userextradata", null, null, cb);
        }

        public void LeaveBreadcrumb(string breadCrumb)
        {
            if (!initialized)
                return;

            HelpshiftSdk.getInstance().leaveBreadCrumb(breadCrumb);
        }

        /// <summary>
        /// Returns 0 while Helpshift is not initialised, without calling the SDK.
        /// </summary>
        public int GetInAppNotifications()
        {
            if (!initialized)
                return 0;
            return HelpshiftSdk.getInstance().getNotificationCount(false);
        }
    }
}
