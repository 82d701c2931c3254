using Nebula.Client.Tasks;
using Nebula.Connections;
using Nebula.Connections.Ouroboros;
using Nebula.Resources;
using Nebula.UI;
using Nebula.UI.Base;
using UnityEngine.UI;
using Nebula.Units.Items;
using UnityEngine;
using Nebula.Client;

namespace Nebula.UI
{
	/// <summary>
	/// This class adds nothing, and all behaviour comes from GameActionsBase.
	/// </summary>
	public class GameActions : GameActionsBase
	{
	}
}
