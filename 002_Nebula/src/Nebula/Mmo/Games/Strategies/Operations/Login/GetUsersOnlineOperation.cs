/*
 * Runs the base handler first. A reply other than Ok logs its return code and stops. An Ok reply's
 * integer under parameter 127 is raised as the users-online event.
 */
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using Nebula.Login;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Login
{
	public class GetUsersOnlineOperation : BaseOperationHandler
	{
		public GetUsersOnlineOperation()
		{
			
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
		    base.Handle(game, response);

		    if (response.ReturnCode != (short) ReturnCode.Ok)
		    {
                Debug.LogErrorFormat("GetUsersOnlineOperation error, return code = {0}", (ReturnCode)response.ReturnCode);
                return;
		    }

            var usersOnline = (int)response.Parameters[(byte)127];
		    Nebula.Events.EvtUsersOnlineReceived(usersOnline);
		}
	}

}
