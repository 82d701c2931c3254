using Nebula.Login;
using Nebula.Mmo.Games.Strategies;

namespace Nebula.Mmo.Games
{
    /// <summary>
    /// The login server connection; it keeps the user that logged in.
    /// </summary>
    public class LoginGame : BaseGame
    {
        public LoginGame(MmoEngine engine)
            : base(engine, new LoginConnectedStrategy(), new LoginDisconnectedStrategy())
        {
        }

        public static LoginGame Instance()
        {
            return MmoEngine.Get.LoginGame;
        }

        public override GameType GameType
        {
            get { return GameType.Login; }
        }

        public override GameState ConnectedState
        {
            get { return GameState.LoginConnected; }
        }

        public override GameState DisconnectedState
        {
            get { return GameState.LoginDisconnected; }
        }

        /// <summary>The user of the last successful login, or null.</summary>
        public LoggedUser loggedUser { get; set; }

        public string login
        {
            get { return loggedUser != null ? loggedUser.login : string.Empty; }
        }

        /// <summary>The game reference of the logged user, which the character requests carry.</summary>
        public string GameRefId
        {
            get { return loggedUser != null ? loggedUser.gameRef : string.Empty; }
        }
    }
}
