/*
 * Base for auction filter toggles: the Toggle on the same object decides whether the filter is
 * active, and subclasses build the AuctionFilter itself.
 */
using Nebula.Client.Auction;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public abstract class BaseFilterView : MonoBehaviour
	{
		private Toggle mToggle;
		public abstract AuctionFilter GetFilter();

		public virtual void Start()
		{
			CheckToggle();
		}

		/// <summary>
		/// The Toggle is looked up lazily, so hasFilter, ResetFilter and Set work even when called
		/// before Start.
		/// </summary>
		private void CheckToggle()
		{
			if (!mToggle)
			{
				mToggle = GetComponent<Toggle>();
			}
		}

		public virtual bool hasFilter
		{
			get
			{
				CheckToggle();
				return mToggle.isOn;
			}
		}

		public virtual void ResetFilter()
		{
			CheckToggle();
			mToggle.isOn = false;
		}

		public virtual void Set()
		{
			CheckToggle();
			mToggle.isOn = true;
		}
	}
}
