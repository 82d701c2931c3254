using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.StandIn;
using Nebula.Login;
using Nebula.Mmo.Games;
using ServerClientCommon;

namespace Nebula.Example
{
    /// <summary>
    /// The host's server stand-ins on loopback: master, login, select-character and game. The master
    /// answers what the boot needs, built from the request and the addresses started here; the
    /// login server lets in any login whose password has a valid form, with a game ref made from
    /// the login, and answers the users online (its connections) and the credit methods; the
    /// select-character server keeps each game ref's characters in memory (a new account has none)
    /// and lists, creates, selects and deletes them as asked, and answers the social requests
    /// (Social). The game server answers only what a caller registers.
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
            Login.Answer((byte)LoginOperationCode.Login, LoginAnswer);
            Login.Answer((byte)LoginOperationCode.GetUserOnline, request => Reply(request, 127, Login.Connections));
            Login.Answer((byte)LoginOperationCode.InvokeMethod, InvokeMethod);
            var accounts = new Dictionary<string, Account>();
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetCharacters, request => Reply(request, 5, Find(accounts, request).Info()));
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.CreateCharacter, request => Find(accounts, request).Create(request));
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.SelectCharacter, request => Find(accounts, request).Select(request));
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.DeleteCharacter, request => Find(accounts, request).Delete(request));
            Social.Answer(SelectCharacter, () => { lock (accounts) return accounts.SelectMany(a => a.Value.All(a.Key)).ToList(); });
        }

        private static OperationResponse LoginAnswer(OperationRequest request)
        {
            var login = (string)request.Parameters[(byte)ParameterCode.Login];
            var password = (string)request.Parameters[(byte)ParameterCode.Password];
            var form = new LoginTextUtilities();
            LoginReturnCode code = !form.IsPasswordLengthValid(password) ? LoginReturnCode.ERR_INVALID_PASSWORD_LENGTH
                : !form.IsPasswordCharactersValid(password) ? LoginReturnCode.ERR_INVALID_PASSWORD_CHAR : LoginReturnCode.OK;
            return new OperationResponse { Parameters = new ParameterDictionary {
                { 148, (int)code }, { 144, login }, { 149, "ref-" + login }, { 135, (byte)LoginMethod.server } } };
        }

        private static Account Find(Dictionary<string, Account> accounts, OperationRequest request)
        {
            var gameRef = (string)request.Parameters[(byte)ParameterCode.GameRef];
            lock (accounts)
            {
                if (!accounts.TryGetValue(gameRef, out var account)) accounts[gameRef] = account = new Account();
                return account;
            }
        }

        /// <summary>One account's characters on the select-character server and the selected one.</summary>
        private class Account
        {
            private readonly List<Hashtable> characters = new List<Hashtable>();
            private string selected = string.Empty;
            private int made;

            public Hashtable Info()
            {
                lock (characters) return new Hashtable { { "selectedCharacterId", selected }, { "characters", characters.Cast<object>().ToArray() } };
            }

            /// <summary>Copies of the characters, each with the account's game ref.</summary>
            public IEnumerable<Hashtable> All(string gameRef)
            {
                lock (characters) return characters.Select(c => new Hashtable { { "gameRef", gameRef }, { "characterId", c["characterId"] }, { "name", c["name"] },
                    { "race", c["race"] }, { "workshop", c["workshop"] }, { "exp", c["exp"] } }).ToList();
            }

            private Hashtable Character(OperationRequest request)
            {
                var id = (string)request.Parameters[(byte)ParameterCode.CharacterId];
                return characters.FirstOrDefault(c => (string)c["characterId"] == id);
            }

            /// <summary>A name already taken is refused with the name; the new character becomes the selected one.</summary>
            public OperationResponse Create(OperationRequest request)
            {
                var name = (string)request.Parameters[(byte)ParameterCode.Name];
                lock (characters)
                {
                    if (characters.Any(c => (string)c["name"] == name)) return new OperationResponse { ReturnCode = (short)ReturnCode.DuplicateName, DebugMessage = name };
                    selected = "character" + ++made;
                    characters.Add(new Hashtable { { "characterId", selected }, { "name", name }, { "race", request.Parameters[(byte)ParameterCode.Race] },
                        { "workshop", request.Parameters[(byte)ParameterCode.Workshop] }, { "exp", 0 }, { "icon", request.Parameters[(byte)ParameterCode.Icon] } });
                }
                var response = Reply(request, 5, Info());
                response.Parameters[150] = name;
                return response;
            }

            public OperationResponse Select(OperationRequest request)
            {
                lock (characters)
                {
                    var character = Character(request);
                    if (character == null) return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = "no such character" };
                    selected = (string)character["characterId"];
                }
                return Reply(request, 5, Info());
            }

            /// <summary>Deleting the selected character selects the first one left.</summary>
            public OperationResponse Delete(OperationRequest request)
            {
                lock (characters)
                {
                    var character = Character(request);
                    if (character == null) return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = "no such character" };
                    characters.Remove(character);
                    if ((string)character["characterId"] == selected) selected = characters.Count > 0 ? (string)characters[0]["characterId"] : string.Empty;
                }
                return Reply(request, 5, Info());
            }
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
