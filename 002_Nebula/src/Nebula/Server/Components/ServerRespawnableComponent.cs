/*
 * Holds a respawn interval for a scene object and writes it into the RESPAWN element as an
 * "interval" attribute.
 */
using UnityEngine;

using System.Xml.Linq;
using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Respawn")]
    public class ServerRespawnableComponent : ServerComponent
    {
        public float interval;

        public override Common.ComponentID componentID
        {
            get { return Common.ComponentID.RESPAWN; }
        }

        public override XElement ToXElement()
        {
            XElement xml = base.ToXElement();
            // F2 with the invariant culture rounds to two decimals with a dot separator, so 0.333
            // becomes "0.33".
            xml.SetAttributeValue("interval", interval.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            return xml;
        }
    }
}
