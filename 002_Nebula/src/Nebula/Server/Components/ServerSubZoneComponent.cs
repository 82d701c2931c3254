/*
 * Marks a sub zone with an ID and two radii around the object's position. It exports them as XML
 * attributes and draws both radii in the editor.
 */
using UnityEngine;
using System.Xml.Linq;

using System.Globalization;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Sub Zone")]
    [RequireComponent(typeof(NebulaObjectComponentData))]
    public class ServerSubZoneComponent : ServerComponent
    {
        public int subZoneID;
        public float innerRadius;
        public float outerRadius;

        public override Common.ComponentID componentID
        {
            get { return Common.ComponentID.SUB_ZONE; }
        }

        public override XElement ToXElement()
        {
            XElement xml = base.ToXElement();
            xml.SetAttributeValue("subzone_id", subZoneID.ToString());
            // Radii are written with two decimals and a dot separator, so 12.5 becomes "12.50".
            xml.SetAttributeValue("inner_radius", innerRadius.ToString("F2", CultureInfo.InvariantCulture));
            xml.SetAttributeValue("outer_radius", outerRadius.ToString("F2", CultureInfo.InvariantCulture));
            return xml;
        }

        /// <summary>
        /// Editor-only display switches; they are not written to the XML.
        /// </summary>
        public bool gizmoShowInnerRadius = true;
        public bool gizmosShowOuterRadius = true;
        /// <summary>
        /// Виозуальное отображение зоны
        /// </summary>
        void OnDrawGizmos()
        {
            // Both spheres are wire frames centred on the transform's world position, green for
            // the inner radius and yellow for the outer. Clearing a switch hides its sphere.
            if (gizmoShowInnerRadius)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(transform.position, innerRadius);
            }

            if (gizmosShowOuterRadius)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawWireSphere(transform.position, outerRadius);
            }
        }
    }
}
