namespace LCD.Internal.Interface
{
    public class LCDUnityEventHandleriOS
    {
        public LCDUnityEventHandleriOS ()
        {
        }

        #if UNITY_IOS
        public static void initLCDSDKJson(string message)
        {
            #if UNITY_EDITOR
            BridaFen.Common.BuildInfoEditor.GetBuildInfo();
            #endif

            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "initLCDSDKJson",
                message);
        }

        public static void onPicResult(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onPicResult",
                message);
        }

        public static void onSdkLogin(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkLogin",
                message);
        }

        public static void onSdkLogout(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkLogout",
                message);
        }

        public static void onSdkSyncAccount(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkSyncAccount",
                message);
        }

        public static void onSdkShowAccount(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkShowAccount",
                message);
        }

        public static void onCheckLinkCodeResult(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onCheckLinkCodeResult",
                message);
        }

        public static void onLCDGetAuthCodeResult(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onLCDGetAuthCodeResult",
                message);
        }

        public static void onLCDInitUserDataResult(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onLCDInitUserDataResult",
                message);
        }

        public static void onLCDUpdateUserDataResult(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onLCDUpdateUserDataResult",
                message);
        }

        public static void onLCDUpdateValueResult(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onLCDUpdateValueResult",
                message);
        }

        public static void onLCDLinkInitResult(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onLCDLinkInitResult",
                message);
        }

        public static void onSdkSyncDialog(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkSyncDialog",
                message);
        }

        public static void onSdkLogoutFinish(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkLogoutFinish",
                message);
        }

        public static void onSdkLogin0(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkLogin0",
                message);
        }

        public static void onSdkLogin1(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkLogin1",
                message);
        }

        public static void onSdkLogin2(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkLogin2",
                message);
        }

        public static void onSdkLogin3(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkLogin3",
                message);
        }

        public static void onSdkRegUserName(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkRegUserName",
                message);
        }

        public static void onSdkLogin0Fail(string message)
        {
            LCD.Internal.Web.UnitySendMessageDispatcher.Dispatch(
                LCDSingleton.Instance.gameObject.name,
                "onSdkLogin0Fail",
                message);
        }
        #endif
    }
}
