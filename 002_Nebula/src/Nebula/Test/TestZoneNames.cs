/*
 * When the A key is pressed, logs the display name of zone "H1" in three ways. It prints the raw
 * zone data value, then a lookup of that value through a string sub-cache built once in Start,
 * then the resource string for "H1_NAME".
 */
using UnityEngine;
using Nebula.Resources;

namespace Nebula.Test
{
    public class TestZoneNames : MonoBehaviour
    {
        StringSubCache<string> stringsCache;

        void Start()
        {
            stringsCache = new StringSubCache<string>(Game.Space.Singleton<NRes>.Get.strings);
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                Debug.Log(Game.Space.Singleton<NRes>.Get.raw.ZoneForId("H1").DisplayName());
                // The zone display name is passed as both arguments to the cache lookup.
                Debug.Log(stringsCache.String(Game.Space.Singleton<NRes>.Get.raw.ZoneForId("H1").DisplayName(), Game.Space.Singleton<NRes>.Get.raw.ZoneForId("H1").DisplayName()));

                Debug.Log(this.ResourceString("H1_NAME"));

            }
        }
    }
}
