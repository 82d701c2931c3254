using System.Collections.Generic;
using System.Linq;
using Common;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.StandIn;
using Nebula.Mmo.Games;
using Nebula.Mmo.Games.Strategies.Events;
using ServerClientCommon;

namespace Nebula.Example
{
    /// <summary>
    /// The host's server stand-ins on loopback: master, login, select-character and game. The master
    /// answers what the boot needs, built from the request and the addresses started here; the game
    /// server answers the world's requests from the pilot they name (the example's characters and
    /// worlds below); the other servers answer only what a caller registers.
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

        /// <summary>The worlds of the example's galaxy by id, each owned by the race that starts in it.</summary>
        public static readonly Dictionary<string, Race> Worlds = new Dictionary<string, Race> { { "H1", Race.Humans }, { "B1", Race.Borguzands }, { "C1", Race.Criptizoids } };

        /// <summary>
        /// The characters the servers share, as GetCharacters lists them ("characterId", "name",
        /// "race", "workshop", "exp", "icon", "level") with the account's "gameRef".
        /// </summary>
        public static readonly List<Hashtable> Characters = new List<Hashtable>();

        public static void Start()
        {
            ServerStandIn.StopAll();
            Master = ServerStandIn.Start(MasterAddress);
            Login = ServerStandIn.Start(LoginAddress);
            SelectCharacter = ServerStandIn.Start(SelectCharacterAddress);
            Game = ServerStandIn.Start(GameAddress);
            Master.Answer((byte)MasterServerOperationCode.GetServerList, request => Reply(request, 1, ServerList()));
            Master.Answer((byte)MasterServerOperationCode.GetServerVersion, request => Reply(request, 136, Version));
            Characters.Clear();
            AnswerWorld();
        }

        /// <summary>The game server: each world request names the pilot (game reference and character id).</summary>
        private static void AnswerWorld()
        {
            Game.Answer((byte)GameOperationCode.RequestServerId, request => Reply(request, (byte)ParameterCode.PersistentEntityId, "game"));
            Game.Answer((byte)GameOperationCode.GetWorlds, request => Reply(request, 123, WorldList()));
            Game.Answer((byte)GameOperationCode.SetViewDistance, request => new OperationResponse());
            Game.Answer((byte)GameOperationCode.AttachInterestArea, request => new OperationResponse { Parameters = new ParameterDictionary {
                { (byte)ParameterCode.ZoneId, Worlds.First(w => w.Value == RaceOf(request)).Key }, { (byte)ParameterCode.JobPriority, (byte)0 } } });
            Game.Answer((byte)GameOperationCode.RequestShipModel, request => Reply(request, (byte)ParameterCode.Result, ShipModel(Pilot(request))));
            Game.Answer((byte)GameOperationCode.GetWeapon, request => Reply(request, (byte)ParameterCode.Result, new Hashtable { { "optimal_distance", 300f } }));
            Game.Answer((byte)GameOperationCode.SpawnItem, request =>
            {
                Game.Push(ShipProperties(request));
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
        }

        /// <summary>The character the request acts for.</summary>
        public static Hashtable Pilot(OperationRequest request)
        {
            return Characters.First(c => (string)c["characterId"] == (string)request.Parameters[(byte)ParameterCode.CharacterId]);
        }

        private static Race RaceOf(OperationRequest request)
        {
            return (Race)(byte)Pilot(request)["race"];
        }

        private static Hashtable WorldList()
        {
            var list = new Hashtable();
            foreach (var world in Worlds)
            {
                list[world.Key] = new Hashtable { { "id", world.Key }, { "start_race", (byte)world.Value }, { "current_race", (byte)world.Value } };
            }
            return list;
        }

        /// <summary>A module of the pilot's workshop in each slot.</summary>
        private static Hashtable ShipModel(Hashtable pilot)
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

        /// <summary>The spawned ship's components: its pilot, race, health, energy and movement.</summary>
        private static EventData ShipProperties(OperationRequest request)
        {
            Hashtable pilot = Pilot(request);
            var components = new object[] {
                new Hashtable { { "id", "bot_character" }, { "character_id", pilot["characterId"] }, { "character_name", pilot["name"] }, { "level", pilot["level"] },
                    { "workshop", pilot["workshop"] }, { "race", pilot["race"] } },
                new Hashtable { { "id", "RACE" }, { "race", pilot["race"] } },
                new Hashtable { { "id", "damagable" }, { "health", 1000f }, { "max_health", 1000f } },
                new Hashtable { { "id", "energy" }, { "current_energy", 100f }, { "max_energy", 100f } },
                new Hashtable { { "id", "ship_movable" }, { "speed", 10f } } };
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
