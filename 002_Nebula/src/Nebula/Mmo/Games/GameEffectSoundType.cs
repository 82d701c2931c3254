namespace Nebula.Mmo.Games
{
    /// <summary>
    /// Sound effects of world actions.
    /// </summary>
    public enum GameEffectSoundType
    {
        None,
        CreateStructure
    }
}
