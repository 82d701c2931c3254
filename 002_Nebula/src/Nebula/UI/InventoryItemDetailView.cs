/*
 * Extends the item detail panel with two child tabs, SkillTab and SetSkillTab, and two buttons
 * that switch between them. OnSkillInfo and OnSetSkillInfo each open one tab, close the other and
 * show only the button leading to the tab that is closed. The base class's set and skill view
 * hooks are overridden to open or hide these tabs. SetSetView offers the set-skill button only for
 * ship modules that belong to a set.
 */
using UnityEngine;
using Common;
using Nebula.Client;
using Nebula.UI.Base;
using UnityEngine.UI;
using Nebula.Client.Inventory;

namespace Nebula.UI
{
	public class InventoryItemDetailView : DetailViewBase
	{
		public Button mSkillInfoToggle;
		public Button mSetSkillInfoToggle;

		private void HideSkillInfo()
		{
			DeactivateSetSkillTab();
			DeactivateSkillTab();
			mSetSkillInfoToggle.gameObject.SetActive(false);
			mSkillInfoToggle.gameObject.SetActive(false);
		}

		/// <summary>
		/// Opens the skill tab and leaves visible only the button that leads to the set-skill tab.
		/// </summary>
		public void OnSkillInfo()
		{
			ActivateSkillTab();
			DeactivateSetSkillTab();
			mSetSkillInfoToggle.gameObject.SetActive(true);
			mSkillInfoToggle.gameObject.SetActive(false);
		}

		public void OnSetSkillInfo()
		{
			DeactivateSkillTab();
			ActivateSetSkillTab();
			mSetSkillInfoToggle.gameObject.SetActive(false);
			mSkillInfoToggle.gameObject.SetActive(true);
		}

		/// <summary>
		/// Both buttons are checked because HideSkillInfo uses them without null checks.
		/// </summary>
		protected override void ClearDetail()
		{
			base.ClearDetail();
			if (mSkillInfoToggle != null && mSetSkillInfoToggle != null)
			{
				HideSkillInfo();
			}
		}

        void DeactivateSkillTab()
        {
            if (gameObject)
            {
                var child = gameObject.GetChildrenWithName("SkillTab");
                if (child)
                {
                    child.SetActive(false);
                }
            }
        }

        void DeactivateSetSkillTab()
        {
			var child = gameObject.GetChildrenWithName("SetSkillTab");
			if (child)
			{
				child.SetActive(false);
			}
        }

		void ActivateSkillTab()
		{
			var child = gameObject.GetChildrenWithName("SkillTab");
			if (child)
			{
				child.SetActive(true);
			}
		}

		void ActivateSetSkillTab()
		{
			var child = gameObject.GetChildrenWithName("SetSkillTab");
			if (child)
			{
				child.SetActive(true);
			}
		}

		/// <summary>
		/// With a player present the skill tab opens first, and the block below then decides
		/// whether the set-skill button is offered.
		/// </summary>
		protected override void SetSetView()
		{
			base.SetSetView();

			if (player != null)
			{
				OnSkillInfo();
			}
			else
			{
				DeactivateSetSkillTab();
			}

			if (mItem != null)
			{
				// True for any item that is not a ship module and for a module not in a set, so
				// only a ship module in a set reaches the else branch.
				if (mItem.Object.Type != InventoryObjectType.SHIP_MODULE ||
				    (mItem.Object.Type == InventoryObjectType.SHIP_MODULE &&
				     !((mItem.Object as ClientShipModule).IsBelongToSet)))
				{
					DeactivateSetSkillTab();
					if (mSetSkillInfoToggle != null)
					{
						mSetSkillInfoToggle.DeactivateSelf();
					}
				}
				else
				{
					if (mSetSkillInfoToggle != null)
					{
	                	mSetSkillInfoToggle.ActivateSelf();
					}
				}
			}
		}

		protected override void ResetSetView()
		{
			base.ResetSetView();
			DeactivateSetSkillTab();
            // Unity's implicit bool check also skips a button whose object has already been
            // destroyed.
            if (mSetSkillInfoToggle
            	&& mSetSkillInfoToggle.gameObject)
            {
                mSetSkillInfoToggle.gameObject.SetActive(false);
            }
		}

		protected override void SetSkillView()
		{
			base.SetSkillView();

            if (player != null)
            {
				ActivateSkillTab();
            }
			else
			{
				DeactivateSkillTab();
			}
		}

		protected override void ResetSkillView()
		{
			base.ResetSkillView();
			DeactivateSkillTab();
			if (mSkillInfoToggle
				&& mSkillInfoToggle.gameObject)
			{
				mSkillInfoToggle.gameObject.SetActive(false);
			}
		}
	}
}
