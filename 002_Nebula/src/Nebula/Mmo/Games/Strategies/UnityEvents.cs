using System;
using System.Collections.Generic;
using Nebula.Client.Notifications;
using Nebula.Login;
using ServerClientCommon;

namespace Nebula.Mmo.Games.Strategies
{
    /// <summary>
    /// Events of the server replies that the views listen to; each Evt method raises its event.
    /// </summary>
    public static class UnityEvents
    {
        public static event Action<LoggedUser, LoginReturnCode> LoginResponse;
        public static event Action<LoginReturnCode, string, string> UserRegistered;
        public static event Action<LoginReturnCode> UserRecoverResponse;
        public static event Action<bool> AuctionPurchaseStatus;
        public static event Action<List<Notification>> NewNotifications;

        public static void EvtLoginResponse(LoggedUser user, LoginReturnCode code)
        {
            if (LoginResponse != null) LoginResponse(user, code);
        }

        public static void EvtUserRegistered(LoginReturnCode code, string login, string gameRef)
        {
            if (UserRegistered != null) UserRegistered(code, login, gameRef);
        }

        public static void EvtUserRecoverResponse(LoginReturnCode code)
        {
            if (UserRecoverResponse != null) UserRecoverResponse(code);
        }

        public static void EvtAuctionPurchaseStatus(bool status)
        {
            if (AuctionPurchaseStatus != null) AuctionPurchaseStatus(status);
        }

        public static void EvtNewNotifications(List<Notification> notifications)
        {
            if (NewNotifications != null) NewNotifications(notifications);
        }
    }
}
