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
		    // Only successful replies raise the event, and the login code from 148 is passed on
		    // unchanged.
		    if (CheckSuccess(game, response))
			{
                var code = (LoginReturnCode)(int)response.Parameters[(byte)148];
                string login = (string)response.Parameters[(byte)144];
			    string gameRef = (string) response.Parameters[(byte)149];
                UnityEvents.EvtUserRegistered(code, login, gameRef);
			}
		}
	}
}
