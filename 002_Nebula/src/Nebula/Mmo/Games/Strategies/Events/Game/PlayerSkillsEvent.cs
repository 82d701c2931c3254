using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Events.Game
{
    /// <summary>The skills on the player's skill buttons (Data, see ClientPlayerSkills).</summary>
    public class PlayerSkillsEvent : BaseGenericEvent
    {
        public override void Handle(BaseGame game, EventData eventData)
        {
            GameData.instance.skills.ParseInfo(Properties(eventData));
        }
    }
}
