namespace Nebula.Mmo.Games
{
    /// <summary>
    /// Operations of the master server.
    /// </summary>
    public enum MasterServerOperationCode : byte
    {
        GetServerList = 1,
        GetServerVersion = 2,
        GetNews = 3
    }
}
