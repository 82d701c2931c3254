using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to asking for the friends: the friends (param 136, game reference id -> table)
	/// replace the list, as the friends-updated event does.
	/// </summary>
	public class GetFriendsOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			var hash = CheckSuccess(game, response) ? response.Parameters[(byte)136] as Hashtable : null;
			if (hash != null)
			{
				game.Engine.GameData.friends.ParseInfo(hash);
				Nebula.Events.EvtFriendsUpdated();
			}
		}
	}
}
