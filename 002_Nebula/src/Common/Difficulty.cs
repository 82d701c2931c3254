namespace Common
{
    /// <summary>
    /// Bot and weapon difficulty.
    /// </summary>
    public enum Difficulty
    {
        UNAVAILABLE,
        normal,
        HIGHEST
    }
}
