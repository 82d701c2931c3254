/*
 * Handles the detach response by casting the game to NetworkGame and calling OnCameraDetached. The
 * response parameters are never read.
 */
using ExitGames.Client.Photon;

using Nebula;
using Nebula.UI;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
    public class DetachInterestAreaOperation: BaseOperationHandler
    {
        public DetachInterestAreaOperation()
        {

        }

        public override void Handle(Nebula.Mmo.Games.BaseGame game, ExitGames.Client.Photon.OperationResponse response)
        {
            // Only the game is passed on, because detaching needs no data from the server reply.
            HandleEventInterestAreaDetached((NetworkGame)game);
        }

        void HandleEventInterestAreaDetached(NetworkGame game)
        {
            game.OnCameraDetached();
        }
    }
}
