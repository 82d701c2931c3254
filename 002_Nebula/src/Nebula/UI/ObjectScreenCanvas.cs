/*
 * Keeps one canvas across scene loads. The first instance to Awake survives; any later instance
 * destroys itself. The static flag is never reset.
 */
using UnityEngine;
using Common;
using Game;
using Unity = Nebula.Unity;

namespace Nebula.UI
{
	public class ObjectScreenCanvas : Game.Space.Singleton<ObjectScreenCanvas>
	{
		private static bool alreadyCreated = false;

		void Awake()
		{
			if(alreadyCreated == false)
			{
				alreadyCreated = true;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
				return;
			}
		}

		void Start()
		{

		}

		void Update()
		{

		}
	}
}
