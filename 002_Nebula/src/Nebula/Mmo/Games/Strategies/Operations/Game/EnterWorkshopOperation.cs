/*
 * Handles the workshop-entry response by writing a log line with the id taken from the response.
 * The helpers read single parameters from the response and cast them: ItemId reads ZoneId as a
 * string, and Info reads Info as a Photon Hashtable.
 */
using Common;

using Nebula.Client.Inventory;
using Nebula.UI;

using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
    public class EnterWorkshopOperation : BaseOperationHandler
    {
        public EnterWorkshopOperation()
        {

        }

        public override void Handle(Nebula.Mmo.Games.BaseGame game, ExitGames.Client.Photon.OperationResponse response)
        {
            HandleOperation((NetworkGame)game, response);
        }
        void HandleOperation(NetworkGame game, ExitGames.Client.Photon.OperationResponse response)
        {
            Debug.Log("item {0} workshop entered response".f(ItemId(response)));
        }

        string ItemId(ExitGames.Client.Photon.OperationResponse response)
        {
            // The value logged as the item id comes from the ZoneId key, not an item key, so the
            // server must place the item's id there.
            string id = (string)response.Parameters[ParameterCode.ZoneId.toByte()];
            return id;
        }

        ExitGames.Client.Photon.Hashtable Info(ExitGames.Client.Photon.OperationResponse response)
        {
            ExitGames.Client.Photon.Hashtable info = (ExitGames.Client.Photon.Hashtable)response.Parameters[ParameterCode.Info.toByte()];
            return info;
        }
    }
}
