/*
 * Scene marker holding an event's ID, cooldown, radius and description. In the editor its radius
 * shows as a translucent yellow sphere.
 */
using UnityEngine;

namespace Nebula.Server
{
    [AddComponentMenu("Server/Objects/Event")]
    public class EVENT : MonoBehaviour
    {
        public string eventID;
        public float cooldown;
        public float radius;
        public string description;

        void OnDrawGizmos()
        {
            Color yellow = Color.yellow;
            yellow.a = 0.3f;
            Gizmos.color = yellow;
            Gizmos.DrawSphere(transform.position, radius);
        }
    }

}
