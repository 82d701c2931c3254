/*
 * Gives a scene object a movement speed and exports it together with a fixed SIMPLE_MOVABLE sub
 * type.
 */
using UnityEngine;

using System.Xml.Linq;
using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Simple Movable")]
    public class ServerSimpleMovableComponent : ServerComponent
    {
        public float speed;

        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.SIMPLE_MOVABLE_OBJECT;
            }
        }

        public override XElement ToXElement()
        {
            var xml = base.ToXElement();
            // The class derives from ServerComponent rather than ServerMultiComponent, so the
            // sub_type attribute is written here instead of by a base class.
            xml.SetAttributeValue("sub_type", ComponentSubType.SIMPLE_MOVABLE.ToString());
            xml.SetAttributeValue("speed", speed.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            return xml;
        }
    }
}
