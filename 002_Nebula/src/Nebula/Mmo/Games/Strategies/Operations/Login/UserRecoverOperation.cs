using ExitGames.Client.Photon;
using Common;
using ServerClientCommon;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Login
{
	public class UserRecoverOperation : BaseOperationHandler
	{
		public UserRecoverOperation()
		{
			
		}

		public override void Handle(BaseGame game, ExitGames.Client.Photon.OperationResponse response)
		{
		    // Only successful replies raise the event, carrying the login code from parameter LoginReturnCode.
		    if (CheckSuccess(game, response))
		    {
                var code = (LoginReturnCode)(int)response.Parameters[(byte)ParameterCode.LoginReturnCode];
                UnityEvents.EvtUserRecoverResponse(code);
		    }
		}
	}
}
