using Game.Space;
using Nebula.Resources;

/// <summary>
/// The resource hub: the caches through which the game loads its strings and assets.
/// </summary>
public class NRes : Singleton<NRes>
{
    private readonly StringCache mStrings = new StringCache();

    public StringCache strings
    {
        get { return mStrings; }
    }
}
