using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply with the candidates for commander of the player's race (param 136).
	/// </summary>
	public class GetCandidatesOperation : BaseOperationHandler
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
				GameData.instance.candidates.ParseInfo(hash);
				Nebula.Events.EvtCandidatesUpdated();
			}
		}
	}
}
