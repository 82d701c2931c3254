/*
 * Handles a news reply. After the base handler runs, a return code other than Ok is logged with
 * its debug message and handling stops.
 */
using System.Collections;
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using Nebula.Client.News;
using Nebula.Login;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.Master
{
	public class GetNewsOperation : BaseOperationHandler
	{

		public GetNewsOperation()
		{
			
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
		    // The base handler runs before the return code check, so it sees failed replies too.
		    base.Handle(game, response);

		    if (response.ReturnCode != (short)Common.ReturnCode.Ok)
		    {
		        Debug.LogErrorFormat("error, return code = {0}, debug message = {1}", (Common.ReturnCode)response.ReturnCode, response.DebugMessage);
		        return;
		    }

            var hash = response.Parameters[(byte)136] as Hashtable;
            
            
            
		}

		

		
	}

   
}
