using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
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

        /// <summary>The same fields as JSON, as the web backend sends them.</summary>
        public ClientPlayerCharactersContainer(string json)
        {
            ParseInfo((Hashtable)ToTable(JsonDocument.Parse(string.IsNullOrWhiteSpace(json) ? "{}" : json).RootElement));
        }

        private static object ToTable(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var table = new Hashtable();
                    foreach (var p in e.EnumerateObject())
                    {
                        table[p.Name] = ToTable(p.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    return e.EnumerateArray().Select(ToTable).ToArray();
                case JsonValueKind.Number:
                    return e.GetInt32();
                case JsonValueKind.String:
                    return e.GetString();
                default:
                    return null;
            }
        }

        public List<ClientPlayerCharacter> Characters { get; } = new List<ClientPlayerCharacter>();

        public string SelectedCharacterId { get; private set; }

        /// <summary>The selected character, or null when none is selected.</summary>
        public ClientPlayerCharacter SelectedCharacter()
        {
            return Characters.FirstOrDefault(c => c.CharacterId == SelectedCharacterId);
        }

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
