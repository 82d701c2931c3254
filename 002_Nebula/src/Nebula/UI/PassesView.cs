/*
 * MonoBehaviour with no members, so it adds no behaviour.
 */
using UnityEngine;

namespace Nebula.UI
{
	public class PassesView : MonoBehaviour
	{
	}
}
