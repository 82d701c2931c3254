using GameMath;
using Nebula.Client;
using ExitGames.Client.Photon;
using NRaceChatLinkedObject = Nebula.ChatLinkedObject;
using NAllianceChat = Nebula.AllianceChat;
using NAlliance = Nebula.Alliance;
using NAllianceRelation = Nebula.AllianceRelation;
using NRaceObject = Nebula.RaceObject<Nebula.Race>;
using NRpcErrorCodes = Nebula.RpcErrorCodes;
using NPlayerCharacter = Nebula.PlayerCharacter;
using NRaceChat = Nebula.RaceChat;
using NGameStrategy = Nebula.GameStrategy;
using Nebula;
using Nebula.Mmo.Games.States;
using Nebula.Client.Games.PlayerStates;
using Nebula.Mmo.Games.Strategies.Events;
using Common;

namespace Nebula.Mmo.Games.Strategies.Events.SelectCharacter
{
	/// <summary>
	/// Updates the local mailbox from pushed mail data.
	/// </summary>
	public class MailUpdatedEvent : BaseEventHandler
    {
        public MailUpdatedEvent()
        {
        }

        public override void Handle(BaseGame game, EventData eventData)
        {
            // A null or non-Hashtable value is logged as an error, leaving the mailbox untouched
            // with no event.
            var hash = eventData.Parameters[(byte)ParameterKey.Mails] as Hashtable;
            if (hash == null)
            {
                UnityEngine.Debug.LogError("MailUpdatedEvent: mail hash is null");
                return;
            }
            // Parsed before the event is raised, so listeners see the new mail.
            game.Engine.GameData.mailBox.ParseInfo(hash);
            Nebula.Events.EvtMailBoxUpdated();
        }

    }
}
