/*
 * On enable, activates the objects for the current orientation from UserSettings and deactivates
 * the rest. Deactivation runs first, so an object listed in both arrays ends up active. Nothing
 * changes when there is no settings instance.
 */
using UnityEngine;

namespace Nebula.UI
{
	public class OrientationObjectSelector : MonoBehaviour
	{
		public GameObject[] landscapeObjects = null;
		public GameObject[] portraitObjects = null;

		void OnEnable()
		{
			var userSettings = Unity.UserSettings.instance;
			if(userSettings != null)
			{
				if(userSettings.isPortaitMode)
				{
					foreach(var o in landscapeObjects)
					{
						o.SetActive(false);
					}
					foreach(var o in portraitObjects)
					{
						o.SetActive(true);
					}
				}
				else
				{
					foreach(var o in portraitObjects)
					{
						o.SetActive(false);
					}
					
					foreach(var o in landscapeObjects)
					{
						o.SetActive(true);
					}
				}
			}
		}
	}
}
