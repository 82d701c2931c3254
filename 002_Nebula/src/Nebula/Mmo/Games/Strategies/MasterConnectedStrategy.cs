/*
 * Strategy for the MasterConnected state. It registers handlers for the server list, server
 * version and news operations, and watches peer status so that a disconnect moves the game to
 * MasterDisconnected.
 */
using Nebula;
using Nebula.Client;
using UnityEngine;
using Nebula.Mmo.Games.Strategies.Operations.Master;
using Common;
using ExitGames.Client.Photon;
using Nebula.Client.Games.PlayerStates;

namespace Nebula.Mmo.Games.Strategies
{
    public class MasterConnectedStrategy : DefaultStrategy
    {
        public MasterConnectedStrategy()
		{
            AddOperationHandler((byte)MasterServerOperationCode.GetServerList, new GetServerListOperation());
            AddOperationHandler((byte)MasterServerOperationCode.GetServerVersion, new GetServerVersionOperation());
            AddOperationHandler((byte)MasterServerOperationCode.GetNews, new GetNewsOperation());
		}

        public override GameState State
        {
            get { return (GameState.MasterConnected); }
        }

        public override void OnPeerStatusChanged(BaseGame game, StatusCode statusCode)
        {
            // The base handling runs first, and only then may the strategy be switched.
            base.OnPeerStatusChanged(game, statusCode);
            // All five disconnect codes, including timeout and the server-side variants, lead to
            // MasterDisconnected; any other status leaves the current strategy in place.
            switch (statusCode)
            {
                case StatusCode.TimeoutDisconnect:
                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.DisconnectByServerLogic:
                case StatusCode.Disconnect:
                    {
                        game.SetStrategy(GameState.MasterDisconnected);
                        break;
                    }
            }
        }
    }
}
