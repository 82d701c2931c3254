using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply telling whether the selected character has voted (param 148); the candidates show or
	/// hide their vote buttons again.
	/// </summary>
	public class CheckVotedOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response))
			{
				GameData.instance.election.myElectionStatus.voted = (bool)response.Parameters[(byte)148];
				Nebula.Events.EvtCandidatesUpdated();
			}
		}
	}
}
