using BridaFen.Supernova.Client;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Common.Singleton;

namespace BridaFen.Robocon.App.Services
{
    /// <summary>
    /// Base for networked services. The success callbacks come in two kinds: one-shot callbacks
    /// fire on the next success and are then discarded, while persistent callbacks fire on every
    /// success until they are unsubscribed.
    /// </summary>
    public class BaseService<T> : Singleton<T> where T : class
    {
        protected ISupernovaService _supernovaService;

        public BaseService()
        {
            // The default constructor binds to the RoboconSupernovaService singleton.
            _supernovaService = Singleton<RoboconSupernovaService>.instance;
        }

        /// <summary>
        /// The supernova service to be used by this service.  This is useful for testing.
        /// </summary>
        public BaseService(ISupernovaService supernovaService)
        {
            _supernovaService = supernovaService;
        }

        protected event System.Action onSuccess;

        public void SubscribeOnceOnSuccess(System.Action action)
        {
            onSuccess += action;
        }

        protected event System.Action onPersistentSuccess;

        public void SubscribePermanentOnSuccess(System.Action action)
        {
            onPersistentSuccess += action;
        }

        public void UnsubscribePermanentOnSuccess(System.Action action)
        {
            onPersistentSuccess -= action;
        }

        protected event System.Action<int, string> onError;

        protected void OnSuccess(SupernovaResponseData<SyncResponse> res)
        {
            // The error callbacks of a request that succeeded are dropped with it.
            onError = null;
            if (onSuccess != null)
            {
                System.Action once = onSuccess;
                // The one-shot list is cleared before invoking it, so a handler may subscribe for the
                // next success. If a handler throws, the persistent callbacks are skipped.
                onSuccess = null;
                once();
            }
            if (onPersistentSuccess != null)
            {
                onPersistentSuccess();
            }
        }

        protected void OnSuccess()
        {
            onError = null;
            if (onSuccess != null)
            {
                System.Action once = onSuccess;
                onSuccess = null;
                once();
            }
            if (onPersistentSuccess != null)
            {
                onPersistentSuccess();
            }
        }

        protected void OnError(int errorCode, string errorDescription)
        {
            if (onError == null)
            {
                return;
            }

            onError(errorCode, errorDescription);
            // Error callbacks are also one-shot. A second error with no new subscriber does
            // nothing.
            onError = null;
        }

        protected void CallError(int errorCode, string errorDescription)
        {
            OnError(errorCode, errorDescription);
        }
    }
}
