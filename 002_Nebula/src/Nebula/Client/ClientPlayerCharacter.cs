/*
 * Turns one character table from the server into a read-only record: every field is read once in
 * the constructor and cannot be set from outside afterwards. Missing string keys give an empty
 * string and missing number keys give 0.
 */
using Common;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// One character of the player's account; the table holds characterId, name, race, workshop,
    /// exp, icon and level.
    /// </summary>
    public class ClientPlayerCharacter
    {
        public ClientPlayerCharacter(Hashtable info)
        {
            CharacterId = info.GetValue<string>("characterId", string.Empty);
            CharacterName = info.GetValue<string>("name", string.Empty);
            // Race and workshop go through GetEnum, which is given no default here, unlike the
            // other keys.
            Race = info.GetEnum<Race>("race");
            HomeWorkshop = info.GetEnum<Workshop>("workshop");
            Exp = info.GetValue<int>("exp", 0);
            icon = info.GetValue<int>("icon", 0);
            Level = info.GetValue<int>("level", 0);
        }

        public string CharacterId { get; private set; }
        public string CharacterName { get; private set; }
        public Race Race { get; private set; }
        public Workshop HomeWorkshop { get; private set; }
        public int Exp { get; private set; }
        public int icon { get; private set; }
        public int Level { get; private set; }
    }
}
