namespace Common
{
    /// <summary>
    /// How one fraction stands to another.
    /// </summary>
    public enum FractionRelation
    {
        Ally,
        Enemy,
        Any
    }
}
