/*
 * Accepts the notification prompt: it closes the prompt, saves the permission, and turns on and
 * schedules the notification for slot 2 only (key "dailyRewardDate_2", delay 604800 s). It then
 * tells the content container that notifications are allowed.
 */
using UnityEngine;

public class LORVOVIODailyRewardNotiYesBtn : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();

		LORVOVIODailyRewardPanel.Instance.HideNotificationPermission();

		DMNotificationManager.Instance.SetNotificationPermissionType(DMNotificationPermissionType.Permission);

		DMNotificationManager.Instance.SetTurnDailyRewardDelay("notiTurnDRD_2", true);
		DMNotificationManager.Instance.AddDailyRewardLocalNotificationIfPossible("dailyRewardDate_2", 604800f);

		LORVOVIODailyRewardContentContainer.Instance.AllowedNotification();
	}
}
