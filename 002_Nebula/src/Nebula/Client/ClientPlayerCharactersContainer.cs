using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client
{
    /// <summary>
    /// The characters of the account and which one is selected. The table holds
    /// "selectedCharacterId" and "characters": the character tables, as an array or keyed by id.
    /// </summary>
    public class ClientPlayerCharactersContainer
    {
        public ClientPlayerCharactersContainer(Hashtable info)
        {
            ParseInfo(info);
        }

        public List<ClientPlayerCharacter> Characters { get; } = new List<ClientPlayerCharacter>();

        public string SelectedCharacterId { get; private set; }

        public void ParseInfo(Hashtable info)
        {
            Characters.Clear();
            SelectedCharacterId = info.GetValue<string>("selectedCharacterId", string.Empty);
            object list = info["characters"];
            IEnumerable entries = list is IDictionary ? ((IDictionary)list).Values : list as IEnumerable;
            if (entries == null)
            {
                return;
            }
            Characters.AddRange(entries.OfType<Hashtable>().Select(h => new ClientPlayerCharacter(h)));
        }
    }
}
