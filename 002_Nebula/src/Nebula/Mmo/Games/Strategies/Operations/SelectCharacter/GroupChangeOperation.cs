using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to a group action (invite, ask to join, kick, leader, open/close, leave): the
	/// player's group as the server holds it after the action (param 136, empty when the player
	/// is in none) replaces the group, as the group update event does.
	/// </summary>
	public class GroupChangeOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			var hash = CheckSuccess(game, response) ? response.Parameters[(byte)136] as Hashtable : null;
			if (hash != null)
			{
				game.Engine.GameData.group.ParseInfo(hash);
				Nebula.Events.EvtCooperativeGroupUpdated(game.Engine.GameData.group);
			}
		}
	}
}
