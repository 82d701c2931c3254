/*
 * Concrete game-actions component adding nothing to its base.
 */
using Nebula.Resources;
using Nebula.UI;
using Nebula.UI.Base;
using UnityEngine.UI;
using UnityEngine;
using Nebula.Client;

namespace Nebula.UI
{
	public class GameActions : GameActionsBase
	{
	}
}
