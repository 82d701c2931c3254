/*
 * Builds a ClientServerCollection from the server list reply and hands it to the engine. After an
 * Ok return code, each Hashtable value in parameter 1 is parsed into a ServerInfo, and values of
 * other types are skipped. A failed code or a missing table is logged, and nothing reaches the
 * engine.
 */
using System.Collections;
using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using Nebula.Client.Servers;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.Master
{
	public class GetServerListOperation : BaseOperationHandler
	{
		

		public GetServerListOperation()
		{
			
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{

		    if (response.ReturnCode != (short)Common.ReturnCode.Ok)
		    {
		        UnityEngine.Debug.LogErrorFormat("error, return code = {0}, debug message = {1}", (Common.ReturnCode)response.ReturnCode, response.DebugMessage);
		        return;
		    }

		    var hash = response.Parameters[(byte)1] as Hashtable;

			if (hash == null)
			{
				UnityEngine.Debug.LogError("server list null");
				return;
			}
			
			ClientServerCollection collection = new ClientServerCollection();

			

			foreach (DictionaryEntry pair in hash)
			{
				Hashtable info = pair.Value as Hashtable;

				if (info == null)
					continue;

				ServerClientCommon.ServerInfo serverInfo = new ServerClientCommon.ServerInfo();

				serverInfo.ParseInfo(info);

				collection.Add(serverInfo);
			}

			// A table with no usable entries still reaches the engine, as an empty collection.
			game.Engine.OnServersReceived(collection);
		}

		

		
	}

    
}
