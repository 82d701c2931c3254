using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to a coalition action (join request, open/close, kick, admiral): the coalition is
	/// asked again, and that reply refreshes the coalition views.
	/// </summary>
	public class GuildChangeOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response))
			{
				SelectCharacterGame.Instance().GetGuild(0);
			}
		}
	}
}
