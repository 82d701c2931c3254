using ExitGames.Client.Photon;
using ExitGames.Client.Photon.StandIn;
using Common;
using Nebula.Mmo.Games;
using ServerClientCommon;

namespace Nebula.Example
{
    /// <summary>
    /// The host's server stand-ins on loopback: master, login, select-character and game. The master
    /// answers what the boot needs, built from the request and the addresses started here; the
    /// login server answers the users online (its connections) and the credit methods; the other
    /// servers answer only what a caller registers.
    /// </summary>
    public static class Servers
    {
        public const string MasterAddress = "127.0.0.1:5105";
        public const string LoginAddress = "127.0.0.1:5106";
        public const string SelectCharacterAddress = "127.0.0.1:5107";
        public const string GameAddress = "127.0.0.1:5108";
        public const string Version = "1.0.0";

        public static ServerStandIn Master { get; private set; }
        public static ServerStandIn Login { get; private set; }
        public static ServerStandIn SelectCharacter { get; private set; }
        public static ServerStandIn Game { get; private set; }

        public static void Start()
        {
            ServerStandIn.StopAll();
            Master = ServerStandIn.Start(MasterAddress);
            Login = ServerStandIn.Start(LoginAddress);
            SelectCharacter = ServerStandIn.Start(SelectCharacterAddress);
            Game = ServerStandIn.Start(GameAddress);
            Master.Answer((byte)MasterServerOperationCode.GetServerList, request => Reply(request, 1, ServerList()));
            Master.Answer((byte)MasterServerOperationCode.GetServerVersion, request => Reply(request, 136, Version));
            Login.Answer((byte)LoginOperationCode.GetUserOnline, request => Reply(request, 127, Login.Connections));
            Login.Answer((byte)LoginOperationCode.InvokeMethod, InvokeMethod);
        }

        /// <summary>
        /// The login server's methods: GetNebulaCredits answers the web backend's balance for the game
        /// ref; AddNebulaCredits adds nothing here and answers false.
        /// </summary>
        private static OperationResponse InvokeMethod(OperationRequest request)
        {
            string method = (string)request.Parameters[(byte)ParameterCode.Method];
            var arguments = (object[])request.Parameters[(byte)ParameterCode.Parameters];
            object result = false;
            if (method == "GetNebulaCredits")
            {
                string credits;
                if (!Web.Backend.Credits.TryGetValue((string)arguments[0], out credits)) credits = Web.Backend.Credits["default"];
                result = int.Parse(credits);
            }
            return new OperationResponse { Parameters = new ParameterDictionary { { (byte)ParameterCode.Method, method }, { 146, result } } };
        }

        public static OperationResponse Reply(OperationRequest request, byte key, object value)
        {
            return new OperationResponse { OperationCode = request.OperationCode, Parameters = new ParameterDictionary { { key, value } } };
        }

        private static Hashtable ServerList()
        {
            var list = new Hashtable();
            list["login"] = Server("login", ServerType.Login, LoginAddress, "Login");
            list["select_character"] = Server("select_character", ServerType.SelectCharacter, SelectCharacterAddress, "SelectCharacter");
            list["game"] = Server("game", ServerType.Game, GameAddress, "Game");
            return list;
        }

        private static Hashtable Server(string id, ServerType type, string address, string application)
        {
            string[] parts = address.Split(':');
            return new Hashtable { { "id", id }, { "type", type.ToString() }, { "ip", parts[0] }, { "port", int.Parse(parts[1]) }, { "application", application } };
        }
    }
}
