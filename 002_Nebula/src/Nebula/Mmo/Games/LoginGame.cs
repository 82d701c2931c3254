/*
 * Wraps the login server connection. The base class gets a connected and a disconnected strategy
 * and starts in the last one, so a new LoginGame stays in LoginDisconnected until its peer
 * connects. The static Operations class builds each request's parameters, keyed by ParameterCode,
 * and sends them through the engine's LoginGame. The engine and its login game must therefore
 * exist before any request is made. loggedUser is set from outside this class; login and GameRefId
 * read it and give an empty string while it is null.
 */
using System.Collections.Generic;
using Common;
using Nebula.Login;
using Nebula.Mmo.Games.Strategies;

namespace Nebula.Mmo.Games
{
    /// <summary>
    /// The login server connection; it keeps the user that logged in.
    /// </summary>
    public class LoginGame : BaseGame
    {
        /// <summary>
        /// Order matters: BaseGame takes the last strategy as its starting state.
        /// </summary>
        public LoginGame(MmoEngine engine)
            : base(engine, new LoginConnectedStrategy(), new LoginDisconnectedStrategy())
        {
        }

        /// <summary>
        /// Every Operations method sends through this instance, so it must not be null when they
        /// are called.
        /// </summary>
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

        /// <summary>
        /// Gives an empty string rather than null before a login, so callers can compare or send it
        /// directly.
        /// </summary>
        public string login
        {
            get { return loggedUser != null ? loggedUser.login : string.Empty; }
        }

        /// <summary>The game reference of the logged user, which the character requests carry.</summary>
        public string GameRefId
        {
            get { return loggedUser != null ? loggedUser.gameRef : string.Empty; }
        }

        /// <summary>The requests of the login server.</summary>
        public static class Operations
        {
            public static void Login(string login, string password)
            {
                Send(LoginOperationCode.Login, new Dictionary<byte, object> { { (byte)ParameterCode.Login, login }, { (byte)ParameterCode.Password, password } });
            }

            /// <summary>
            /// All five parameters are sent even when the social network ids are empty.
            /// </summary>
            public static void RegisterUser(string login, string password, string email, string facebookId, string vkontakteId)
            {
                Send(LoginOperationCode.RegisterUser, new Dictionary<byte, object> {
                    { (byte)ParameterCode.Login, login }, { (byte)ParameterCode.Password, password }, { (byte)ParameterCode.Email, email },
                    { (byte)ParameterCode.FacebookId, facebookId }, { (byte)ParameterCode.VkontakteId, vkontakteId } });
            }

            public static void RecoverUser(string email, string language)
            {
                Send(LoginOperationCode.RecoverUser, new Dictionary<byte, object> { { (byte)ParameterCode.Email, email }, { (byte)ParameterCode.Language, language } });
            }

            public static void GetUsersOnline()
            {
                Send(LoginOperationCode.GetUserOnline, new Dictionary<byte, object>());
            }

            /// <summary>Calls a method of the login server by name (e.g. GetNebulaCredits); the reply names the method again.</summary>
            public static void InvokeMethod(string method, params object[] arguments)
            {
                // The arguments go as one array under Parameters, so the call takes any number of
                // them, including none.
                Send(LoginOperationCode.InvokeMethod, new Dictionary<byte, object> { { (byte)ParameterCode.Method, method }, { (byte)ParameterCode.Parameters, arguments } });
            }

            /// <summary>
            /// BaseGame.SendOperation passes true to OpCustom, so each login request goes as
            /// reliable.
            /// </summary>
            private static void Send(LoginOperationCode code, Dictionary<byte, object> parameters)
            {
                Instance().SendOperation((byte)code, parameters);
            }
        }
    }
}
