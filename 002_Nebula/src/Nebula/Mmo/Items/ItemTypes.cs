namespace Nebula.Mmo.Items
{
    /// <summary>
    /// Item type bytes of special world objects that Common.ItemType does not name.
    /// </summary>
    public static class ItemTypes
    {
        /// <summary>The target a bomber flies at.</summary>
        public const byte BomberTarget = 8;
    }
}
