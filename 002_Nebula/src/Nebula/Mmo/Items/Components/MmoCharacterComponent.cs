/*
 * Holds the pilot data of a ship item. ParseInfo runs each time MmoItem.SetComponents gets a table
 * whose "id" names this component, and the same instance is reused, so later tables update it in
 * place.
 */
using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// The pilot of a ship: "character_id", "character_name", "login", "level", and "workshop",
    /// "race", "fraction" by number or name.
    /// </summary>
    public class MmoCharacterComponent : MmoBaseComponent
    {
        public string characterID { get; private set; }
        public string characterName { get; private set; }
        public string login { get; private set; }
        public int level { get; private set; }
        public Workshop workshop { get; private set; }
        public Race race { get; private set; }
        public FractionType fraction { get; private set; }

        public override ComponentID componentID
        {
            get { return ComponentID.bot_character; }
        }

        public override void ParseInfo(Hashtable info)
        {
            // Each read passes the field's current value as the fallback, so a table without that
            // key leaves the field as it was.
            characterID = info.GetValue<string>("character_id", characterID);
            characterName = info.GetValue<string>("character_name", characterName);
            login = info.GetValue<string>("login", login);
            level = info.GetValue<int>("level", level);
            // GetEnum is called without a fallback, so enum fields are assigned only when their
            // key is present.
            if (info.ContainsKey("workshop")) workshop = info.GetEnum<Workshop>("workshop");
            if (info.ContainsKey("race")) race = info.GetEnum<Race>("race");
            if (info.ContainsKey("fraction")) fraction = info.GetEnum<FractionType>("fraction");
        }
    }
}
