/*
 * A plain scene component with no methods; its public asteroid settings are filled in through the
 * editor inspector.
 */
using UnityEngine;

namespace Nebula.Server
{
    [AddComponentMenu("Server/Objects/Asteroid")]
    public class ASTEROID : MonoBehaviour
    {
        public int asteroidID = 0;
        public bool forceCreate = false;
        public string dataID;
        public float respawnInterval;
        public string modelID;
    }
}
