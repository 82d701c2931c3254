/*
 * Copies the PvP store's offers from a successful reply into the shared game data and announces
 * them.
 */
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
	/// <summary>
	/// Reply with the PvP store's offers (param 136).
	/// </summary>
	public class GetPvpStoreOperation : BaseOperationHandler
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
				// The announcement goes through UnityEvents, not Nebula.Events as in the player
				// store reply.
				GameData.instance.pvpStore.ParseInfo(hash);
				UnityEvents.EvtPvpStoreReceived();
			}
		}
	}
}
