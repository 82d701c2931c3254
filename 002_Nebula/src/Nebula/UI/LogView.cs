/*
 * Scrolling message log that keeps at most 50 entries, newest at the top. While the view's
 * GameObject is inactive, Add stores the text in a string cache instead of creating objects. Show
 * reactivates the view and replays the cache oldest-first, so order is kept. The MapToggled event
 * hides or shows the existing message objects without deactivating the view, and messages added
 * during that time are created already hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Nebula.Unity;

namespace Nebula.UI
{
	public class LogView : BaseView
	{
		/// <summary>
		/// The cap applies both to live Text objects and to cached strings; in each case the oldest
		/// entry is dropped.
		/// </summary>
		private const int MAX_MESSAGES = 50;

		[SerializeField] protected GameObject originalText;
		[SerializeField] protected Transform content;
		[SerializeField] private ScrollRect scroll;

		private List<Text> mMessages = new List<Text>();
		private List<string> mCache = new List<string>();
		private LogMessageFormatter mFormatter = new LogMessageFormatter();

		private bool mVisibleContent = true;

		public virtual void OnEnable()
		{
			Events.MapToggled+=Events_GameMap;
		}

		public virtual void OnDisable()
		{
			Events.MapToggled-=Events_GameMap;
		}

		/// <summary>
		/// A true argument means the map is being shown, so the messages are hidden under it.
		/// </summary>
		void Events_GameMap (bool _visible)
		{
			if (_visible ) {
				HideContent();
			} else {
				ShowContent();
			}
		}

		private bool visible
		{
			get
			{
				// Unity's bool conversion makes a destroyed object test as false, so a destroyed
				// view counts as not visible.
				if(!gameObject) return false;
				return gameObject.activeSelf;
			}
		}

        private bool hided
        {
            get
            {
                return !visible;
            }
        }
	
		/// <summary>
		/// Called before each insert, so the count never goes past 50: at 50 it destroys index 49
		/// (the oldest), and the insert brings the count back to 50.
		/// </summary>
		private void RemoveLast()
		{
			if (mMessages.Count>=MAX_MESSAGES)
			{
                Text temp=mMessages[mMessages.Count-1];
                mMessages.RemoveAt(mMessages.Count-1);
				UnityEngine.Object.Destroy(temp.gameObject);
			}
			
		}

		private void AddToCache(string text)
		{
			if (mCache.Count>=MAX_MESSAGES)
			{
				mCache.RemoveAt(mCache.Count-1);
			}
			mCache.Insert(0,text);
		}

		private void PlaceFromCache()
		{
			// Walks from oldest to newest, because Add inserts at index 0; this leaves the newest
			// message on top.
			for (int i = mCache.Count-1; i>=0; i--) {
				Add(mCache[i]);
			}
			mCache.Clear();
		}

        // Add message to log
        public void Add(string text)
		{

			if(hided)
			{
				AddToCache(text);
				return;
			}
			
			// Read before the insert. A value of 1 means the reader was at the top, so the view is
			// pinned there again after the new row is added.
			var normPos = scroll.verticalNormalizedPosition;

			RemoveLast();

			GameObject obj = UnityEngine.Object.Instantiate(originalText);
			obj.GetComponent<Text>().text = text;
			obj.transform.SetParent(content,false);
			obj.transform.SetSiblingIndex(0);

			if (!mVisibleContent)
			{
				obj.SetActive(false);
			}

			mMessages.Insert(0, obj.GetComponent<Text>());

			if (Mathf.Approximately(1f, normPos)) scroll.verticalNormalizedPosition = 1f;

		}

		public void HideContent()
		{
			if (mVisibleContent)
			{
				mVisibleContent = false;
				for (int i = 0; i<mMessages.Count; i++) {
					mMessages[i].gameObject.SetActive(false);
				}
			}

		}

		public void ShowContent()
		{
			if (!mVisibleContent)
			{
				mVisibleContent = true;
				for (int i = 0; i<mMessages.Count; i++) {
					mMessages[i].gameObject.SetActive(true);
				}
			}

		}

		// Show log view
        public void Show()
		{
			// SetActive must come before PlaceFromCache so that hided is false; otherwise each
			// replayed Add would push its message straight back into the cache.
			if (hided && gameObject != null)
            {
                gameObject.SetActive(true);
                PlaceFromCache();
            }
		}

        // Hide log view
        public void Hide()
		{
			if (visible)
                gameObject.SetActive(false);
		}

		public LogMessageFormatter formatter
		{
			get
			{
				return mFormatter;
			}
		}

	}
}
