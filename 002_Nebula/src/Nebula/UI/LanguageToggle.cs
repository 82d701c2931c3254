/*
 * Marks a Toggle with the language string that is chosen when it is switched on.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Unity;

namespace Nebula.UI
{
	[RequireComponent(typeof(Toggle))]
	public class LanguageToggle : MonoBehaviour
	{
		public string language;
	}
}
