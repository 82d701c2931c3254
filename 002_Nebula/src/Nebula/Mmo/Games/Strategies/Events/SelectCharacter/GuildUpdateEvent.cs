/*
 * Refreshes guild data from a server update and tells listeners. A missing or non-hashtable Guilds
 * parameter is logged and ends the call with no event.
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
	public class GuildUpdateEvent : BaseEventHandler
    {
        public GuildUpdateEvent()
        { 
        }

        public override void Handle(BaseGame game, EventData eventData)
        {
            var hash = eventData.Parameters[(byte)ParameterKey.Guilds] as Hashtable;
            if (hash == null)
            {
                UnityEngine.Debug.Log("GuildUpdateEvent: guild hash is null");
                return;
            }
			else
			{
				UnityEngine.Debug.Log(hash.ToHashString());
			}
            // A NebulaException from parsing is logged and swallowed, so EvtGuildUpdate still
            // fires after a failed parse. Other exception types propagate and skip the event.
            try
            {
                game.Engine.GameData.guild.ParseInfo(hash);
            }
            catch (NebulaException exception)
            {
                UnityEngine.Debug.Log(exception.Message);
                UnityEngine.Debug.Log(exception.StackTrace);
            }
            Nebula.Events.EvtGuildUpdate();
        }

    }
}
