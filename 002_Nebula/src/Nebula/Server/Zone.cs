/*
 * Holds a zone's identity, level, race, world type and one spawn point per race, and draws those
 * spawn points in the editor.
 */
using UnityEngine;
using Nebula.Server.Components;

namespace Nebula.Server
{
    [ExecuteInEditMode]
    [AddComponentMenu("Server/Objects/Zone")]
    public class Zone : MonoBehaviour
    {
        public string zoneID;
        public string zoneName;
        public int level;
        public Common.Race race;
        public Common.WorldType worldType;

        /// <summary>
        /// Точки спавна игроков различных рас
        /// </summary>
        public Vector3 humansSpawnPoint = new Vector3(300f, 10f, 120f);
        /// <summary>
        /// The spawn points are used as world coordinates, not as offsets from this object, so
        /// moving the Zone object leaves them where they are.
        /// </summary>
        public Vector3 borguzandsSpawnPoint = new Vector3(-145f, 10f, 157f);
        public Vector3 criptizidsSpawnPoint = new Vector3(-34f, 10f, -250f);

        void OnDrawGizmos()
        {
            // Each race's point gets a small sphere in its own colour (green, red or blue), and
            // white lines join the three points into a triangle.
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(humansSpawnPoint, 1f);

            Gizmos.color = Color.red;
            Gizmos.DrawSphere(borguzandsSpawnPoint, 1f);

            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(criptizidsSpawnPoint, 1f);

            Gizmos.color = Color.white;
            Gizmos.DrawLine(humansSpawnPoint, borguzandsSpawnPoint);
            Gizmos.DrawLine(borguzandsSpawnPoint, criptizidsSpawnPoint);
            Gizmos.DrawLine(criptizidsSpawnPoint, humansSpawnPoint);
        }
    }

}
