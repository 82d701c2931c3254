using Common;
using ExitGames.Client.Photon;
using Nebula.Client.PassiveBonuses;
using Nebula.UI;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
    /// <summary>
    /// Reply to an action of the player's ship (ExecAction): the Action parameter names it, the
    /// Result table holds its ErrorCode (an RPCErrorCode, shown in the log when not Ok) and what the
    /// action changed: "station" (the station's table, see ClientWorkhouseStation), "ship_model"
    /// (see ClientShipModel), "weapon" (see ClientShipWeapon), "passive_bonuses" (see
    /// PlayerPassiveBonuses), "prices" (see ItemPriceCollection). The ship's cargo comes by its
    /// own event.
    /// </summary>
    public class ExecActionOperation : BaseGenericOperation
    {
        public override void Handle(BaseGame game, OperationResponse response)
        {
            Hashtable result = Result(response);
            if (!CheckSuccess(game, response) || result == null)
            {
                return;
            }
            var error = (RPCErrorCode)result.GetValue<int>(ParameterCode.ErrorCode, (int)RPCErrorCode.Ok);
            if (error != RPCErrorCode.Ok)
            {
                Debug.LogFormat("action {0}: {1}", response.Parameters[(byte)ParameterCode.Action], error);
                string text = MainCanvas.Get.logView.formatter.FormatRPCError(error);
                if (!string.IsNullOrEmpty(text))
                {
                    MainCanvas.Get.logView.Add(text);
                }
                return;
            }
            var station = result["station"] as Hashtable;
            if (station != null)
            {
                GameData.instance.station.LoadInfo(station);
                Nebula.Events.EvtStationUpdated();
            }
            NetworkGame.OnShipModelUpdated((NetworkGame)game, result["ship_model"] as Hashtable);
            GameData.instance.ship.Weapon.ParseInfo(result["weapon"] as Hashtable);
            var bonuses = result["passive_bonuses"] as Hashtable;
            if (bonuses != null)
            {
                UnityEvents.EvtPlayerPassiveBonusesReceived(new PlayerPassiveBonuses(bonuses));
            }
            var prices = result["prices"] as object[];
            if (prices != null)
            {
                GameData.instance.itemPriceCollection.ParseInfo(prices);
            }
        }
    }
}
