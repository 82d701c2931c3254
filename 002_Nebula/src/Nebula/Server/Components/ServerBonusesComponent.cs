/*
 * Exports a component tagged with the modifiers id. Its override returns the base element
 * unchanged, with no extra attributes.
 */
using Common;
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{
    [AddComponentMenu("Server/Objects/Components/Bonuses")]
    [DisallowMultipleComponent]
    public class ServerBonusesComponent : ServerComponent
    {
        public override ComponentID componentID
        {
            get { return ComponentID.modifiers; }
        }

        public override XElement ToXElement()
        {
            return base.ToXElement();
        }
    }
}
