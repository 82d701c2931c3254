using Common;
using ExitGames.Client.Photon;
using Nebula.Client;
using Nebula.Mmo.Items;
using Nebula.UI;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Events.Game
{
    /// <summary>
    /// An object (PersistentEntityId, ItemType) fired a shot (Data, see FireShotEventInfo): a ship
    /// of a race plays its race's shot of the skill, an object of no race launches a missile. The
    /// player's own shots and the shots at the player go to the log; a hit on the player shows the
    /// arrow to the shooter.
    /// </summary>
    public class FireShotEvent : BaseGenericEvent
    {
        public override void Handle(BaseGame game, EventData eventData)
        {
            var shot = new FireShotEventInfo(Properties(eventData));
            Item source;
            if (!((NetworkGame)game).TryGetItem((byte)eventData.Parameters[(byte)ParameterCode.ItemType], (string)eventData.Parameters[(byte)ParameterCode.PersistentEntityId], out source) || !source.View)
            {
                return;
            }
            if (source.Race == Race.NONE)
            {
                Item target;
                if (((NetworkGame)game).TryGetItem(shot.targetType, shot.targetID, out target) && target.View)
                {
                    var missile = Object.Instantiate(NRes.Get.prefabsEffects.Get("Effects/Missile"), source.View.transform.position, source.View.transform.rotation);
                    missile.GetComponent<BMissile>().SetTarget(source.View.transform, target.View.transform);
                }
            }
            else
            {
                PlayerSkillList.UseSkill(shot, source);
            }
            var log = MainCanvas.Get.logView;
            if (source.IsMine)
            {
                log.Add(log.formatter.FormatSource(shot));
            }
            else if (NetworkGame.IsPlayer(shot.targetID))
            {
                log.Add(log.formatter.FormatTarget(source, shot));
                if (shot.isHitted)
                {
                    DamageArrow.Start(source.View.transform);
                }
            }
        }
    }
}
