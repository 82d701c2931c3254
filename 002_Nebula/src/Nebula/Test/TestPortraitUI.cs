/*
 * A MonoBehaviour whose Update hook does no work each frame.
 */
using UnityEngine;

namespace Nebula.Test
{
	public class TestPortraitUI : MonoBehaviour 
	{
		
		void Update () 
		{
		}
	}
}
