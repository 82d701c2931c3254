using Nebula.Mmo.Games.Strategies;

namespace Nebula.Mmo.Games
{
    /// <summary>
    /// The game server connection of the world.
    /// </summary>
    public class NetworkGame : BaseGame
    {
        public NetworkGame(MmoEngine engine)
            : base(engine, new NebulaGameConnectedStrategy(), new NebulaGameDisconnectedStrategy())
        {
        }

        public static NetworkGame Instance()
        {
            return MmoEngine.Get.NebulaGame;
        }

        public override GameType GameType
        {
            get { return GameType.Game; }
        }

        public override GameState ConnectedState
        {
            get { return GameState.NebulaGameConnected; }
        }

        public override GameState DisconnectedState
        {
            get { return GameState.NebulaGameDisconnected; }
        }
    }
}
