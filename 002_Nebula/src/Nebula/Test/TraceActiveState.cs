/*
 * A MonoBehaviour with OnEnable and OnDisable hooks whose bodies are empty.
 */
using UnityEngine;

namespace Nebula.Test
{
    public class TraceActiveState : MonoBehaviour
    {

        void OnEnable()
        {


        }


        void OnDisable()
        {


        }
    }
}
