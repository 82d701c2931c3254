using System.Collections;
using Game.Space;
using Nebula;
using Nebula.Client;
using Nebula.Client.Servers;
using Nebula.Login;
using Nebula.Mmo.Games.Strategies;
using Nebula.Mmo.Games;
using Nebula.Unity;
using ServerClientCommon;
using UnityEngine;

/// <summary>
/// The engine: owns the server connections (master, login, select-character, game), services
/// them every frame, and moves from the master server to the servers it lists.
/// </summary>
public class MmoEngine : Singleton<MmoEngine>
{
    /// <summary>Address of the master server, host:port; the scene sets it.</summary>
    public string masterServerAddress = "127.0.0.1:5105";
    public string masterApplication = "Master";

    public UserSettings userSettings { get; private set; }

    public MasterGame MasterGame { get; private set; }
    public LoginGame LoginGame { get; private set; }
    public SelectCharacterGame SelectCharacterGame { get; private set; }
    public NetworkGame NebulaGame { get; private set; }

    /// <summary>The connection the player is using now.</summary>
    public GameType ActiveGame { get; private set; }

    public ClientServerCollection servers { get; private set; }

    /// <summary>The server version the master reported; null until it did.</summary>
    public AppVersion compatibleServerVersion { get; private set; }

    public GameData GameData
    {
        get { return GameData.instance; }
    }

    void Awake()
    {
        if (Get != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        userSettings = new UserSettings();
        userSettings.Load();
        MasterGame = new MasterGame(this);
        LoginGame = new LoginGame(this);
        SelectCharacterGame = new SelectCharacterGame(this);
        NebulaGame = new NetworkGame(this);
        ActiveGame = GameType.Login;
    }

    void OnEnable()
    {
        UnityEvents.LoginResponse += UnityEvents_LoginResponse;
    }

    void OnDisable()
    {
        UnityEvents.LoginResponse -= UnityEvents_LoginResponse;
    }

    void Start()
    {
        MasterGame.Connect(masterServerAddress, masterApplication);
    }

    void Update()
    {
        MasterGame.Service();
        LoginGame.Service();
        SelectCharacterGame.Service();
        NebulaGame.Service();
        NebulaGame.UpdateItems();
    }

    /// <summary>Where the player's ship was when its view went away (e.g. docking at a station).</summary>
    public Vector3 savedPositin { get; set; }

    /// <summary>True while the player is at a station rather than in open space.</summary>
    public bool startAtStation { get; set; }

    /// <summary>Keeps the list and connects the login game to the login server it names.</summary>
    public void OnServersReceived(ClientServerCollection collection)
    {
        servers = collection;
        ServerInfo login = collection.Get(ServerType.Login);
        if (login == null)
        {
            Debug.LogError("server list has no login server");
            return;
        }
        if (LoginGame.CurrentStrategy != GameState.LoginConnected)
        {
            LoginGame.Connect(login.Address, login.application);
        }
    }

    /// <summary>
    /// A successful login keeps the user, connects the select-character server of the list and
    /// moves on to the select_character scene.
    /// </summary>
    void UnityEvents_LoginResponse(LoggedUser user, LoginReturnCode code)
    {
        if (code != LoginReturnCode.OK)
        {
            return;
        }
        LoginGame.loggedUser = user;
        ServerInfo server = servers != null ? servers.Get(ServerType.SelectCharacter) : null;
        if (server == null)
        {
            Debug.LogError("server list has no select-character server");
            return;
        }
        ActiveGame = GameType.SelectCharacter;
        SelectCharacterGame.Connect(server.Address, server.application);
        LoadScenesAlternate.Load("select_character");
    }

    /// <summary>
    /// Play on the character screen: the game server of the list is connected; once it is, the
    /// game asks for the selected character's world (see NetworkGame).
    /// </summary>
    public void EnterGame()
    {
        ActiveGame = GameType.Game;
        ServerInfo game = servers.Get(ServerType.Game);
        NebulaGame.Connect(game.Address, game.application);
    }

    /// <summary>A loaded world scene gets the player's ship; MAP loaded again (a layout or language change) starts over at the login.</summary>
    void OnLevelWasLoaded(int level)
    {
        if (Application.loadedLevelName == "MAP" && servers != null)
        {
            StartCoroutine(StartOver());
        }
        NebulaGame.OnSceneLoaded(Application.loadedLevelName);
    }

    /// <summary>Closes every game's connection and, once the master's is closed, connects it again as Start does.</summary>
    IEnumerator StartOver()
    {
        servers = null;
        MasterGame.Disconnect();
        LoginGame.Disconnect();
        SelectCharacterGame.Disconnect();
        NebulaGame.Disconnect();
        NebulaGame.ClearItems();
        ActiveGame = GameType.Login;
        while (MasterGame.CurrentStrategy != GameState.MasterDisconnected)
        {
            yield return null;
        }
        Start();
    }

    /// <summary>Leaves the world for the character screen: the game server connection closes and its objects go.</summary>
    public void ExitMenu()
    {
        NebulaGame.Disconnect();
        NebulaGame.ClearItems();
        ActiveGame = GameType.SelectCharacter;
        LoadScenesAlternate.Load("select_character");
    }

    public void OnServerVersionReceived(AppVersion version)
    {
        compatibleServerVersion = version;
        if (Nebula.UI.MainCanvas.Get)
        {
            Nebula.UI.MainCanvas.Get.UpdateVersionText();
        }
    }

    /// <summary>The account's characters arrived; when the selected one reached a new level, its ship in the world plays the level-up effect.</summary>
    public void OnPlayerCharactersReceived(ClientPlayerCharactersContainer characters)
    {
        ClientPlayerCharacter before = GameData.playerInfo;
        SelectCharacterGame.PlayerCharacters = characters;
        ClientPlayerCharacter after = GameData.playerInfo;
        if (before != null && after != null && before.CharacterId == after.CharacterId && G.PlayerComponent
            && NRes.Get.raw.Leveling.LevelForExp(after.Exp) > NRes.Get.raw.Leveling.LevelForExp(before.Exp))
        {
            G.PlayerComponent.PlayLevelUp();
        }
    }
}
