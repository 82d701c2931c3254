using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to a vote: on success (param 148) the character has voted and the candidates, with
	/// their voices, are asked for again.
	/// </summary>
	public class VoteOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response) && (bool)response.Parameters[(byte)148])
			{
				GameData.instance.election.myElectionStatus.voted = true;
				SelectCharacterGame.Instance().GetCandidates();
			}
		}
	}
}
