using Common;
using ExitGames.Client.Photon;
using Nebula.Client;
using Nebula.Mmo.Items;

namespace Nebula.Mmo.Games.Strategies.Events.Game
{
    /// <summary>
    /// An object (PersistentEntityId, ItemType) used a skill (Data, see SkillUseEventInfo). The
    /// player's own use ends the wait of its skill button; the skill's effect plays unless the
    /// skill is a weapon or heal skill, whose effects the shot and heal events play.
    /// </summary>
    public class SkillUseEvent : BaseGenericEvent
    {
        public override void Handle(BaseGame game, EventData eventData)
        {
            var info = new SkillUseEventInfo(Properties(eventData));
            Item source;
            if (!((NetworkGame)game).TryGetItem((byte)eventData.Parameters[(byte)ParameterCode.ItemType], (string)eventData.Parameters[(byte)ParameterCode.PersistentEntityId], out source))
            {
                return;
            }
            if (source.IsMine)
            {
                Nebula.Events.EvtSkillUsed(GameData.instance.skills.Index(info.data.id), info.isSuccess);
            }
            var type = PlayerSkillList.GetSkillType(info.data.id);
            if (source.View && type != PlayerSkillList.SkillType.None && type != PlayerSkillList.SkillType.Weapon && type != PlayerSkillList.SkillType.Heal)
            {
                PlayerSkillList.UseSkill(info, source);
            }
        }
    }
}
