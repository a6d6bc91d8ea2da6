using System;

namespace BridaFen.Robocon.App.Services
{
    /// <summary>
    /// Signs the platform user in to the game server.
    /// </summary>
    public interface ILoginService
    {
        /// <summary>
        /// Whether the server has a gamer for this user; known after PreLogin.
        /// </summary>
        bool HasActiveUser { get; }

        /// <summary>
        /// Raised when Login has stored the gamer's models.
        /// </summary>
        event Action OnLogin;

        /// <summary>
        /// The callback gets the master data version and the URL to download it from.
        /// </summary>
        void PreLogin(Action<int, string> callback);

        void Login();

        /// <summary>
        /// Loads the account linked from another device and restarts with it.
        /// </summary>
        void LoadAccount();
    }
}
