using System.Collections.Generic;
using System.Text;
using Common;
using Nebula;
using Nebula.Client.Games.PlayerStates;
using Nebula.Mmo.Games;
using Nebula.UI;
using Nebula.UI.Base;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The chat panel: its window lists the received messages of the channel it was opened for
/// (all messages when opened without one; a private channel shows the messages exchanged with
/// the receiver), each with its group, sender, text and linked objects. The typed text and the
/// items linked to it go to the channel's receiver (to the whole default group without one); the
/// server's echo shows the message. The open button shows the window again after it was closed.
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
    public InputField messageInput;

    private int mShownCount = -1;
    private readonly List<Hashtable> mLinks = new List<Hashtable>();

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

    /// <summary>Sends the typed text and the linked items; nothing is sent while both are empty.</summary>
    public void OnSendButton()
    {
        string text = messageInput.text.Trim();
        if (text.Length == 0 && mLinks.Count == 0)
        {
            return;
        }
        var to = channel ?? new ChatInitData();
        SelectCharacterGame.Instance().SendChatMessage(to.group, to.receiverLogin, to.receiverCharacterID, text, mLinks.ToArray());
        messageInput.text = string.Empty;
        mLinks.Clear();
    }

    /// <summary>Opens the item picker on the cargo and station items; the chosen item is linked to the next message.</summary>
    public void OnLinkItemButton()
    {
        UniversalInventoryViewBase.ShowForChat(NRes.Get.strings.Get("s_link"), item =>
        {
            if (item != null)
            {
                mLinks.Add(new Hashtable { { "id", item.Object.Id }, { "type", item.Object.Type.ToString() },
                    { "name", NRes.Get.strings.inventoryItemNameResolver.Resolve(item) } });
            }
        });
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
                text.Append('(').Append(NRes.Get.strings.Get("CHAT_GROUP_" + message.chatGroup.ToString().ToUpperInvariant())).Append(") [")
                    .Append(sender).Append("]: ").Append(message.message);
                foreach (ChatLinkedObject link in message.links)
                {
                    text.Append(" <").Append(link.name).Append('>');
                }
                text.Append('\n');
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
