/*
 * Shows notification messages as timed pop-ups, one at a time, in queue order. Add appends to
 * mDataList and starts CorShowViews only when no display loop is running, which mShowed tracks.
 * New notification events are turned into text and queued with a 5 s display time each.
 */
using System.Collections;
using System.Collections.Generic;
using Nebula.Client.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;

namespace Nebula.UI
{
    public class NotificationMessageHandler : Singleton<NotificationMessageHandler>
    {
        public class Data
        {
            public string text;
            public float interval;
        }

        public GameObject viewPrefab;
        private GameObject mView;

        private readonly List<Data> mDataList = new List<Data>();
        private bool mShowed;

        void OnEnable()
        {
            UnityEvents.NewNotifications += UnityEvents_NewNotifications;
        }

        void OnDisable()
        {
            UnityEvents.NewNotifications -= UnityEvents_NewNotifications;
        }

        public void Add(string msg, float interval)
        {
            mDataList.Add(new Data() { text = msg, interval = interval });

            // Messages added while the loop is running join the queue and are shown after the
            // current ones.
            if (!mShowed)
            {
                StartCoroutine(CorShowViews());
            }
        }

        /// <summary>
        /// Prefers the main canvas and falls back to the store canvas.
        /// </summary>
        private Transform canvasTransform
        {
            get
            {
                if (MainCanvas.Get)
                {
                    return MainCanvas.Get.transform;
                }
                else
                    if (StoreCanvas.Get)
                    {
                        return StoreCanvas.Get.transform;
                    }

                return null;
            }
        }

        private IEnumerator CorShowViews()
        {
            mShowed = true;

            while (mDataList.Count > 0)
            {
                if (mView)
                {
                    Destroy(mView);
                    mView = null;
                }

                Data data = mDataList[0];
                mDataList.RemoveAt(0);

                // With no canvas available, the dequeued message is dropped without waiting, and
                // the loop moves straight on to the next one.
                if (canvasTransform != null)
                {
                    mView = Instantiate(viewPrefab);

                    mView.GetComponentInChildren<Text>().text = data.text;
                    mView.transform.SetParent(canvasTransform, false);

                    // Each message stays up for its own interval. Three new notifications at 5 s
                    // each take about 15 s to show in turn.
                    yield return new WaitForSeconds(data.interval);

                    if (mView)
                    {
                        Destroy(mView);
                        mView = null;
                    }
                }
            }

            mShowed = false;
        }

        private void UnityEvents_NewNotifications(Dictionary<string, Notification> newNotifications)
        {
            foreach (KeyValuePair<string, Notification> pair in newNotifications)
            {
                string notificationText = NotificationView.ComposeNotificationText(pair.Value);

                Add(notificationText, 5f);
            }
        }
    }
}
