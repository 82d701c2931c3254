namespace Nebula.Effects
{
    /// <summary>
    /// Kinds of projectile hits; each has its own explosion (see MyTools.ExplosionCall).
    /// </summary>
    public enum BulletType
    {
        explosion,
        explosion_mini,
        explosion_big,
        magnito,
        gravi,
        gravi_big,
        poison,
        poison2
    }
}
