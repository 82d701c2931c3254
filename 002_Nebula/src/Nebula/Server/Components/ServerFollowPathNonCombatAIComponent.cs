/*
 * Exports a non-combat AI that follows a path of scene transforms. Their positions are joined into
 * a single path attribute. In the editor the path is drawn as a closed green loop, with a yellow
 * line from the object to the first point.
 */
using Common;
using System.Text;
using System.Xml.Linq;
using Nebula.Server;
using UnityEngine;

namespace Nebula.Server.Components
{
    [AddComponentMenu("Server/Objects/Components/Follow Path Non Combat AI")]
    [DisallowMultipleComponent]
    public class ServerFollowPathNonCombatAIComponent : ServerBaseAIComponent
    {
        public Transform[] path = null;

        public override ComponentSubType subType
        {
            get { return ComponentSubType.FollowPath; }
        }

        public override XElement ToXElement()
        {
            var componentElement = base.ToXElement();
            var sb = new StringBuilder();

            // path must be non-null here. Each point becomes "x,y,z" through FormatVector, with
            // ";" between points and none after the last, e.g. "1.0,0.0,2.0;3.0,0.0,4.0". An empty
            // array exports an empty string.
            for (var i = 0; i < path.Length; i++)
            {
                sb.Append(FormatVector(path[i].position));
                if (i != path.Length - 1)
                {
                    sb.Append(";");
                }
            }

            componentElement.SetAttributeValue("path", sb.ToString());
            return componentElement;
        }

        void OnDrawGizmos()
        {
            // Returning early on a null or empty path also keeps path[0] below from being read.
            if (path == null || path.Length == 0)
            {
                return;
            }
            
            Gizmos.color = Color.green;

            for (int i = 0; i < path.Length; i++)
            {
                Gizmos.DrawSphere(path[i].position, 1.0f);

                if (i < path.Length - 1)
                {
                    Gizmos.DrawLine(path[i].position, path[i + 1].position);
                }
                else if (i == path.Length - 1)
                {
                    // The last point links back to the first, which closes the loop; a single
                    // point links to itself.
                    Gizmos.DrawLine(path[i].position, path[0].position);
                }
            }

            Gizmos.color = Color.yellow;

            Gizmos.DrawLine(this.transform.position, path[0].position);
        }
    }
}
