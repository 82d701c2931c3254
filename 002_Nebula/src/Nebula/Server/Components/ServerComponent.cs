/*
 * Root of the exported server components. Each subclass supplies its id and builds on the
 * "component" element created here. FormatVector writes a position as three comma-separated
 * numbers with one decimal.
 */
using Common;
using UnityEngine;
using System.Xml.Linq;

namespace Nebula.Server.Components
{
    public abstract class ServerComponent : MonoBehaviour
    {
        public abstract ComponentID componentID { get; }

        public virtual XElement ToXElement()
        {
            var componentElement = new XElement("component");
            componentElement.SetAttributeValue("id", componentID.ToString());
            return componentElement;
        }

        public static string FormatVector(Vector3 pos)
        {
            // The invariant culture keeps the decimal separator a dot, so commas only ever split
            // the parts; e.g. (1.5, 0, -2) gives "1.5,0.0,-2.0".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F1},{1:F1},{2:F1}", pos.x, pos.y, pos.z);
        }
    }
}
