using UnityEngine;

namespace Nebula.Server.Components
{
    /// <summary>
    /// Object data that a sub zone needs beside it.
    /// </summary>
    [DisallowMultipleComponent]
    public class NebulaObjectComponentData : MonoBehaviour
    {
    }
}
