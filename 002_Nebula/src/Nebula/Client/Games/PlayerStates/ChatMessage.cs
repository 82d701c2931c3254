using System.Collections.Generic;
using Common;

namespace Nebula.Client.Games.PlayerStates
{
    /// <summary>
    /// One chat message with the objects it links to.
    /// </summary>
    public class ChatMessage
    {
        public string messageID;
        public ChatGroup chatGroup;
        public string sourceLogin;
        public string sourceCharacterID;
        public string sourceCharacterName;
        public string targetLogin;
        public string targetCharacterID;
        public string message;
        public List<ChatLinkedObject> links;
    }
}
