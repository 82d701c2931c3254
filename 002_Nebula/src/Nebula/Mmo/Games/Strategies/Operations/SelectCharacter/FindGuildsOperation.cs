using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to the coalition search: the coalitions found (param 136, coalition id -> table)
	/// become the search result and the search views are told.
	/// </summary>
	public class FindGuildsOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			var hash = CheckSuccess(game, response) ? response.Parameters[(byte)136] as Hashtable : null;
			if (hash != null)
			{
				game.Engine.GameData.foundedGuilds.ParseInfo(hash);
				Nebula.Events.EvtFindGuildsReceived();
			}
		}
	}
}
