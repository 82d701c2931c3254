/*
 * Copies the races' points from a successful reply into the shared game data and announces them.
 */
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply with the points of the races (param 136).
	/// </summary>
	public class GetRaceStatsOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				return;
			}
			// If parameter 136 is missing or not a table, the previous points stay and nothing is
			// announced.
			var hash = response.Parameters[(byte)136] as Hashtable;
			if (hash != null)
			{
				GameData.instance.raceStats.ParseInfo(hash);
				Nebula.Events.EvtRaceStatsReceived();
			}
		}
	}
}
