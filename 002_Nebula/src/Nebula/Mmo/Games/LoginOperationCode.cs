namespace Nebula.Mmo.Games
{
    /// <summary>
    /// Operations of the login server.
    /// </summary>
    public enum LoginOperationCode : byte
    {
        Login = 1,
        GetUserOnline = 2,
        RegisterUser = 3,
        RecoverUser = 4,
        InvokeMethod = 5
    }
}
