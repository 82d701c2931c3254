namespace Common
{
    /// <summary>
    /// Chat channels.
    /// </summary>
    public enum ChatGroup
    {
        Item,
        PrivateUserToUser
    }
}
