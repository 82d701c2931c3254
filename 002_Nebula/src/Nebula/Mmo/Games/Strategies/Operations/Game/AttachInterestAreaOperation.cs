/*
 * Handles the attach response by reading a priority byte and a zone id from the response
 * parameters. It passes both to NetworkGame.OnCameraAttached, which makes that game instance own
 * the follow-up.
 */
using ExitGames.Client.Photon;

using Nebula;
using Nebula.UI;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
    public class AttachInterestAreaOperation: BaseOperationHandler
    {
        public AttachInterestAreaOperation()
        {

        }

        public override void Handle(Nebula.Mmo.Games.BaseGame game, ExitGames.Client.Photon.OperationResponse response)
        {
            HandleEventInterestAreaAttached((NetworkGame)game, response.Parameters);
        }

        void HandleEventInterestAreaAttached(NetworkGame game, System.Collections.IDictionary eventData)
        {
            // Unboxing to byte throws if the JobPriority value is absent or is not a byte, while
            // the string cast passes null through.
            byte selfOperationRang = (byte)eventData[(byte)Common.ParameterCode.JobPriority];
            string newZoneId = (string)eventData[(byte)Common.ParameterCode.ZoneId];
            game.OnCameraAttached(newZoneId, selfOperationRang);
        }
    }
}
