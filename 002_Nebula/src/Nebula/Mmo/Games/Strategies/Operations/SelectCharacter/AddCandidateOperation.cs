using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply to registering as a candidate: on success (param 148) the character is a candidate
	/// and the candidates are asked for again.
	/// </summary>
	public class AddCandidateOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response) && (bool)response.Parameters[(byte)148])
			{
				GameData.instance.election.myElectionStatus.candidate = true;
				Nebula.Events.EvtElectionInfoUpdated();
				SelectCharacterGame.Instance().GetCandidates();
			}
		}
	}
}
