/*
 * Loads the mail box from the Mails parameter into GameData.mailBox and then raises
 * EvtMailBoxUpdated. A missing or non-hashtable parameter is logged as an error, and nothing
 * changes and no event is raised.
 */
using GameMath;
using Nebula.Client;
using ExitGames.Client.Photon;
using Nebula;
using Nebula.Client.Games.PlayerStates;
using Nebula.Mmo.Games.Strategies.Events;
using Common;

namespace Nebula.Mmo.Games.Strategies.Events.SelectCharacter
{
	public class MailUpdatedEvent : BaseEventHandler
    {
        public MailUpdatedEvent()
        {
        }

        public override void Handle(BaseGame game, EventData eventData)
        {
            var hash = eventData.Parameters[(byte)ParameterKey.Mails] as Hashtable;
            if (hash == null)
            {
                UnityEngine.Debug.LogError("MailUpdatedEvent: mail hash is null");
                return;
            }
            game.Engine.GameData.mailBox.ParseInfo(hash);
            Nebula.Events.EvtMailBoxUpdated();
        }

    }
}
