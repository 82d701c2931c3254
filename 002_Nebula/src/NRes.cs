using Game.Space;
using Nebula.Resources;

/// <summary>
/// The resource hub: the caches through which the game loads its strings and assets. The first one
/// is kept across scene loads; one that a later scene brings removes itself.
/// </summary>
public class NRes : Singleton<NRes>
{
    private readonly StringCache mStrings = new StringCache();
    private readonly PrefabCache mPrefabs = new PrefabCache();
    private readonly PrefabCache mPrefabsEffects = new PrefabCache();
    private readonly SpriteCache mSprites = new SpriteCache();
    private readonly WebLinks mLinks = new WebLinks();
    private readonly UIPrefabCache mUI = new UIPrefabCache();
    private readonly AudioClipCache mAudio = new AudioClipCache();
    private readonly Nebula.Client.Res.RawResources mRaw = new Nebula.Client.Res.RawResources();

    void Awake()
    {
        if (Get != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public StringCache strings
    {
        get { return mStrings; }
    }

    public PrefabCache prefabs
    {
        get { return mPrefabs; }
    }

    public PrefabCache prefabsEffects
    {
        get { return mPrefabsEffects; }
    }

    public WebLinks links
    {
        get { return mLinks; }
    }

    public SpriteCache sprites
    {
        get { return mSprites; }
    }

    public UIPrefabCache ui
    {
        get { return mUI; }
    }

    public AudioClipCache audioc
    {
        get { return mAudio; }
    }

    /// <summary>The game data tables.</summary>
    public Nebula.Client.Res.RawResources raw
    {
        get { return mRaw; }
    }

    /// <summary>
    /// Drops the cached strings and assets, so the next scene loads them anew on demand; the UI
    /// prefabs the canvas preloads once (loading screen, log, markers) stay.
    /// </summary>
    public void Clear()
    {
        mStrings.Clear();
        mPrefabs.Clear();
        mPrefabsEffects.Clear();
    }
}
