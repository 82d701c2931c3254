/*
 * Logs a message at start and each time another collider enters or leaves this object's trigger,
 * printing that collider's name.
 */
using UnityEngine;

namespace Nebula.Test
{
    public class TestObjectWithRigidBody : MonoBehaviour
    {
        void Start()
        {
            print("start rigidbody");
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter(Collider other)
        {
            print("collider entered " + other.name);
        }

        void OnTriggerExit(Collider other)
        {
            print("collider exited " + other.name);
        }
    }
}
