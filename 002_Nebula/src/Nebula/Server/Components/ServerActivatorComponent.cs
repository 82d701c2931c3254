/*
 * Abstract base for activatable objects. It fixes the activatable_object id and adds cooldown and
 * radius attributes to the element built by the multi-component base.
 */
using Common;
using UnityEngine;
using System.Xml.Linq;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    public abstract class ServerActivatorComponent : ServerMultiComponent
    {
        public float cooldown = 0.0f;
        public float radius = 0.0f;

        public override ComponentID componentID
        {
            get { return ComponentID.activatable_object; }
        }

        public override XElement ToXElement()
        {
            var componentElement = base.ToXElement();
            // F2 with the invariant culture always gives two decimals and a dot separator whatever
            // the machine locale, e.g. 1.5 becomes "1.50".
            componentElement.SetAttributeValue("cooldown", cooldown.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            componentElement.SetAttributeValue("radius", radius.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            return componentElement;
        }
    }
}
