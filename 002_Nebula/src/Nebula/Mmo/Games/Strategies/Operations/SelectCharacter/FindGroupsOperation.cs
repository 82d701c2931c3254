using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to the group search: the groups found (param 136, group id -> table) become the
	/// search result and the search view is told.
	/// </summary>
	public class FindGroupsOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			var hash = CheckSuccess(game, response) ? response.Parameters[(byte)136] as Hashtable : null;
			if (hash != null)
			{
				game.Engine.GameData.foundedGroups.ParseInfo(hash);
				Nebula.Events.EvtSearchGroupResultUpdated();
			}
		}
	}
}
