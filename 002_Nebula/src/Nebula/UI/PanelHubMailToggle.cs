/*
 * Shows the unread mail count. It starts from GameData on enable and follows the count-changed
 * event while enabled. A zero or negative count shows an empty badge.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Mmo.Games;

namespace Nebula.UI
{
	public class PanelHubMailToggle : MonoBehaviour
	{
		public Text newMessageCountText;
	
		void OnEnable()
		{
			SetNewMessageCount(GameData.instance.newMailMessageCount);
			Events.NewMailMessageCountChanged += Events_NewMailMessageCountChanged;
		}
		
		void OnDisable()
		{
			Events.NewMailMessageCountChanged -= Events_NewMailMessageCountChanged;
		}
		
		void Events_NewMailMessageCountChanged (int count)
		{
			SetNewMessageCount(count);
		}
		
		private void SetNewMessageCount(int count)
		{
			if(count > 0)
			{
				newMessageCountText.text = count.ToString();
			}
			else
			{
				newMessageCountText.text = string.Empty;
			}
		}
	}
}
