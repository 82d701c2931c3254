using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to inviting or removing a friend: the friends are asked again, and that reply
	/// refreshes the friend list.
	/// </summary>
	public class FriendChangeOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response))
			{
				SelectCharacterGame.Instance().GetFriends();
			}
		}
	}
}
