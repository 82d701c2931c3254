/*
 * Strategy for the LoginConnected state. It registers a handler for each of five
 * LoginOperationCode values and takes everything else from DefaultStrategy.
 */
using Nebula;
using UnityEngine;
using Nebula.Client;
using Nebula.Mmo.Games.Strategies.Operations.Login;

namespace Nebula.Mmo.Games.Strategies
{
    public class LoginConnectedStrategy : DefaultStrategy
    {
        public LoginConnectedStrategy()
		{
            // Handlers are keyed by the operation code cast to byte, so each response is routed by
            // its code.
            AddOperationHandler((byte)LoginOperationCode.Login, new LoginOperation());
            AddOperationHandler((byte)LoginOperationCode.GetUserOnline, new GetUsersOnlineOperation());
            AddOperationHandler((byte)LoginOperationCode.RegisterUser, new RegisterUserOperation());
            AddOperationHandler((byte)LoginOperationCode.RecoverUser, new UserRecoverOperation());
            AddOperationHandler((byte)LoginOperationCode.InvokeMethod, new InvokeMethodOperation());
		}

        public override GameState State
        {
            get { return (GameState.LoginConnected); }
        }
        
    }
}
