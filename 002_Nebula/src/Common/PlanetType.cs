namespace Common
{
    /// <summary>
    /// Kinds of planet objects that mining stations are placed on.
    /// </summary>
    public enum PlanetType
    {
        Asteroid,
        Nebula,
        RocketPlanet,
        ASTEROIDS,
        NEBULA,
        PLANET
    }
}
