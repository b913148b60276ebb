/*
 * Handles the per-slot notification toggle that a daily reward item owns. Create maps the parent's
 * slot index to a toggle save key, the shared date key and the slot's delay. Show hides the whole
 * button unless notifications have been granted, and otherwise shows the on or off graphic from
 * the saved toggle. OnClick flips the toggle, saves it, then cancels or schedules the slot's local
 * notification before refreshing the graphic.
 */
using UnityEngine;

public class LORVOVIODailyRewardContentItemNotiBtn : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	public void Create(LORVOVIODailyRewardContentItem contentItem)
	{
		parentContentItem = contentItem;

		// These keys and delays must match LORVOVIODailyRewardContentItem.CalcRemainingTime, since
		// both work on the same slot and date key.
		switch (parentContentItem.itemIndex)
		{
			case 0:
			{
				saveTurnKey = "notiTurnDRD_0";
				saveDateKey = "dailyRewardDate_0";
				dailyRewardDelay = 14400f;

				break;
			}

			case 1:
			{
				saveTurnKey = "notiTurnDRD_1";
				saveDateKey = "dailyRewardDate_1";
				dailyRewardDelay = 64800f;

				break;
			}

			case 2:
			{
				saveTurnKey = "notiTurnDRD_2";
				saveDateKey = "dailyRewardDate_2";
				dailyRewardDelay = 604800f;

				break;
			}

			default: Debug.LogError("LORVOVIODailyRewardContentBtn - itemIndex (" + parentContentItem.itemIndex + ") is not defined."); break;
		}

		turnOnObj = transform.Find("Turn On").gameObject;
		turnOffObj = transform.Find("Turn Off").gameObject;
	}

	public void Show()
	{
		// Without granted permission the toggle is hidden and isTurnOn is not refreshed.
		if (DMNotificationManager.Instance.GetNotificationPermissionType() != DMNotificationPermissionType.Permission)
		{
			gameObject.SetActive(false);
			return;
		}
		else
		{
			gameObject.SetActive(true);
		}

		isTurnOn = DMNotificationManager.Instance.IsTurnOnDailyRewardDelay(saveTurnKey);

		if (!isTurnOn)
		{
			turnOnObj.SetActive(false);
			turnOffObj.SetActive(true);
		}
		else
		{
			turnOnObj.SetActive(true);
			turnOffObj.SetActive(false);
		}
	}

	public void Hide()
	{
	}

	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();

		// The flip uses the value cached by the last Show, so Show must have run before the first
		// click.
		isTurnOn = !isTurnOn;
		DMNotificationManager.Instance.SetTurnDailyRewardDelay(saveTurnKey, isTurnOn);

		if (!isTurnOn)
		{
			// Turning off cancels the notification tied to the slot's date key; turning on asks
			// the manager to schedule one for the slot's delay.
			DMNotificationManager.Instance.CancelLocalNotification(saveDateKey);
		}
		else
		{
			DMNotificationManager.Instance.AddDailyRewardLocalNotificationIfPossible(saveDateKey, dailyRewardDelay);
		}

		// Show is called again so the on/off graphic follows the new state.
		Show();
	}

	/*=============================================================================
	 | PRIVATE
	 =============================================================================*/

	private LORVOVIODailyRewardContentItem parentContentItem;
	private GameObject turnOnObj, turnOffObj;
	private bool isTurnOn;
	private string saveTurnKey, saveDateKey;
	private float dailyRewardDelay;
}
