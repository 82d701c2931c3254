/*
 * Declares a MonoBehaviour component that has no fields or methods.
 */
using UnityEngine;

namespace Nebula.Test
{
    public class TestScreenSpot : MonoBehaviour
    {

    }
}
