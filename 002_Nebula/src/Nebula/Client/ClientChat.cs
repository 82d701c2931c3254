using System.Collections.Generic;
using Nebula.Client.Games.PlayerStates;

namespace Nebula.Client
{
    /// <summary>
    /// The chat messages received, oldest first.
    /// </summary>
    public class ClientChat
    {
        public List<ChatMessage> messages { get; } = new List<ChatMessage>();

        public void AddMessage(ChatMessage message)
        {
            messages.Add(message);
        }
    }
}
