/*
 * Has helpers that log a Unity Quaternion and a GameMath Quat, each tagged with its own prefix, so
 * the two can be compared in the console.
 */
using UnityEngine;
using GameMath;

namespace Nebula.Test
{
    [ExecuteInEditMode]
    public class TestMath : MonoBehaviour
    {
        void Update()
        {
            
        }

        void Out(Quaternion q)
        {
            // Writes the components in x, y, z, w order, with w set apart after a bar.
            Debug.LogFormat("UQ: {0},{1},{2}|{3}",q.x,q.y,q.z,q.w);
        }

        void Out(Quat q)
        {
            Debug.Log("MQ: " + q.ToString());
        }
    }
}
