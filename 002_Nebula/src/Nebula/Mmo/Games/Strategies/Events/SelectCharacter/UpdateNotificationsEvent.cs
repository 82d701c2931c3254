/*
 * Refreshes GameData.notifications from the Notifications parameter and raises up to two signals:
 * one with the number of newly unhandled notifications, and one with the list of new
 * notifications.
 */
using GameMath;
using ExitGames.Client.Photon;
using Nebula.Client;
using Nebula;
using Nebula.Client.Games.PlayerStates;
using Nebula.Mmo.Games.Strategies.Events;

namespace Nebula.Mmo.Games.Strategies.Events.SelectCharacter
{
	public class UpdateNotificationsEvent : BaseEventHandler
	{
		public UpdateNotificationsEvent() {}
		
		public override void Handle(BaseGame game, EventData eventData) 
		{
            var hash = eventData.Parameters[(byte)Common.ParameterKey.Notifications] as Hashtable;
            if(hash == null) { UnityEngine.Debug.LogError("notifications is null"); return; }

            // The unhandled count is taken before and after parsing. For example, 3 before and 5
            // after raises EvtNewNotification(2), while an equal or lower count raises nothing.
            var oldCount = game.Engine.GameData.notifications.notHandledCount;
            game.Engine.GameData.notifications.ParseInfo(hash);
            var newCount = game.Engine.GameData.notifications.notHandledCount;
            if (newCount > oldCount) Nebula.Events.EvtNewNotification(newCount - oldCount);
            // The list event fires only when the parsed newNotifications is non-null and
            // non-empty.
            if(game.Engine.GameData.notifications.newNotifications != null&& game.Engine.GameData.notifications.newNotifications.Count > 0)
            {
                UnityEvents.EvtNewNotifications(game.Engine.GameData.notifications.newNotifications);
            }

		}
	}
}
