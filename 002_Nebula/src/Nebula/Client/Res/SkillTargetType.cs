namespace Nebula.Client.Res
{
    /// <summary>
    /// What a skill is used on: an enemy target or the player's own ship.
    /// </summary>
    public enum SkillTargetType : byte
    {
        Enemy,
        Self
    }
}
