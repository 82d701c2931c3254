namespace Nebula.Unity
{
    /// <summary>
    /// The orientation a device is naturally held in.
    /// </summary>
    public enum NaturalOrientation
    {
        Portrait,
        Landscape
    }
}
