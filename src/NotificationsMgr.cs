/*
 * Schedules a series of localized inactivity reminders as local notifications while the app is in
 * the background, and cancels them while it is in use. Pausing the app or destroying this object
 * schedules the whole series, and resuming cancels every scheduled notification. OnDestroy cancels
 * before it schedules, so the new series starts from an empty schedule. Each reminder passes its
 * id, localized texts and delay to ScheduleNotification, which adds the same display options to
 * all of them before handing off to NativeNotification.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotificationsMgr : MonoBehaviour {

	[SerializeField]
	[Header("Debug")]
	private bool debug;
	[SerializeField]
	private bool testNotifications;

	/// <summary>
	/// Set by Awake to the latest instance and null before any Awake has run.
	/// </summary>
	public static NotificationsMgr Instance = null;


	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// Public entry point that schedules every notification group; the inactivity series is
	/// currently the only group.
	/// </summary>
	public void CreateAllNotifications() {
		CreateDeadUserNotifications();
	}

	void OnDestroy() {
		CancelAllScheduledNotifications();

		CreateAllNotifications();
	}

	/// <summary>
	/// Called with true when the app goes to the background and with false when it returns.
	/// </summary>
	void OnApplicationPause(bool paused) {
		if (paused) {
			CreateAllNotifications();
		}
		else {
			CancelAllScheduledNotifications();
		}
	}

	/// <summary>
	/// Schedules five reminders, each timed from the moment of this call, for example 7 * 24 * 60 *
	/// 60 = 604,800 seconds for the seven-day one. Each has its own NotificationId, so they are
	/// separate entries.
	/// </summary>
	private void CreateDeadUserNotifications() {
		ScheduleNotification(
			NotificationId.DeadUserH8,
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/01_Title"),
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/01_Text"),
			8 * 60 * 60		// 8 hours
		);
		ScheduleNotification(
			NotificationId.DeadUserH48,
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/02_Title"),
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/02_Text"),
			48 * 60 * 60		// 48 hours
		);
		ScheduleNotification(
			NotificationId.DeadUserD7,
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/03_Title"),
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/03_Text"),
			7 * 24 * 60 * 60		// 7 days
		);
		ScheduleNotification(
			NotificationId.DeadUserD15,
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/04_Title"),
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/04_Text"),
			15 * 24 * 60 * 60		// 15 days
		);
		ScheduleNotification(
			NotificationId.DeadUserD30,
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/05_Title"),
			I2.Loc.LocalizationManager.GetTermTranslation("Notification/05_Text"),
			30 * 24 * 60 * 60		// 30 days
		);
	}

	/// <summary>
	/// Casts the enum value to int to get the native notification id, then passes it on with the
	/// texts, the delay in seconds and a fixed set of display options that is the same for every
	/// reminder.
	/// </summary>
	private void ScheduleNotification(NotificationId notificationId,
	                                  string title,
	                                  string text,
	                                  long delaySeconds){
		
		// convert to int
		int id = (int)notificationId;

		// Extra data to send with the notification.
		Dictionary<string, string> extraData = new Dictionary<string, string>();

		// wake up device to display notification
		bool wakeUpDevice = true;

		// play default sound
		bool playDefaultSound = true;
		// if not default sound, set custom new sound id
		Color ledColor = Color.white;
		
		// now set notification display data
		string ticker = "notif_white32";
		// The icon is fetched from a remote address, which is why isLocalPicture is false below.
		string pictureName = "https://www.studio.example/local_notifications/magnate/icon128.png";

		// “android.resource://your.package.name/raw/notification_sound”
		string sound = "android.resource://com.studio.magnate/raw/notif_sfx";
		// is this local or remote picture
		bool isLocalPicture = false;

		// schedule notification
		NativeNotification.CreateNotification(id, ticker, pictureName, title, text,
		                                      extraData, wakeUpDevice, ledColor,
		                                      playDefaultSound, sound,
		                                      isLocalPicture, delaySeconds);
	}

	private void CancelAllScheduledNotifications() {
		NativeNotification.CancelAllScheduledNotifications();
	}
}
