using System.Collections.Generic;
using System.Text;
using Common;
using Nebula;
using Nebula.Client.Games.PlayerStates;
using Nebula.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chat panel: its window lists the received messages of the channel it was opened for
/// (all messages when opened without one; a private channel shows the messages exchanged with
/// the receiver). The open button shows the window again after it was closed.
/// </summary>
public class ChatPanel : BaseView
{
    /// <summary>The channel the panel opens on: the group and, for private chat, the receiver.</summary>
    public class ChatInitData
    {
        public ChatGroup group { get; set; }
        public string receiverCharacterID { get; set; }
        public string receiverLogin { get; set; }
        public string characterName { get; set; }
    }

    public Button OpenButton;
    public GameObject chatWindow;
    public Text receiverText;
    public Text messagesText;

    private int mShownCount = -1;

    public ChatInitData channel { get; private set; }

    public virtual void OnEnable()
    {
        ShowMessages();
    }

    /// <summary>A panel enabled again redraws its messages.</summary>
    public virtual void OnDisable()
    {
        mShownCount = -1;
    }

    public override void Setup(object objData)
    {
        var init = objData as ChatInitData;
        if (init != null)
        {
            channel = init;
        }
        Open();
    }

    public void Open()
    {
        chatWindow.ActivateSelf();
        OpenButton.gameObject.DeactivateSelf();
        receiverText.text = channel == null ? string.Empty : (string.IsNullOrEmpty(channel.characterName) ? channel.receiverLogin : channel.characterName);
        mShownCount = -1;
        ShowMessages();
    }

    public void Close()
    {
        chatWindow.DeactivateSelf();
        OpenButton.gameObject.ActivateSelf();
    }

    private void Update()
    {
        if (GameData.instance.Chat.messages.Count != mShownCount)
        {
            ShowMessages();
        }
    }

    private void ShowMessages()
    {
        List<ChatMessage> messages = GameData.instance.Chat.messages;
        mShownCount = messages.Count;
        var text = new StringBuilder();
        foreach (ChatMessage message in messages)
        {
            if (InChannel(message))
            {
                string sender = string.IsNullOrEmpty(message.sourceCharacterName) ? message.sourceLogin : message.sourceCharacterName;
                text.Append('[').Append(sender).Append("]: ").Append(message.message).Append('\n');
            }
        }
        messagesText.text = text.ToString();
    }

    private bool InChannel(ChatMessage message)
    {
        if (channel == null)
        {
            return true;
        }
        if (channel.group == ChatGroup.PrivateUserToUser)
        {
            return message.chatGroup == ChatGroup.PrivateUserToUser &&
                (message.sourceCharacterID == channel.receiverCharacterID || message.targetCharacterID == channel.receiverCharacterID);
        }
        return message.chatGroup == channel.group;
    }
}
