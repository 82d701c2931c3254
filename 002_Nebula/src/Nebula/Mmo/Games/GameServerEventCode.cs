namespace Nebula.Mmo.Games
{
    /// <summary>
    /// Events the game server pushes; Generic carries a CustomEventCode in its SubCode parameter,
    /// ItemProperties an object's components and properties; FireShot, SkillUse and PlayerSkills
    /// carry in Data a shot of an object, a skill it used and the skills of the player's slots.
    /// </summary>
    public enum GameServerEventCode : byte
    {
        Generic = 1,
        Heal,
        InventoryUpdated,
        ItemProperties,
        FireShot,
        SkillUse,
        PlayerSkills
    }
}
