/*
 * Numbers the sub codes of the select-character server's generic event, counting up from 1 in
 * declaration order.
 */
namespace Nebula.Mmo.Games.Strategies.Operations.SelectCharacter
{
    /// <summary>
    /// Sub codes of the select-character server's generic event.
    /// </summary>
    public enum SelectCharacterGenericEventSubCode
    {
        /// <summary>
        /// Later members count up from here, so Bank is 9 and PvpStorePurhaseStatusReceived is 11;
        /// inserting or reordering members shifts every code after it.
        /// </summary>
        CreditsReceived = 1,
        NewRaceCommanderElected,
        FriendsUpdated,
        NewCharactersAvatarsReceived,
        ConsumableProductPurchased,
        NewMailMessageCountChanged,
        CommandsUpdated,
        PushReceived,
        Bank,
        PlayerPvpPointsUpdated,
        PvpStorePurhaseStatusReceived
    }
}
