/*
 * Wraps the master server connection, which starts in MasterDisconnected because that strategy is
 * passed last. When the state changes to MasterConnected, it asks for the server list and the
 * server version.
 */
using System.Collections.Generic;
using Nebula.Mmo.Games.Strategies;

namespace Nebula.Mmo.Games
{
    /// <summary>
    /// The master server connection: once connected it asks for the server list and the server
    /// version.
    /// </summary>
    public class MasterGame : BaseGame
    {
        public MasterGame(MmoEngine engine)
            : base(engine, new MasterConnectedStrategy(), new MasterDisconnectedStrategy())
        {
        }

        public override GameType GameType
        {
            get { return GameType.Master; }
        }

        public override GameState ConnectedState
        {
            get { return GameState.MasterConnected; }
        }

        public override GameState DisconnectedState
        {
            get { return GameState.MasterDisconnected; }
        }

        /// <summary>
        /// SetStrategy calls this only when the state really changes, so the two requests go once
        /// per connection, not once per SetStrategy call.
        /// </summary>
        protected override void OnStateChanged(GameState oldState, GameState newState)
        {
            if (newState == GameState.MasterConnected)
            {
                // Both requests carry no parameters; the strategy of the current state handles
                // their replies.
                SendOperation((byte)MasterServerOperationCode.GetServerList, new Dictionary<byte, object>());
                SendOperation((byte)MasterServerOperationCode.GetServerVersion, new Dictionary<byte, object>());
            }
        }
    }
}
