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
}
