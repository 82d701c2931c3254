namespace Common
{
    /// <summary>
    /// Keys of the parameters of requests, replies and events.
    /// </summary>
    public enum ParameterCode : byte
    {
        Login = 1,
        Password = 2,
        Email = 3,
        GameRef = 4,
        CharacterId = 5,
        Page = 6,
        Language = 7,
        Data = 99
    }
}
