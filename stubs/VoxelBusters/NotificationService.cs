// Stands in for VoxelBusters Native Plugins' NotificationService: registering the notification types,
// scheduling local notifications ("[notification] scheduled <fire date> <text>"), cancelling them by the
// id that scheduling returned, and clearing the tray. It keeps the scheduled list; nothing is delivered.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
	[Flags]
	public enum NotificationType { Alert = 1, Badge = 2 }

	public enum eNotificationRepeatInterval { NONE }

	public class CrossPlatformNotification
	{
		public string						AlertBody;
		public DateTime						FireDate;
		public eNotificationRepeatInterval	RepeatInterval;
		public IDictionary					UserInfo;
		public iOSSpecificProperties		iOSProperties;
		public AndroidSpecificProperties	AndroidProperties;

		public class iOSSpecificProperties
		{
			public bool		HasAction;
			public int		BadgeCount;
		}

		public class AndroidSpecificProperties
		{
			public string	ContentTitle, TickerText, LargeIcon;
			public int		BadgeCount;
		}

		public override string ToString() { return FireDate.ToString("yyyy-MM-dd HH:mm") + " " + AlertBody; }
	}

	public class NotificationService
	{
		public static event Action<string, string>					DidFinishRegisterForRemoteNotificationEvent;
		public static event Action<CrossPlatformNotification>		DidLaunchWithLocalNotificationEvent;
		public static event Action<CrossPlatformNotification>		DidLaunchWithRemoteNotificationEvent;
		public static event Action<CrossPlatformNotification>		DidReceiveLocalNotificationEvent;
		public static event Action<CrossPlatformNotification>		DidReceiveRemoteNotificationEvent;

		// Scheduled notifications by id.
		readonly Dictionary<string, CrossPlatformNotification>			scheduled	= new Dictionary<string, CrossPlatformNotification>();

		static NotificationService()
		{
			Stubs.Engine.Resetting += () => {
				DidFinishRegisterForRemoteNotificationEvent = null;
				DidLaunchWithLocalNotificationEvent = DidLaunchWithRemoteNotificationEvent = null;
				DidReceiveLocalNotificationEvent = DidReceiveRemoteNotificationEvent = null;
				NPBinding.NotificationService.scheduled.Clear();
			};
		}

		public void RegisterNotificationTypes(NotificationType types)
		{
			Stubs.Report.Line("notification", "registered " + types);
		}

		public string ScheduleLocalNotification(CrossPlatformNotification notification)
		{
			string id = Guid.NewGuid().ToString();
			scheduled[id] = notification;
			Stubs.Report.Line("notification", "scheduled " + notification);
			return id;
		}

		public void CancelLocalNotification(string id)
		{
			if (scheduled.Remove(id)) Stubs.Report.Line("notification", "cancelled " + id);
		}

		// Clears the notifications shown in the tray; none are ever delivered here.
		public void ClearNotifications()
		{
		}
	}
}
