namespace Common
{
    /// <summary>
    /// How a user logged in.
    /// </summary>
    public enum LoginMethod : byte
    {
        server,
        facebook,
        vkontakte
    }
}
