// Stand-in for VoxelBusters Cross Platform Native Plugins (VoxelBusters.NativePlugins): NPBinding with
// the notification service (the device's list of scheduled local notifications), the rating prompt
// (RateMyApp asks its Delegate, then "shows" the prompt) and the share sheet (shown, then closed on
// the next frame, when the completion callback fires). Each records what it was asked and prints it.
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
	public static class NPBinding
	{
		static NotificationService notificationService = new NotificationService();
		static Utility utility = new Utility();
		static Sharing sharing;

		public static NotificationService NotificationService { get { return notificationService; } }

		public static Utility Utility { get { return utility; } }

		// The share sheet needs frames to close, so it lives on a hidden object of its own.
		public static Sharing Sharing
		{
			get
			{
				if (sharing == null)
				{
					sharing = new UnityEngine.GameObject("NPBinding").AddComponent<Sharing>();
				}
				return sharing;
			}
		}
	}

	public enum NotificationType { Alert = 4 }

	public class NotificationService
	{
		// The device's scheduled local notifications.
		public List<CrossPlatformNotification> scheduledNotifications = new List<CrossPlatformNotification>();

		public void RegisterNotificationTypes(NotificationType _notificationTypes)
		{
			UnityEngine.Debug.Log("Notifications: registered " + _notificationTypes);
		}

		public void CancelAllLocalNotification()
		{
			scheduledNotifications.Clear();
			UnityEngine.Debug.Log("Notifications: all local notifications cancelled");
		}

		public void ScheduleLocalNotification(CrossPlatformNotification _notification)
		{
			scheduledNotifications.Add(_notification);
			UnityEngine.Debug.Log("Notifications: scheduled \"" + _notification.AlertBody + "\" at " + _notification.FireDate + ", repeat " + _notification.RepeatInterval);
		}
	}

	public interface IRateMyAppDelegate
	{
		bool CanShowRateMyAppDialog();
		void OnBeforeShowingRateMyAppDialog();
	}

	public class RateMyApp
	{
		// How many times the prompt was shown.
		public int timesShown;

		public IRateMyAppDelegate Delegate { get; set; }

		public void AskForReview()
		{
			if (Delegate != null)
			{
				if (!Delegate.CanShowRateMyAppDialog())
				{
					return;
				}
				Delegate.OnBeforeShowingRateMyAppDialog();
			}
			timesShown++;
			UnityEngine.Debug.Log("RateMyApp: rating prompt shown");
		}
	}

	public class Utility
	{
		RateMyApp rateMyApp = new RateMyApp();

		public RateMyApp RateMyApp { get { return rateMyApp; } }
	}

	public enum eShareResult { CLOSED }

	public delegate void SharingCompletion(eShareResult _result);

	public class ShareSheet
	{
		public string Text { get; set; }

		public string ImagePath { get; private set; }

		public void AttachImageAtPath(string _imagePath)
		{
			ImagePath = _imagePath;
		}
	}

	public class Sharing : UnityEngine.MonoBehaviour
	{
		// Every share sheet shown, in order.
		public List<ShareSheet> shownSheets = new List<ShareSheet>();

		public void ShowView(ShareSheet _shareView, SharingCompletion _onCompletion)
		{
			shownSheets.Add(_shareView);
			UnityEngine.Debug.Log("Sharing: share sheet \"" + _shareView.Text + "\" with image " + _shareView.ImagePath);
			StartCoroutine(closeNextFrame(_onCompletion));
		}

		System.Collections.IEnumerator closeNextFrame(SharingCompletion _onCompletion)
		{
			yield return null;
			UnityEngine.Debug.Log("Sharing: share sheet closed");
			_onCompletion(eShareResult.CLOSED);
		}
	}
}
