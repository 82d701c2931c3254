/*
 * Connected-state strategy for the game server. It takes its operation and event handling from
 * NebulaGameWorldEnteredStrategy and changes only the reported State and the peer status handling.
 */
using Nebula;
using UnityEngine;
using ExitGames.Client.Photon;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;

namespace Nebula.Mmo.Games.Strategies
{
    public class NebulaGameConnectedStrategy : NebulaGameWorldEnteredStrategy
    {
        public NebulaGameConnectedStrategy()
        {
        }

        public override GameState State
        {
            get { return (GameState.NebulaGameConnected); }
        }

        /// <summary>
        /// The base is not called, so the inherited status handling is fully replaced here.
        /// </summary>
        public override void OnPeerStatusChanged(BaseGame game, StatusCode statusCode)
        {
            // Connect sets NebulaGameConnected again, and each of the five disconnect codes moves
            // to NebulaGameDisconnected. Any other status code is only logged and leaves the
            // strategy unchanged.
            switch (statusCode)
            {
                case StatusCode.Connect:
                    {
                        game.SetStrategy(GameState.NebulaGameConnected);
                        break;
                    }
                case StatusCode.TimeoutDisconnect:
                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.DisconnectByServerLogic:
                case StatusCode.Disconnect:
                    {
                        game.SetStrategy(GameState.NebulaGameDisconnected);
                        break;
                    }
                default:
                    Debug.LogFormat("Unhandled game peer status code {0}", statusCode);
                    break;
            }
        }
    }
}
