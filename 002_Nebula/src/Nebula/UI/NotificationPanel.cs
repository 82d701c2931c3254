/*
 * Keeps a list of notification views in step with GameData.instance.notifications. Every pass
 * compares the stored notifications with the views in mViews and builds a list of add, update and
 * remove changes in mChanges. HandleChanges then applies that list, creating, refreshing or
 * destroying views. A pass runs when Events.NotificationsUpdated fires and on a timer, and the
 * timer also asks the server for fresh notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Mmo.Games;
using System.Collections.Generic;
using Nebula.Client.Notifications;

namespace Nebula.UI
{
    public class NotificationPanel : MonoBehaviour
    {
        private const float UPDATE_INTERVAL = 10f;
        public GameObject notificationViewPrefab;
        public Transform content;
        public Button closeButton;

        /// <summary>
        /// The first timed refresh comes 3 s after the panel appears; later ones follow every
        /// UPDATE_INTERVAL (10 s).
        /// </summary>
        private float mTimer = 3f;
        /// <summary>
        /// Pairs each shown notification with its view. Views are matched to notifications by the
        /// view's notificationID.
        /// </summary>
        private readonly List<NotificationData> mViews = new List<NotificationData>();
        private readonly List<ObjectChange<Notification>> mChanges = new List<ObjectChange<Notification>>();

        public class NotificationData
        {
            public Notification notification;
            public NotificationView view;

            public void UpdateView(Notification n)
            {
                this.notification = n;
                view.UpdateNotification(notification);
            }
        }

        void OnEnable()
        {
            Events.NotificationsUpdated += Events_NotificationsUpdated;

            closeButton.onClick.RemoveAllListeners();
            closeButton.onClick.AddListener(() => 
            {
                MainCanvas.Get.Destroy(CanvasPanelType.NotificationPanel);
            });

            // Requests notifications as soon as the panel is enabled; the reply drives a pass
            // through Events_NotificationsUpdated.
            SelectCharacterGame.Instance().GetNotifications();
        }

        void OnDisable()
        {
            Events.NotificationsUpdated -= Events_NotificationsUpdated;
        }

        void Update()
        {
            mTimer -= Time.deltaTime;

            // Each timed pass first rebuilds the views from the data already held, then asks for
            // an update. So a server reply is shown either by the event or, at the latest, on the
            // next pass.
            if (mTimer <= 0f)
            {
                mTimer = UPDATE_INTERVAL;
                UpdateNotifications();
                SelectCharacterGame.Instance().GetNotifications();
            }

        }

        private void UpdateNotifications()
        {
            // mChanges is rebuilt from scratch, so every pass works only on the current state.
            mChanges.Clear();

            foreach (KeyValuePair<string, Notification> pair in GameData.instance.notifications.notifications)
            {
                if (ContainsView(pair.Value))
                {
                    mChanges.Add(new ObjectChange<Notification>()
                    {
                        ChangeType = ChangeType.UPDATE,
                        TargetObject = pair.Value
                    });
                }
                else
                {
                    // A notification with no view yet gets a change whose ChangeType is left at
                    // its default value.
                    mChanges.Add(new ObjectChange<Notification>()
                    {
                        TargetObject = pair.Value
                    });
                }                
            }

            foreach (NotificationData nd in mViews)
            {
                // Views whose notification ID is no longer stored are queued for removal.
                if (!GameData.instance.notifications.notifications.ContainsKey(nd.view.notificationID))
                {
                    mChanges.Add(new ObjectChange<Notification>() {
                        ChangeType = ChangeType.REMOVE,
                        TargetObject = nd.notification
                    });
                }
            }

            HandleChanges();
        }

        private void HandleChanges()
        {
            foreach (ObjectChange<Notification> change in mChanges)
            {
                switch (change.ChangeType)
                {
                    case ChangeType.ADD:
                        {
                            AddNotification(change);
                        }
                        break;

                    case ChangeType.REMOVE:
                        {
                            RemoveNotification(change);
                        }
                        break;

                    case ChangeType.UPDATE:
                        {
                            UpdateNotification(change);
                        }
                        break;
                }
            }
        }

        private void AddNotification(ObjectChange<Notification> change)
        {
            GameObject newView = Instantiate(notificationViewPrefab);
            NotificationView notificationView = newView.GetComponent<NotificationView>();
            NotificationData nd = new NotificationData()
            {
                notification = change.TargetObject,
                view = notificationView,
            };

            // The view is registered before the first refresh, so a later pass sees it through
            // ContainsView.
            mViews.Add(nd);
            nd.UpdateView(nd.notification);
            newView.transform.SetParent(content, false);
        }

        private void RemoveNotification(ObjectChange<Notification> change)
        {
            // The match is by notification id. If no view matches, the change is ignored.
            int idx = mViews.FindIndex(nd => nd.view.notificationID == change.TargetObject.id);

            if (idx >= 0)
            {
                NotificationData data = mViews[idx];
                mViews.RemoveAt(idx);
                Destroy(data.view.gameObject);
            }
        }

        private void UpdateNotification(ObjectChange<Notification> change)
        {
            int idx = mViews.FindIndex(nd => nd.view.notificationID == change.TargetObject.id);

            if (idx >= 0)
            {
                mViews[idx].UpdateView(change.TargetObject);
            }
        }

        private bool ContainsView(Notification n)
        {
            var ndata = mViews.Find(nd => nd.view.notificationID == n.id);

            return ndata != null;
        }

        void Events_NotificationsUpdated()
        {
            UpdateNotifications();
        }
    }
}
