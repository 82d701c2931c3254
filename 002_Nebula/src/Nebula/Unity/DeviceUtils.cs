/*
 * Works out a device's natural orientation from its physical screen diagonal, which it reads
 * through Android Java calls. GetNaturalOrientation always takes the Android path, so it needs the
 * Android player's Java classes at runtime.
 */
using UnityEngine;
using Game.Space;

namespace Nebula.Unity
{
	public class DeviceUtils
	{
		private const int SCREENLAYOUT_SIZE_MASK = 2;
		private const int SCREENLAYOUT_SIZE_LARGE = 3;
		
		private const float LIMIT_DEVICE_SIZE_IN_INCHES = 4.9f;

		public DeviceUtils()
		{
			
		}



		static NaturalOrientation GetNaturalAndroidOrientation()
		{
			#region 6.0+的规则
			var size = GetAndroidDeviceSizeInInches();

			// A diagonal strictly above 4.9 inches means landscape; 4.9 inches or less means
			// portrait.
			if (size > LIMIT_DEVICE_SIZE_IN_INCHES)
			{
				return NaturalOrientation.Landscape;
			}
			else
			{
				return NaturalOrientation.Portrait;

			} 
			#endregion
		}

		private static float GetAndroidDeviceSizeInInches()
		{
			// Goes from UnityPlayer.currentActivity to the default display and fills a
			// DisplayMetrics object. Each using block releases its Java reference.
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaClass displayMetricsClass = new AndroidJavaClass("android.util.DisplayMetrics"))
				{
					using (AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics"))
					{
						using (var activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
						{
							using (var windowManager = activity.Call<AndroidJavaObject>("getWindowManager"))
							{
								using (var display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
								{
									display.Call("getMetrics", new object[] { metrics });
									var dpi = metrics.Get<int>("densityDpi");
									var height = metrics.Get<int>("heightPixels");
									var width = metrics.Get<int>("widthPixels");
									var xdpi = metrics.Get<float>("xdpi");
									var ydpi = metrics.Get<float>("ydpi");
									// The diagonal in inches comes from the pixel density on each
									// axis. For example, 720x1280 at 320 dpi gives 2.25 and 4
									// inches, and sqrt(5.06+16) ≈ 4.59, so the device counts as
									// portrait.
									float wInches = width / xdpi;
									float hInches = height / ydpi;
									float powWidth = Mathf.Pow(wInches, 2);
									float powHeight = Mathf.Pow(hInches, 2);
									return Mathf.Sqrt(powWidth + powHeight);
								}
							}
						}
					}
				}
			}
		}

		public static NaturalOrientation GetNaturalOrientation()
		{
			return GetNaturalAndroidOrientation();
		}
	}

}
