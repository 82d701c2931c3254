/*
 * Maps each of eight hub view types to its prefab resource path under Prefabs/UI/Hub through
 * AddView.
 */
using UnityEngine;
using Nebula.UI.Base;
using Game.Space;

namespace Nebula.UI
{
	public class PanelHub : PanelHubBase
	{
		protected override void InitViews()
		{
			AddView(ViewType.Inventory, "Prefabs/UI/Hub/inventory");
			AddView(ViewType.Auction, "Prefabs/UI/Hub/auction");
			AddView(ViewType.Mailbox, "Prefabs/UI/Hub/mail");
			AddView(ViewType.ShipStats, "Prefabs/UI/Hub/ship");
			AddView(ViewType.SkillLine, "Prefabs/UI/Hub/skills");
			AddView(ViewType.Coalition, "Prefabs/UI/Hub/coalition");
			AddView(ViewType.Friends, "Prefabs/UI/Hub/friends");
            AddView(ViewType.RaceStats, "Prefabs/UI/Hub/race");
		}
	}
}
