/*
 * Shows one notification in the UI. It turns the notification into localized text according to its
 * source service and subtype, and shows the ok button only while a response is still pending. The
 * player's ok or delete choice goes to SelectCharacterGame, which is then asked for the
 * notification list again. mNotification is the state all the methods share. Call
 * UpdateNotification first; until it has run, the button handlers only clear the view.
 */
using UnityEngine;
using UnityEngine.UI;

using Nebula.Client;
using Nebula.Client.Notifications;
using Nebula.Mmo.Games;

using Common;
using ServerClientCommon;
using Nebula.Unity;

namespace Nebula.UI
{
	public class NotificationView: MonoBehaviour
	{
		public Text notificationText;
		public Button okButton;
		public Button deleteButton;

		private Notification mNotification;

		public NotificationView()
		{
		}

		/// <summary>
		/// Builds text for ServerService notifications. FullLocationAlert reads a zone id from data
		/// key 85, looks up that zone's localized display name and puts it into the localized
		/// template. PurchaseSuccessAlert reads an int amount from key 193. Any other subtype gives
		/// an empty string. This method catches no exceptions, so a lookup or format error reaches
		/// the caller.
		/// </summary>
		private static string ComposeServerNotification(Notification notification)
		{
			switch (notification.subType)
			{
			case NotificationSubType.FullLocationAlert:
				{
					string str = notification.text;
					var h = notification.data;
					
					string zoneId = h.GetValue<string>(85, string.Empty);
					
					var zone = NRes.Get.raw.ZoneForId(zoneId);
					var zoneName = NRes.Get.strings.Get(zone.DisplayName());
					
					return string.Format(NRes.Get.strings.Get(str), zoneName);
				}
			case NotificationSubType.PurchaseSuccessAlert:
				{
					var h = notification.data;
					int amount = h.GetValue<int>(193, 0);
					return string.Format(NRes.Get.strings.Get("s_you_item_purchased"), amount);
				}
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Picks a branch by source service, then by subtype. Each service branch that matches its
		/// subtype returns the text it builds. That text is empty when data is null or when
		/// string.Format throws. A ServerService notification always returns from
		/// ComposeServerNotification. For the other services, a subtype with no branch falls
		/// through to the generic LocalizedName and HumanInputRequired checks. Example:
		/// FriendRequestReceivedAlert with key 228 "pilot" and key 7 "hi" fills {0} and {1} of the
		/// localized template in that order. Data key 228 serves as a zone name for airdrops and as
		/// a username for friend requests. Key 189 serves as a username or as a clan name.
		/// </summary>
		public static string ComposeNotificationText(Notification notification)
		{
			if (notification.sourceServiceType == NotificationSourceServiceType.ServerService)
			{
				return ComposeServerNotification(notification);
			}
			else if (notification.sourceServiceType == NotificationSourceServiceType.CoalitionService)
			{
				if (notification.subType == NotificationSubType.NeedElectorsResultsAreIn)
				{
					string s = string.Empty;
					var h = notification.data;
					if (h != null)
					{
						// The race arrives as an int under key 11 and is cast to Race; a missing
						// key gives 0.
						Race race = (Race)h.GetValue<int>(11, 0);
						try
						{
							s = string.Format(NRes.Get.strings.Get(notification.text), CommonUtils.RaceName(race));
						}
						catch (System.Exception)
						{
							s = string.Empty;
						}
					}
					return s;
				}
			}
			else if (notification.sourceServiceType == NotificationSourceServiceType.USAService)
			{
				if (notification.subType == NotificationSubType.FreeAccessAirdropAlert)
				{
					string s = string.Empty;
					var h = notification.data;
					if (h != null)
					{
						string zoneName = h.GetValue<string>(228, string.Empty);
						try
						{
							s = string.Format(NRes.Get.strings.Get(notification.text), zoneName);
						}
						catch (System.Exception)
						{
							s = string.Empty;
						}
					}
					return s;
				}
			}
			else if (notification.sourceServiceType == NotificationSourceServiceType.FriendsService)
			{
				if (notification.subType == NotificationSubType.FriendRequestReceivedAlert)
				{
					string s = string.Empty;
					var h = notification.data;
					if (h != null)
					{
						string username = h.GetValue<string>(228, string.Empty);
						string commMsg = h.GetValue<string>(7, string.Empty);
						try
						{
							s = string.Format(NRes.Get.strings.Get(notification.text), username, commMsg);
						}
						catch (System.Exception)
						{
							s = string.Empty;
						}
					}
					return s;
				}
				else if (notification.subType == NotificationSubType.FriendRequestAcceptedAlert)
				{
					string s = string.Empty;
					var h = notification.data;
					if (h != null)
					{
						string username = h.GetValue<string>(189, string.Empty);
						try
						{
							s = string.Format(NRes.Get.strings.Get(notification.text), username);
						}
						catch (System.Exception)
						{
							s = string.Empty;
						}
					}
					return s;
				}
			}
			else if (notification.sourceServiceType == NotificationSourceServiceType.ClanService)
			{
				if (notification.subType == NotificationSubType.AcceptedToClanAlert)
				{
					string s = string.Empty;
					var h = notification.data;
					if (h != null)
					{
						string clanName = h.GetValue<string>(189, string.Empty);
						try
						{
							s = string.Format(NRes.Get.strings.Get(notification.text), clanName);
						}
						catch (System.Exception)
						{
							s = string.Empty;
						}
					}
					return s;
				}
			}

			// The template comes from formatParameters.key and its arguments from
			// argumentParameters. No exception is caught here, so a template that does not match
			// its arguments throws to the caller.
			if (notification.subType == NotificationSubType.LocalizedName)
			{
				FormatParameters fp = notification.formatParameters;

				string f = NRes.Get.strings.Get(fp.key);
				return string.Format(f, fp.argumentParameters);
			}
			else if (notification.subType == NotificationSubType.HumanInputRequired)
			{
				// This text is returned as stored, without a localization lookup.
				return notification.text;
			}

			return string.Empty;
		}

		/// <summary>
		/// A null notification clears the text and hides both buttons. Otherwise the delete button
		/// is always shown. The ok button is shown only when a respond action exists and the
		/// notification has not been handled yet.
		/// </summary>
		public void UpdateNotification(Notification notification)
		{
			mNotification = notification;
			if (mNotification == null)
			{
				Clear();
				return;
			}

			Debug.Log(string.Format("update notification = [{0}, {1}, {2}]", mNotification.sourceServiceType, mNotification.subType, mNotification.text).Color("green"));

			notificationText.text = ComposeNotificationText(mNotification);
			if (!deleteButton.gameObject.activeSelf)
				deleteButton.gameObject.SetActive(true);

			if (mNotification.respondAction == NotficationRespondAction.None || mNotification.handled)
			{
				if (okButton.gameObject.activeSelf)
					okButton.gameObject.SetActive(false);
			}
			else
			{
				if (!okButton.gameObject.activeSelf)
					okButton.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Passes false to HandleNotification, then asks again for the notification list. Only the
		/// delete button is hidden. The text, the ok button and mNotification stay as they are
		/// until the next UpdateNotification.
		/// </summary>
		public void OnDeleteButton()
		{
			if (mNotification == null)
			{
				Clear();
				return;
			}
			SelectCharacterGame.Instance().HandleNotification(mNotification, false);
			SelectCharacterGame.Instance().GetNotifications();
			deleteButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// Same order as OnDeleteButton, but passes true and hides only the ok button.
		/// </summary>
		public void OnOkButton()
		{
			if (mNotification == null)
			{
				Clear();
				return;
			}
			SelectCharacterGame.Instance().HandleNotification(mNotification, true);
			SelectCharacterGame.Instance().GetNotifications();
			okButton.gameObject.SetActive(false);
		}

		void Clear()
		{
			notificationText.text = string.Empty;
			if (okButton.gameObject.activeSelf)
				okButton.gameObject.SetActive(false);
			if (deleteButton.gameObject.activeSelf)
				deleteButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// Returns an empty string when no notification is set, so callers never get null from this
		/// view itself.
		/// </summary>
		public string notificationID
		{
			get 
			{
				if (mNotification == null)
					return string.Empty;
				return mNotification.id;
			}
		}
	}
}
