namespace Nebula.Client.Games.PlayerStates
{
    /// <summary>
    /// Parameter keys of the server's calls to the client.
    /// </summary>
    public enum NRpcParameterKeys : byte
    {
        executeWithHashParameter = 1
    }
}
