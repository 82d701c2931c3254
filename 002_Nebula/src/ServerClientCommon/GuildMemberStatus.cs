namespace ServerClientCommon
{
    /// <summary>
    /// Rank of a coalition member; the server sends it as an int.
    /// </summary>
    public enum GuildMemberStatus
    {
        Soldier,
        Moderator
    }
}
