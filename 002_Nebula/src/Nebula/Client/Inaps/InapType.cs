namespace Nebula.Client.Inaps
{
    /// <summary>
    /// The tab of the in-app store a product is shown on: real (credits bought with money),
    /// consumable and pet products.
    /// </summary>
    public enum InapType : byte
    {
        Real,
        Consumable,
        Pet
    }
}
