namespace Nebula.Server
{
    /// <summary>
    /// How a combat AI moves while it attacks.
    /// </summary>
    public enum AttackMovingType
    {
        AttackStay,
        AttackPursue
    }
}
