using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.StandIn;
using Nebula.Login;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;
using ServerClientCommon;

namespace Nebula.Example
{
    /// <summary>
    /// The host's server stand-ins on loopback: master, login, select-character and game. The master
    /// answers what the boot needs, built from the request and the addresses started here; the
    /// login server lets in any login whose password has a valid form, with a game ref made from
    /// the login, registers new logins (kept with password and e-mail) and recovers them by e-mail,
    /// and answers the users online (its connections) and the credit methods; the
    /// select-character server keeps each game ref's characters (a new account has none) and lists,
    /// creates, selects and deletes them as asked, and answers the social requests (Social), the trade (Holds) and the race requests (Races); the
    /// game server answers the world's requests from the pilot they name (the characters and worlds
    /// below); what each character holds is kept and changed by Holds.
    /// </summary>
    public static partial class Servers
    {
        public const string MasterAddress = "127.0.0.1:5105";
        public const string LoginAddress = "127.0.0.1:5106";
        public const string SelectCharacterAddress = "127.0.0.1:5107";
        public const string GameAddress = "127.0.0.1:5108";
        public const string Version = "1.0.0";
        public const string GameServerId = "game";

        public static ServerStandIn Master { get; private set; }
        public static ServerStandIn Login { get; private set; }
        public static ServerStandIn SelectCharacter { get; private set; }
        public static ServerStandIn Game { get; private set; }

        /// <summary>The worlds of the example's galaxy by id, each owned by the race that starts in it.</summary>
        public static readonly Dictionary<string, Race> Worlds = new Dictionary<string, Race> { { "H1", Race.Humans }, { "B1", Race.Borguzands }, { "E1", Race.Criptizoids } };

        /// <summary>
        /// The characters the servers share, as GetCharacters lists them ("characterId", "name",
        /// "race", "workshop", "exp", "icon", "level") with the account's "gameRef".
        /// </summary>
        public static readonly List<Hashtable> Characters = new List<Hashtable>();

        /// <summary>The notifications the servers' services left for each game ref, by id (each table as GetNotifications sends it).</summary>
        public static readonly Dictionary<string, Dictionary<string, Hashtable>> Notifications = new Dictionary<string, Dictionary<string, Hashtable>>();

        /// <summary>The player ship's figures: health, energy and the speed it moves at.</summary>
        public const float MaxHealth = 1000f, MaxEnergy = 100f, ShipSpeed = 10f;

        /// <summary>The id of the ship the game server last spawned for its player.</summary>
        private static string ship;
        private static int notified;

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
            var users = new Dictionary<string, (string password, string email)>();
            Login.Answer((byte)LoginOperationCode.RegisterUser, request => RegisterUser(users, request));
            Login.Answer((byte)LoginOperationCode.RecoverUser, request => RecoverUser(users, request));
            accounts.Clear();
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetCharacters, request => Reply(request, 5, Find(request).Info()));
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.CreateCharacter, request => Find(request).Create(request));
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.SelectCharacter, request => Find(request).Select(request));
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.DeleteCharacter, request => Find(request).Delete(request));
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.GetNotifications, request => Reply(request, 10, NotificationsOf((string)request.Parameters[(byte)ParameterCode.GameRef])));
            SelectCharacter.Answer((byte)SelectCharacterOperationCode.HandleNotification, HandleNotification);
            Characters.Clear();
            Notifications.Clear();
            notified = 0;
            AnswerWorld();
            Social.Answer(SelectCharacter, () => Characters);
            Holds.Clear();
            Holds.Answer();
            Races();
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

        /// <summary>A new login is kept with its password and e-mail and answered with its game ref; a login or an e-mail already kept is refused.</summary>
        private static OperationResponse RegisterUser(Dictionary<string, (string password, string email)> users, OperationRequest request)
        {
            var login = (string)request.Parameters[(byte)ParameterCode.Login];
            LoginReturnCode code = LoginReturnCode.ERR_DUPLICATE_USERINFO;
            lock (users)
            {
                var email = (string)request.Parameters[(byte)ParameterCode.Email];
                if (!users.ContainsKey(login))
                {
                    if (users.Values.Any(u => u.email == email)) code = LoginReturnCode.ERR_EMAIL_DUPLICATE;
                    else
                    {
                        users[login] = ((string)request.Parameters[(byte)ParameterCode.Password], email);
                        code = LoginReturnCode.OK;
                    }
                }
            }
            return new OperationResponse { Parameters = new ParameterDictionary { { 148, (int)code }, { 144, login }, { 149, "ref-" + login } } };
        }

        /// <summary>A recovery is done for an e-mail of a kept account; for any other e-mail no user is found.</summary>
        private static OperationResponse RecoverUser(Dictionary<string, (string password, string email)> users, OperationRequest request)
        {
            var email = (string)request.Parameters[(byte)ParameterCode.Email];
            bool known;
            lock (users) known = users.Values.Any(u => u.email == email);
            return new OperationResponse { Parameters = new ParameterDictionary { { 148, (int)(known ? LoginReturnCode.OK : LoginReturnCode.ERR_EMAIL_USER_NOT_FOUND) } } };
        }

        private static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();

        /// <summary>The account's characters and selected one, as the select-character server lists them (the web backend's character list).</summary>
        public static Hashtable CharactersOf(string gameRef) => Find(gameRef).Info();

        private static Account Find(OperationRequest request) => Find((string)request.Parameters[(byte)ParameterCode.GameRef]);

        private static Account Find(string gameRef)
        {
            lock (accounts)
            {
                if (!accounts.TryGetValue(gameRef, out var account)) accounts[gameRef] = account = new Account(gameRef);
                return account;
            }
        }

        /// <summary>One account's characters (kept in the shared list under its game ref) and the selected one.</summary>
        private class Account
        {
            private readonly string gameRef;
            private string selected = string.Empty;
            private int made;

            public Account(string gameRef)
            {
                this.gameRef = gameRef;
            }

            private List<Hashtable> Mine()
            {
                return Characters.Where(c => (string)c["gameRef"] == gameRef).ToList();
            }

            public Hashtable Info()
            {
                lock (Characters) return new Hashtable { { "selectedCharacterId", selected }, { "characters", Mine().Cast<object>().ToArray() } };
            }

            private Hashtable Character(OperationRequest request)
            {
                var id = (string)request.Parameters[(byte)ParameterCode.CharacterId];
                return Mine().FirstOrDefault(c => (string)c["characterId"] == id);
            }

            /// <summary>A name already taken is refused with the name; the new character becomes the selected one.</summary>
            public OperationResponse Create(OperationRequest request)
            {
                var name = (string)request.Parameters[(byte)ParameterCode.Name];
                lock (Characters)
                {
                    if (Mine().Any(c => (string)c["name"] == name)) return new OperationResponse { ReturnCode = (short)ReturnCode.DuplicateName, DebugMessage = name };
                    selected = gameRef + "-character" + ++made;
                    Characters.Add(new Hashtable { { "gameRef", gameRef }, { "characterId", selected }, { "name", name }, { "race", request.Parameters[(byte)ParameterCode.Race] },
                        { "workshop", request.Parameters[(byte)ParameterCode.Workshop] }, { "exp", 0 }, { "icon", request.Parameters[(byte)ParameterCode.Icon] }, { "level", 1 } });
                }
                var response = Reply(request, 5, Info());
                response.Parameters[150] = name;
                return response;
            }

            public OperationResponse Select(OperationRequest request)
            {
                lock (Characters)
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
                lock (Characters)
                {
                    var character = Character(request);
                    if (character == null) return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = "no such character" };
                    Characters.Remove(character);
                    List<Hashtable> left = Mine();
                    if ((string)character["characterId"] == selected) selected = left.Count > 0 ? (string)left[0]["characterId"] : string.Empty;
                }
                return Reply(request, 5, Info());
            }
        }

        /// <summary>A service leaves a notification for the game ref: it is kept and the account's list is pushed.</summary>
        public static void Notify(string gameRef, Hashtable notification)
        {
            lock (Notifications)
            {
                if (!Notifications.TryGetValue(gameRef, out var mine)) Notifications[gameRef] = mine = new Dictionary<string, Hashtable>();
                mine["n" + ++notified] = notification;
            }
            SelectCharacter.Push(new EventData { Code = (byte)GameEventCodes.UpdateNotifications, Parameters = new ParameterDictionary {
                { (byte)ParameterKey.Notifications, NotificationsOf(gameRef) } } });
        }

        private static Hashtable NotificationsOf(string gameRef)
        {
            var list = new Hashtable();
            lock (Notifications)
            {
                if (Notifications.TryGetValue(gameRef, out var mine)) foreach (var n in mine) list[n.Key] = n.Value;
            }
            return list;
        }

        /// <summary>Accepting marks the notification handled; refusing removes it.</summary>
        private static OperationResponse HandleNotification(OperationRequest request)
        {
            var id = (string)request.Parameters[(byte)ParameterCode.Id];
            lock (Notifications)
            {
                if (!Notifications.TryGetValue((string)request.Parameters[(byte)ParameterCode.GameRef], out var mine) || !mine.TryGetValue(id, out var n))
                    return new OperationResponse { ReturnCode = (short)ReturnCode.Fatal, DebugMessage = "no such notification" };
                if ((bool)request.Parameters[(byte)ParameterCode.Accept]) n["handled"] = true; else mine.Remove(id);
            }
            return new OperationResponse();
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

        /// <summary>The game server: each world request names the pilot (game reference and character id).</summary>
        private static void AnswerWorld()
        {
            Game.Answer((byte)GameOperationCode.RequestServerId, request => Reply(request, (byte)ParameterCode.PersistentEntityId, GameServerId));
            Game.Answer((byte)GameOperationCode.GetWorlds, request => Reply(request, 123, WorldList()));
            Game.Answer((byte)GameOperationCode.SetViewDistance, request => new OperationResponse());
            Game.Answer((byte)GameOperationCode.AttachInterestArea, request =>
            {
                GamePilot = Pilot(request);
                return new OperationResponse { Parameters = new ParameterDictionary {
                    { (byte)ParameterCode.ZoneId, WorldOf(request) }, { (byte)ParameterCode.JobPriority, (byte)0 } } };
            });
            Game.Answer((byte)GameOperationCode.RequestShipModel, request => Reply(request, (byte)ParameterCode.Result, Holds.Of(Pilot(request)).ShipModel()));
            Game.Answer((byte)GameOperationCode.GetWeapon, request => Reply(request, (byte)ParameterCode.Result, Holds.Of(Pilot(request)).WeaponTable()));
            Game.Answer((byte)GameOperationCode.SpawnItem, request =>
            {
                ship = (string)request.Parameters[(byte)ParameterCode.GameRef];
                Halt();
                Game.Push(ShipProperties(request));
                Game.Push(Generic(CustomEventCode.UpdateCombatStats, new Hashtable { { "max_health", MaxHealth }, { "energy", MaxEnergy } }));
                SpawnWorld(request);
                return new OperationResponse { Parameters = new ParameterDictionary {
                    { (byte)ParameterCode.PersistentEntityId, request.Parameters[(byte)ParameterCode.GameRef] }, { (byte)ParameterCode.ItemType, (byte)ItemType.player } } };
            });
            Game.Answer((byte)GameOperationCode.EnterWorkshop, request => new OperationResponse());
            Game.Answer((byte)GameOperationCode.ExitWorkshop, request => new OperationResponse());
            Game.Answer((byte)GameOperationCode.Respawn, request =>
            {
                Game.Push(new EventData { Code = (byte)GameServerEventCode.Generic, Parameters = new ParameterDictionary {
                    { (byte)ParameterCode.SubCode, (byte)CustomEventCode.Resurrect }, { (byte)ParameterCode.PersistentEntityId, request.Parameters[(byte)ParameterCode.GameRef] },
                    { (byte)ParameterCode.ItemType, (byte)ItemType.player } } });
                return new OperationResponse();
            });
            AnswerObjects();
            Actions["Move"] = Actions["Stop"] = MoveOrStop;
            Actions["SetDirection"] = SetDirection;
            Actions["ChangeWorld"] = ChangeWorld;
            Halt();
        }

        /// <summary>The time between two positions the server sends of a moving ship, in milliseconds.</summary>
        private const int MoveStep = 100;

        /// <summary>Where the server has the player's ship, the direction it flies to (ahead at spawn) and its speed; the flight sends its positions.</summary>
        private static readonly object flight = new object();
        private static float[] position = new float[3], direction = { 0f, 0f, 1f };
        private static float speed;
        private static System.Threading.Timer mover;
        private static int flights;
        private static readonly System.Diagnostics.Stopwatch flown = new System.Diagnostics.Stopwatch();

        /// <summary>The ship stands at the spawn point heading ahead (+z), as a new ship's view does.</summary>
        private static void Halt()
        {
            lock (flight)
            {
                Fly(0f);
                Place(new float[3]);
                direction = new[] { 0f, 0f, 1f };
            }
        }

        /// <summary>The ship is put at the position (e.g. a jump's target) and flies on from there.</summary>
        private static void Place(float[] at)
        {
            lock (flight) position = (float[])at.Clone();
        }

        /// <summary>The ship flies at the speed from where it is (none stops it): while it moves, the server sends its position each step.</summary>
        private static void Fly(float newSpeed)
        {
            lock (flight)
            {
                mover?.Dispose();
                int flightId = ++flights;
                speed = newSpeed;
                if (speed <= 0f) return;
                ServerStandIn server = Game;
                flown.Restart();
                mover = new System.Threading.Timer(state =>
                {
                    lock (flight)
                    {
                        if (flightId != flights) return;
                        float step = speed * (float)flown.Elapsed.TotalSeconds;
                        flown.Restart();
                        for (int i = 0; i < 3; i++) position[i] += direction[i] * step;
                        server.Push(Generic(CustomEventCode.SetPosition, new Hashtable { { (byte)ParameterCode.Position, (float[])position.Clone() } }));
                    }
                }, null, MoveStep, MoveStep);
            }
        }

        /// <summary>Move sets the ship going at its speed along its direction and Stop halts it: the server sends the ship's new movement.</summary>
        private static OperationResponse MoveOrStop(OperationRequest request, string shipId, object[] arguments)
        {
            float newSpeed = (string)request.Parameters[(byte)ParameterCode.Action] == "Move" ? ShipSpeed : 0f;
            Fly(newSpeed);
            Game.Push(new EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ParameterDictionary {
                { (byte)ParameterCode.PersistentEntityId, ship }, { (byte)ParameterCode.ItemType, (byte)ItemType.player },
                { (byte)ParameterCode.Info, new object[] { new Hashtable { { "id", "ship_movable" }, { "speed", newSpeed } } } } } });
            return null;
        }

        /// <summary>The ship turns to the direction given (x, y, z): it flies that way from now on.</summary>
        private static OperationResponse SetDirection(OperationRequest request, string shipId, object[] arguments)
        {
            var to = (float[])arguments[0];
            float length = (float)System.Math.Sqrt(to[0] * to[0] + to[1] * to[1] + to[2] * to[2]);
            if (length > 0f) lock (flight) direction = new[] { to[0] / length, to[1] / length, to[2] / length };
            return null;
        }

        /// <summary>A generic event of the game server about the player's ship.</summary>
        private static EventData Generic(CustomEventCode code, Hashtable data)
        {
            return new EventData { Code = (byte)GameServerEventCode.Generic, Parameters = new ParameterDictionary {
                { (byte)ParameterCode.SubCode, (byte)code }, { (byte)ParameterCode.PersistentEntityId, ship }, { (byte)ParameterCode.ItemType, (byte)ItemType.player },
                { (byte)ParameterCode.Data, data } } };
        }

        /// <summary>ChangeWorld moves the pilot to a world of the galaxy (refused for an unknown one); the reply names the action.</summary>
        private static OperationResponse ChangeWorld(OperationRequest request, string shipId, object[] arguments)
        {
            var response = Reply(request, (byte)ParameterCode.Action, "ChangeWorld");
            if (Worlds.ContainsKey((string)arguments[0])) Pilot(request)["world"] = arguments[0];
            else response.ReturnCode = (short)ReturnCode.Fatal;
            return response;
        }

        /// <summary>The character the request acts for.</summary>
        public static Hashtable Pilot(OperationRequest request)
        {
            return Characters.First(c => (string)c["characterId"] == (string)request.Parameters[(byte)ParameterCode.CharacterId]);
        }

        /// <summary>The world the request's pilot is in: the one it jumped to last, else its race's.</summary>
        public static string WorldOf(OperationRequest request)
        {
            return (string)Pilot(request)["world"] ?? Worlds.First(w => w.Value == RaceOf(request)).Key;
        }

        /// <summary>The pilot of the game connection (the one its camera was attached for): a container's requests name none.</summary>
        public static Hashtable GamePilot { get; private set; }

        private static Race RaceOf(OperationRequest request)
        {
            return (Race)(byte)Pilot(request)["race"];
        }

        private static Hashtable WorldList()
        {
            var list = new Hashtable();
            foreach (var world in Worlds)
            {
                list[world.Key] = new Hashtable { { "id", world.Key }, { "start_race", (byte)world.Value }, { "current_race", (byte)world.Value }, { "attacked_race", (byte)Race.NONE } };
            }
            return list;
        }

        /// <summary>A module of the pilot's workshop in each slot.</summary>
        internal static Hashtable ShipModel(Hashtable pilot)
        {
            var model = new Hashtable();
            string[] slots = { "cb", "cm", "df", "dm", "es" };
            for (int slot = 0; slot < slots.Length; slot++)
            {
                model[slots[slot]] = new Hashtable { { "id", slots[slot] + pilot["characterId"] }, { "type", (byte)InventoryObjectType.Module }, { "slot", (byte)slot },
                    { "workshop", pilot["workshop"] }, { "level", 1 }, { "template", "Ships/" + (Workshop)(byte)pilot["workshop"] + "/" + slots[slot] } };
            }
            return model;
        }

        /// <summary>The spawned ship's components: its pilot, race, health, energy, movement (stopped) and target (none, out of combat).</summary>
        private static EventData ShipProperties(OperationRequest request)
        {
            Hashtable pilot = Pilot(request);
            var components = new object[] {
                new Hashtable { { "id", "bot_character" }, { "character_id", pilot["characterId"] }, { "character_name", pilot["name"] }, { "login", Social.LoginOf(pilot) }, { "level", pilot["level"] },
                    { "workshop", pilot["workshop"] }, { "race", pilot["race"] } },
                new Hashtable { { "id", "RACE" }, { "race", pilot["race"] } },
                new Hashtable { { "id", "damagable" }, { "health", MaxHealth }, { "max_health", MaxHealth } },
                new Hashtable { { "id", "energy" }, { "current_energy", MaxEnergy }, { "max_energy", MaxEnergy } },
                new Hashtable { { "id", "ship_movable" }, { "speed", 0f } },
                new Hashtable { { "id", "TARGET" }, { "in_combat", false } } };
            return new EventData { Code = (byte)GameServerEventCode.ItemProperties, Parameters = new ParameterDictionary {
                { (byte)ParameterCode.PersistentEntityId, request.Parameters[(byte)ParameterCode.GameRef] }, { (byte)ParameterCode.ItemType, (byte)ItemType.player },
                { (byte)ParameterCode.Info, components } } };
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
