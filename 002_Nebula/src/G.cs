using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Mmo.Objects;

/// <summary>
/// Short ways to the game server connection and the player's ship.
/// </summary>
public static class G
{
    public static NetworkGame Game
    {
        get { return NetworkGame.Instance(); }
    }

    /// <summary>The player's ship, or null before it is in the world.</summary>
    public static MyItem PlayerItem
    {
        get { return Game != null ? Game.Avatar : null; }
    }

    /// <summary>The behaviour on the player's ship view, or null while the ship has no view.</summary>
    public static MyPlayerSpaceObject PlayerComponent
    {
        get { return PlayerItem != null ? PlayerItem.GetViewComponent<MyPlayerSpaceObject>() : null; }
    }

    public static void ResetPlayerTarget()
    {
        if (PlayerItem != null)
        {
            PlayerItem.ResetTarget();
        }
    }
}
