namespace Common
{
    /// <summary>
    /// Kinds of planet objects that mining stations are placed on. The code names each kind two
    /// ways; the upper-case spelling is the same value.
    /// </summary>
    public enum PlanetType
    {
        Asteroid,
        Nebula,
        RocketPlanet,
        ASTEROIDS = Asteroid,
        NEBULA = Nebula,
        PLANET = RocketPlanet
    }
}
