/*
 * Maps teleport zone IDs 1001, 1002 and 1003 to child world names; any other ID logs an error and
 * yields an empty string.
 */
using UnityEngine;

namespace Nebula.Unity
{
    public class ZoneTeleportResolver
    {
        public string ResolveChildWorld(int zoneID)
        {
            switch (zoneID)
            {
                case 1001:
                    return "H1_01";
                case 1002:
                    return "H1_02";
                case 1003:
                    return "H1";
                default:
                    Debug.LogErrorFormat("unknow teleport zone ID = {0}", zoneID);
                    return string.Empty;

            }            
        }
    }
}
