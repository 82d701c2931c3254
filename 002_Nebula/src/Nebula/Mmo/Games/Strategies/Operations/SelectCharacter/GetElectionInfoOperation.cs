using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply with the phase and deadlines of the commander election (param 136).
	/// </summary>
	public class GetElectionInfoOperation : BaseOperationHandler
	{
		public override void Handle(BaseGame game, OperationResponse response)
		{
			if (!CheckSuccess(game, response))
			{
				return;
			}
			var hash = response.Parameters[(byte)136] as Hashtable;
			if (hash != null)
			{
				GameData.instance.election.ParseInfo(hash);
				Nebula.Events.EvtElectionInfoUpdated();
			}
		}
	}
}
