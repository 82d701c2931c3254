/*
 * Describes a planet object for server export by adding a nebula element name, a slot count and a
 * planet type to the base XML element.
 */
using UnityEngine;
using Nebula.Server.Components;

using xsdNebula = Common;
using System.Xml.Linq;

namespace Nebula.Server.Components
{
    /// <summary>
    /// Adding this component in the editor also adds the bot, Nebula object and model components,
    /// and Unity will not let them be removed while this one is present.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(ServerBotComponent))]
    [AddComponentMenu("Server/Objects/Components/Planet Object")]
    [RequireComponent(typeof(ServerNebulaObjectComponent))]
    [RequireComponent(typeof(ServerModelComponent))]
    public class ServerPlanetComponent : ServerComponent
    {
        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.PLANET_OBJECT;
            }
        }
        public string nebulaElement;
        public int maxSlots;
        public xsdNebula.PlanetType planetType;

        public override XElement ToXElement()
        {
            var xml = base.ToXElement();
            xml.SetAttributeValue("nebula_element", nebulaElement);
            xml.SetAttributeValue("max_slots", maxSlots.ToString());
            xml.SetAttributeValue("planet_type", planetType.ToString());
            return xml;
        }
    }
}
