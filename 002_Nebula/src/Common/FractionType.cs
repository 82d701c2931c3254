namespace Common
{
    /// <summary>
    /// Fractions a bot character belongs to.
    /// </summary>
    public enum FractionType
    {
        RECRUIT,
        WARRIOR,
        MILITARI,
        SECURITY,
        TECHNICI,
        OPIFICER,
        CLERGY,
        BLUE,
        NONE_BLUE,
        VK,
        WANTED
    }
}
