using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply telling whether the selected character is a candidate (param 148); the election
	/// view shows or hides its register button again.
	/// </summary>
	public class CheckCandidateOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (CheckSuccess(game, response))
			{
				GameData.instance.election.myElectionStatus.candidate = (bool)response.Parameters[(byte)148];
				Nebula.Events.EvtElectionInfoUpdated();
			}
		}
	}
}
