using ExitGames.Client.Photon;
using Common;
using Nebula.Client;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to moving items from the bank to the station, and to the other bank operations
	/// (removing bank items, buying bank slots): the bank (param 136) replaces the client's, and the
	/// station hold, when the reply carries the station's table (param Info), the station's.
	/// </summary>
	public class MoveFromBankToStationOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				return;
			}
			var hash = response.Parameters[(byte)136] as Hashtable;
			if (hash != null)
			{
				GameData.instance.bank.SetFromBank(hash);
				UnityEvents.EvtBankUpdated();
			}
			var station = response.Parameters[(byte)ParameterCode.Info] as Hashtable;
			if (station != null)
			{
				GameData.instance.station.LoadInfo(station);
				Nebula.Events.EvtStationUpdated();
			}
		}
	}
}
