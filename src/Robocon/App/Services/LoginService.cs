using System;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using BridaFen.Robocon.Domain.Networking.Requests;
using BridaFen.Robocon.Domain.Networking.Responses;
using BridaFen.Supernova.Client;

namespace BridaFen.Robocon.App.Services
{
    /// <summary>
    /// Signs in with the platform token through the game server. PreLogin tells whether the user
    /// has a gamer and which master data to load; Login stores the gamer's models. Errors are left
    /// to the server error handler.
    /// </summary>
    public class LoginService : ILoginService
    {
        public bool HasActiveUser { get; private set; }

        public event Action OnLogin;

        public void PreLogin(Action<int, string> callback)
        {
            var request = new PreLoginRequest();
            request.Token = Singleton<LCDService>.instance.Token;

            Singleton<RoboconSupernovaService>.instance.SupernovaPostRequest<SupernovaResponseData<PreLoginResponse>>(request.path, request, res =>
            {
                var preLogin = res.Result;
                if (preLogin == null)
                {
                    ServerErrorHandler.HandleAny("Pre-login answered without a result");
                    return;
                }

                HasActiveUser = preLogin.ActiveUser;
                if (callback != null)
                {
                    callback(preLogin.MasterDataVersion, preLogin.MasterDataUrl);
                }
            });
        }

        /// <summary>
        /// Makes a new gamer when the user has none.
        /// </summary>
        public void Login()
        {
            var request = new LoginRequest();
            request.Token = Singleton<LCDService>.instance.Token;

            Singleton<RoboconSupernovaService>.instance.SupernovaPostRequest<LoginResponse>(request.path, request, OnLoginResponse);
        }

        private void OnLoginResponse(LoginResponse res)
        {
            // GamerSync goes first: later sync responses merge into the stored one.
            Store(res.GamerSync);
            Store(res.Gamer);
            Store(res.CampaignProgress);
            Store(res.GamerProgressDaily);
            Store(res.EventStatus);
            Store(res.GamerGifts);
            Store(res.ArenaRegistration);
            Store(res.GamerEventProgress);

            HasActiveUser = true;
            if (OnLogin != null)
            {
                OnLogin();
            }
        }

        private static void Store<T>(T model) where T : class
        {
            if (model != null)
            {
                SuperNovaModelManager.Instance.Set<T>(model);
            }
        }

        public void LoadAccount()
        {
            Singleton<LCDService>.instance.LoadAccount(Singleton<StartupService>.instance.Restart);
        }
    }
}
