namespace Nebula.Mmo.Objects
{
    /// <summary>
    /// Reads the properties the game server sets on an object.
    /// </summary>
    public interface IServerPropertyParser
    {
        void ParseProp(byte propName, object value);

        void ParseProps(ExitGames.Client.Photon.Hashtable properties);
    }
}
