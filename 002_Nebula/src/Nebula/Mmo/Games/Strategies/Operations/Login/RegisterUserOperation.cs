using ExitGames.Client.Photon;
using Common;
using ServerClientCommon;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Login
{
	public class RegisterUserOperation : BaseOperationHandler
	{
		public RegisterUserOperation()
		{
			
		}



		public override void Handle(BaseGame game, ExitGames.Client.Photon.OperationResponse response)
		{
		    // Only successful replies raise the event, and the login code from LoginReturnCode is passed on
		    // unchanged.
		    if (CheckSuccess(game, response))
			{
                var code = (LoginReturnCode)(int)response.Parameters[(byte)ParameterCode.LoginReturnCode];
                string login = (string)response.Parameters[(byte)ParameterCode.Login];
			    string gameRef = (string) response.Parameters[(byte)ParameterCode.GameRef];
                UnityEvents.EvtUserRegistered(code, login, gameRef);
			}
		}
	}
}
