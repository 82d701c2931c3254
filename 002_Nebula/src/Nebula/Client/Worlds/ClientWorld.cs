namespace Nebula.Client.Worlds
{
    /// <summary>
    /// The world the player is in; Name is its world (zone) id, empty outside the world.
    /// </summary>
    public class ClientWorld
    {
        public string Name { get; private set; } = string.Empty;

        public void SetName(string name)
        {
            Name = name ?? string.Empty;
        }
    }
}
