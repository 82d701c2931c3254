using System.Collections.Generic;
using UnityEngine;

namespace Client.UIP
{
    /// <summary>
    /// The details of an item as a panel shows them: name, icon, description, named parameters and
    /// the skill it gives.
    /// </summary>
    public interface IItemInfo
    {
        string Name { get; }
        Sprite Icon { get; }
        string Description { get; }
        Dictionary<string, string> Parametrs { get; }
        Sprite SkillIcon { get; }
        string SkillDescription { get; }
    }
}
