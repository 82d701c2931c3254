/*
 * Declares a MonoBehaviour with no members, so it adds no behavior.
 */
using UnityEngine;
using Game.Space;

namespace Nebula.Unity
{
	public class PlayerAudio : MonoBehaviour
	{
	}
}
