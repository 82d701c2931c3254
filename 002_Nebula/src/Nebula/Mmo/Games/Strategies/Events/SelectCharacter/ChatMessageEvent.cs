/*
 * Turns a server chat event into a ChatMessage and hands it to the engine's chat store. Handle
 * reads each field from the event parameters by ParameterKey and turns each link hashtable into a
 * ChatLinkedObject. It then builds the message and adds it only when both GameData and its Chat
 * exist; otherwise the message is dropped.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Nebula.Client;
using Nebula;
using Nebula.Client.Games.PlayerStates;
using Nebula.Mmo.Games.Strategies.Events;
using Common;
using UnityEngine;
using Game.Space;

namespace Nebula.Mmo.Games.Strategies.Events.SelectCharacter
{
    public class ChatMessageEvent : BaseEventHandler
    {
        public ChatMessageEvent()
        {
        }
        
        public override void Handle(BaseGame game, EventData eventData)
        {
            // These are direct casts: a null value passes through them, but a value of another
            // type throws.
            var MessageId = (String)eventData.Parameters[(byte)ParameterKey.ChatMessageId];
            var SourceLogin = (String)eventData.Parameters[(byte)ParameterKey.ChatMessageSourceLogin];
            var SourceCharId = (String)eventData.Parameters[(byte)ParameterKey.CharacterId];
            var TargetLogin = (String)eventData.Parameters[(byte)ParameterKey.ChatMessageTargetLogin];
            var TargetCharId = (String)eventData.Parameters[(byte)ParameterKey.ChatMessageTargetCharacterId];
            // The group is unboxed as Int32 before the enum conversion, so the parameter has to be
            // a boxed int; a null or a value of another type throws here.
            var group = (Common.ChatGroup)(Int32)eventData.Parameters[(byte)ParameterKey.ChatMessageGroup];
            var Message = (String)eventData.Parameters[(byte)ParameterKey.ChatMessageMessage];
            var ChatLinkObjects = (object[])eventData.Parameters[(byte)ParameterKey.ChatMessageLinks];
            // The name is read with `as`, so a missing or non-string value ends up as an empty
            // string rather than null.
            var SourceName = eventData.Parameters[(byte)ParameterKey.CharacterName] as string;
            if (SourceName == null) SourceName = string.Empty;

            // The link list is never null: when no links are sent, the message carries an empty
            // list.
            var linkedObjects = new List<ChatLinkedObject>();
            if (ChatLinkObjects != null)
            {
                foreach(var hash in ChatLinkObjects)
                {
                    var linkedObject = new ChatLinkedObject();
                    // Each element becomes one linked object, in order; an element that is not a
                    // Hashtable reaches ParseInfo as null.
                    linkedObject.ParseInfo(hash as Hashtable);
                    linkedObjects.Add(linkedObject);
                }
            }
            ChatMessage msg = new ChatMessage
            {
                chatGroup = group,
                links = linkedObjects,
                message = Message,
                messageID = MessageId,
                sourceCharacterID = SourceCharId,
                sourceLogin = SourceLogin,
                targetCharacterID = TargetCharId,
                targetLogin = TargetLogin,
                sourceCharacterName = SourceName
            };
            // Both levels are checked, so a chat event that arrives before GameData or Chat exists
            // is dropped without error.
            if(game.Engine.GameData != null&&game.Engine.GameData.Chat !=null)
                game.Engine.GameData.Chat.AddMessage(msg);
        }
    }
}
