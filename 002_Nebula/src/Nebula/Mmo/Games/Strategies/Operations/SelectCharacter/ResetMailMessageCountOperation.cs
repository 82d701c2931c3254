using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to resetting the new-mail count once the mail box is read: no new mail is left, and
	/// the badge follows.
	/// </summary>
	public class ResetMailMessageCountOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response))
			{
				Nebula.Events.EvtNewMailMessageCountChanged(0);
			}
		}
	}
}
