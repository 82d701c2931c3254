using Game.Space;
using Nebula;
using Nebula.Client;
using Nebula.Client.Servers;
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
        NebulaGame = new NetworkGame(this);
        ActiveGame = GameType.Login;
    }

    void Start()
    {
        MasterGame.Connect(masterServerAddress, masterApplication);
    }

    void Update()
    {
        MasterGame.Service();
        LoginGame.Service();
        NebulaGame.Service();
    }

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

    public void OnServerVersionReceived(AppVersion version)
    {
        compatibleServerVersion = version;
    }

    public ClientPlayerCharactersContainer playerCharacters { get; private set; }

    public void OnPlayerCharactersReceived(ClientPlayerCharactersContainer characters)
    {
        playerCharacters = characters;
    }
}
