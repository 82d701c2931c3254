namespace Common
{
    /// <summary>
    /// Operations the launcher sends; Login has the login server's code.
    /// </summary>
    public enum OperationCode : byte
    {
        Login = 1
    }
}
