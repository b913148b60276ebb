/*
 * Manages local and remote notifications through the NPBinding notification service. OnEnable and
 * OnDisable attach and detach handlers for the service's events; the launch handlers set flags and
 * log to analytics, and a remote launch can carry a reward amount. Daily reward reminders are
 * scheduled as one-shot local notifications whose ids are kept in PlayerPrefs so they can be
 * cancelled and replaced. They are scheduled only when the saved permission choice is Permission
 * and that slot's toggle is on. Saving Permission as the choice also registers alert and badge
 * notification types.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class DMNotificationManager : MonoBehaviour {

	/// <summary>
	/// Set by the launch handlers for other code to read; NonSerialized keeps them out of the
	/// Inspector, so each run starts at false.
	/// </summary>
	[System.NonSerialized]
	public bool didLaunchWithLocalNotification								= false;
	[System.NonSerialized]
	public bool didLaunchWithRemoteNotification								= false;

	private const string strNotiRequested 									= "notiRequested";

	/// <summary>
	/// These keys match the names built by replacing "dailyRewardDate_" with "notiTurnDRD_" in a
	/// saved-date key, so "dailyRewardDate_0" maps to strTurnDailyRewardDelay_0.
	/// </summary>
	public const string strTurnDailyRewardDelay_0 							= "notiTurnDRD_0";
	public const string strTurnDailyRewardDelay_1 							= "notiTurnDRD_1";
	public const string strTurnDailyRewardDelay_2 							= "notiTurnDRD_2";

	/// <summary>
	/// Default reward of 100, replaced by the "currency" value of a remote notification that
	/// launched the app.
	/// </summary>
	[System.NonSerialized]
	public int pushNotiRewardCount											= 100;

	protected static DMNotificationManager instance 						= null;

	/***

	@Item - Accessor ( Getter )

	***/
	public static DMNotificationManager Instance {
		get {
			return instance;
		}
	}

	/***

	@Item - Unity Game Object Events ( Awake / OnApplicationQuit )

	***/
	void Awake() {
		if(instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		}
		instance = this;
	}

	void OnApplicationQuit() {
		instance = null;
	}

	/***

	@Item - Notification Events ( OnEnable / OnDisable )

	***/
	void OnEnable()
	{
		// Every handler added here is removed in OnDisable, so enabling the object again does not
		// attach a second copy.
		NotificationService.DidFinishRegisterForRemoteNotificationEvent	+= DidFinishRegisterForRemoteNotificationEvent;
		NotificationService.DidLaunchWithLocalNotificationEvent			+= DidLaunchWithLocalNotificationEvent;
		NotificationService.DidLaunchWithRemoteNotificationEvent		+= DidLaunchWithRemoteNotificationEvent;
		NotificationService.DidReceiveLocalNotificationEvent			+= DidReceiveLocalNotificationEvent;
		NotificationService.DidReceiveRemoteNotificationEvent			+= DidReceiveRemoteNotificationEvent;
	}

	void OnDisable()
	{
		NotificationService.DidFinishRegisterForRemoteNotificationEvent	-= DidFinishRegisterForRemoteNotificationEvent;
		NotificationService.DidLaunchWithLocalNotificationEvent			-= DidLaunchWithLocalNotificationEvent;
		NotificationService.DidLaunchWithRemoteNotificationEvent		-= DidLaunchWithRemoteNotificationEvent;
		NotificationService.DidReceiveLocalNotificationEvent			-= DidReceiveLocalNotificationEvent;
		NotificationService.DidReceiveRemoteNotificationEvent			-= DidReceiveRemoteNotificationEvent;
	}

	void Start () {
		NPBinding.NotificationService.ClearNotifications ();
	}

	/***

	@Item - Local Notification
	What: 자정이 넘는 경우 예외가 발생할 수 있음

	***/
	public void AddDailyRewardLocalNotificationIfPossible ( string saveDateKey, float dailyRewardDelay ) {
		if (GetNotificationPermissionType () != DMNotificationPermissionType.Permission) {
			return;
		}

		if (!IsTurnOnDailyRewardDelay (saveDateKey.Replace ("dailyRewardDate_", "notiTurnDRD_"))) {
			return;
		}

		System.DateTime saveDateTime = DMDataManager.Instance.GetDailyRewardStartDate (saveDateKey);

		// Seconds remaining in the reward delay: with an 86400 s delay and a start date 3600 s
		// ago, leftTime is 82800 and the reminder fires 23 hours from now; a delay already over
		// schedules nothing.
		float leftTime = dailyRewardDelay - (float)(System.DateTime.Now - saveDateTime).TotalSeconds;
		if (leftTime <= 0f) {
			return;
		}

		// The previous reminder for this key is cancelled first so at most one stays scheduled per
		// key; the new id then replaces the old one under "notiId_" plus the key.
		CancelLocalNotification (saveDateKey);

		System.DateTime invokeTime = System.DateTime.Now.AddSeconds (leftTime);
		PlayerPrefs.SetString ("notiId_" + saveDateKey, CreateDailyRewardNotification (invokeTime, I2.Loc.ScriptLocalization.Daily_Reward_Noti_Title, I2.Loc.ScriptLocalization.Daily_Reward_Noti_Body, 
			eNotificationRepeatInterval.NONE));
	}

	public void CancelLocalNotification (string saveDateKey) {
		// The id is the one AddDailyRewardLocalNotificationIfPossible saved for the same key.
		NPBinding.NotificationService.CancelLocalNotification (PlayerPrefs.GetString ("notiId_" + saveDateKey));
	}

	public void SetTurnDailyRewardDelay(string saveTurnKey, bool isOn) {
		// Stored inverted: 0 means on and -1 off, so a key never written reads as on.
		PlayerPrefs.SetInt (saveTurnKey, isOn ? 0 : -1);
	}

	public bool IsTurnOnDailyRewardDelay(string saveTurnKey) {
		return PlayerPrefs.GetInt (saveTurnKey, 0) == 0 ? true : false;
	}

	/***

	@Item - Remote Notification

	***/
	public void SetNotificationPermissionType(DMNotificationPermissionType permissionType) {
		// Written to disk at once with PlayerPrefs.Save; only the Permission choice registers
		// alert and badge types, and any other choice registers nothing.
		PlayerPrefs.SetInt (strNotiRequested, (int)permissionType);
		PlayerPrefs.Save ();

		// Check Can Register
		if (permissionType == DMNotificationPermissionType.Permission) {
			NPBinding.NotificationService.RegisterNotificationTypes (NotificationType.Alert | 
				NotificationType.Badge);
		}
	}

	public DMNotificationPermissionType GetNotificationPermissionType() {
		// Returns -1 cast to the enum when no choice has been stored yet.
		return (DMNotificationPermissionType)PlayerPrefs.GetInt (strNotiRequested, -1);
	}

	/***

	@Item - Callbacks
	What: Called when notification service is registered on device.
	Check: Called only once when notification service is register for first time.

	***/
	void DidFinishRegisterForRemoteNotificationEvent(string _deviceToken, string _error)
	{
		Debug.Log(string.Format("Noti - DidFinishRegisterForRemoteNotificationEvent / deviceToken : {0} / error : {1}", _deviceToken, _error));
		if (_error == null)
		{
		}
	}

	void DidLaunchWithLocalNotificationEvent(CrossPlatformNotification _notification)
	{
		Debug.Log(string.Format("Noti - DidLaunchWithLocalNotificationEvent / notification : {0}", _notification));

		didLaunchWithLocalNotification = true;
		DMAnalyticsManager.Instance.LaunchWithLocalNotification ();
	}

	void DidLaunchWithRemoteNotificationEvent(CrossPlatformNotification _notification)
	{
		didLaunchWithRemoteNotification = true;
		DMAnalyticsManager.Instance.LaunchWithRemoteNotification ();

		// The value under "currency" goes through Convert.ToInt32; a payload without that entry
		// leaves the count at its current value.
		if (_notification != null && _notification.UserInfo != null && _notification.UserInfo.Contains ("currency")) {
			pushNotiRewardCount = System.Convert.ToInt32 (_notification.UserInfo ["currency"]);
		}

		Debug.Log(string.Format("Noti - DidLaunchWithRemoteNotificationEvent / notification : {0}", _notification));
	}

	void DidReceiveLocalNotificationEvent(CrossPlatformNotification _notification)
	{
		Debug.Log(string.Format("Noti - DidReceiveLocalNotificationEvent / notification : {0}", _notification));
	}

	void DidReceiveRemoteNotificationEvent(CrossPlatformNotification _notification)
	{
		Debug.Log(string.Format("Noti - DidReceiveRemoteNotificationEvent / notification : {0}", _notification));
	}

	/***

	@Item - CreateLocalNotification(Hour)

	***/
	public string CreateDailyRewardNotification (System.DateTime fireDate, string alertTitle, string alertBody,
		eNotificationRepeatInterval repeatInterval = eNotificationRepeatInterval.NONE) {

		// New property objects are built on each call, so each badge increment starts from a fresh
		// object's default count, not from any badge already shown.
		CrossPlatformNotification.iOSSpecificProperties iOSProperties 	= new CrossPlatformNotification.iOSSpecificProperties();
		iOSProperties.HasAction											= true;
		iOSProperties.BadgeCount									   += 1;

		CrossPlatformNotification.AndroidSpecificProperties androidProperties 		= new CrossPlatformNotification.AndroidSpecificProperties();
		// On Android the title serves as both content title and ticker text, while the body goes
		// in the shared AlertBody.
		androidProperties.ContentTitle 			= androidProperties.TickerText 	= alertTitle;
		androidProperties.LargeIcon				= "noti_largeIcon";
		androidProperties.BadgeCount 							   += 1;

		CrossPlatformNotification newNotification 						= new CrossPlatformNotification();
		newNotification.AlertBody												= alertBody;
		newNotification.FireDate												= fireDate;
		newNotification.RepeatInterval 											= repeatInterval;
		newNotification.iOSProperties 											= iOSProperties;
		newNotification.AndroidProperties 										= androidProperties;

		// The returned id is what callers store so the notification can be cancelled later.
		return NPBinding.NotificationService.ScheduleLocalNotification(newNotification);
	}
}
