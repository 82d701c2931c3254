/*
 * Activator variant that carries a pirate count, which it appends to the inherited element under
 * the SPAWN_PIRATE_ACTIVATOR sub type.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Spawn Pirates Activator")]
    public class SpawnPirateActivatorComponent : ServerActivatorComponent
    {
        public int pirateCount;

        public override ComponentSubType subType
        {
            get { return ComponentSubType.SPAWN_PIRATE_ACTIVATOR; }
        }

        public override XElement ToXElement()
        {
            var xml = base.ToXElement();
            xml.SetAttributeValue("pirate_count", pirateCount.ToString());
            return xml;
        }

        /// <summary>
        /// Shows the inherited radius as a solid yellow sphere at half opacity, drawn in the editor
        /// whenever gizmos are on.
        /// </summary>
        void OnDrawGizmos()
        {
            Color yellow = Color.yellow;
            Gizmos.color = new Color(yellow.r, yellow.g, yellow.b, 0.5f);
            Gizmos.DrawSphere(transform.position, radius);
        }
    }
}
