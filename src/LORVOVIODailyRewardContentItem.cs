/*
 * Drives one reward slot of the daily reward screen: Create reads the slot's child objects, sets
 * its reward label and wires its reward button and notification toggle back to this item.
 * CalcRemainingTime turns the slot's saved start date and fixed delay into the seconds still to
 * wait. Show then either marks the reward as ready or starts a countdown coroutine that refreshes
 * the timer text. DidCompleteRewardVideoAD plays a chain of tweens that counts the timer from the
 * old value to the newly computed one. After that chain, the item returns to the countdown or to
 * the ready state. Hide stops the coroutine and the tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class LORVOVIODailyRewardContentItem : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	public int itemIndex { get; private set; }
	/// <summary>
	/// Seconds left before the slot's reward is ready, never below 0; CalcRemainingTime sets it,
	/// and the countdown loop also rewrites it.
	/// </summary>
	public float remainingTime { get; private set; }

	public void Create(int _itemIndex)
	{
		itemIndex = _itemIndex;

		coinFocusEffectBg = transform.Find("Coin Focus Effect Bg").GetComponent<LORVOVIOFocusEffectBg>();

		// The slot index picks the reward label; only 0, 1 and 2 are handled, and any other index
		// only logs an error.
		switch (itemIndex)
		{
			case 0: transform.Find("Reward Text").GetComponent<Text>().text = "+ " + 20; break;
			case 1: transform.Find("Reward Text").GetComponent<Text>().text = "+ " + 40; break;
			case 2: transform.Find("Reward Text").GetComponent<Text>().text = "+ " + 200; break;

			default: Debug.LogError("LORVOVIODailyRewardContentItem - itemIndex (" + itemIndex + ") is not defined."); break;
		}

		timeIconImg = transform.Find("Time Icon").GetComponent<Image>();
		timeText = transform.Find("Time Text").GetComponent<Text>();

		contentBtn = transform.Find("Content Btn").GetComponent<LORVOVIODailyRewardContentBtn>();
		contentBtn.Create(this);

		itemNotiBtn = transform.Find("Noti Btn").GetComponent<LORVOVIODailyRewardContentItemNotiBtn>();
		itemNotiBtn.Create(this);

		CalcRemainingTime();
	}

	public void CalcRemainingTime()
	{
		string saveKey = null;

		// Each slot has its own save key and delay in seconds: 14400 is 4 hours, 64800 is 18 hours
		// and 604800 is 7 days.
		switch (itemIndex)
		{
			case 0: saveKey = "dailyRewardDate_0"; dailyRewardDelay = 14400f; break;
			case 1: saveKey = "dailyRewardDate_1"; dailyRewardDelay = 64800f; break;
			case 2: saveKey = "dailyRewardDate_2"; dailyRewardDelay = 604800f; break;

			default: Debug.LogError("LORVOVIODailyRewardContentItem - itemIndex (" + itemIndex + ") is not defined."); break;
		}

		dailyRewardStartDate = DMDataManager.Instance.GetDailyRewardStartDate(saveKey);
		// Example: delay 14400 and a start date 3600 s ago give 14400 - 3600 = 10800 s, which is 3
		// hours left.
		remainingTime = dailyRewardDelay - (float)(DateTime.Now - dailyRewardStartDate).TotalSeconds;
		// Clamped so a delay that ran out long ago reads as 0 instead of a negative count.
		if (remainingTime < 0) remainingTime = 0;
	}

	public void Show()
	{
		// A Hide during the ad animation cancels its tweens and can leave the timer text scaled
		// up, so the scale is reset here.
		timeText.transform.localScale = Vector3.one;

		CalcRemainingTime();

		// The coroutine is started by its string name so that Hide and DidCompleteRewardVideoAD
		// can stop it with StopCoroutine by the same name.
		if (remainingTime <= 0) { ShowRewardDelayFinished(); }
		else { StartCoroutine("EnuRemainingTime"); }

		itemNotiBtn.Show();
	}

	public void Hide()
	{
		coinFocusEffectBg.Hide();
		StopCoroutine("EnuRemainingTime");
		LeanTween.cancel(timeText.gameObject);
		itemNotiBtn.Hide();
	}

	private void ShowRewardDelayFinished()
	{
		coinFocusEffectBg.Show();

		Color color = new Color(1f, 1f, 1f, 0.5f);
		timeText.color = color;
		timeIconImg.color = color;
		timeText.text = "0";

		contentBtn.ShowRewardDelayFinished();
	}

	/// <summary>
	/// Checks the time every 0.2 s against the wall clock, not by subtracting frame time, so the
	/// count stays right after pauses or stalls.
	/// </summary>
	private IEnumerator EnuRemainingTime()
	{
		contentBtn.ShowRewardDelayOngoing();
		coinFocusEffectBg.Hide();

		timeText.color = timeIconImg.color = new Color(1f, 1f, 1f, 1f);
		while (remainingTime > 0)
		{
			timeText.text = GetStringTime(remainingTime);
			yield return new WaitForSeconds(0.2f);
			remainingTime = dailyRewardDelay - (float)(DateTime.Now - dailyRewardStartDate).TotalSeconds;
		}

		ShowRewardDelayFinished();
	}
	
	private string GetStringTime(float time)
	{
		// Picks the two largest units for display. Example: 3725 s is 3600 + 125, so h = 1 and m =
		// 2, giving "1h 2m"; 90000 s gives "1d 1h".
		if (time < 60)
		{
			return ((int)time).ToString() + "s";
		}
		else if (time < 3600)
		{
			int m = (int)(time / 60);
			int s = (int)(time - m * 60);

			return m + "m " + s + "s";
		}
		else if (time < 86400)
		{
			int h = (int)(time / 3600);
			int m = (int)((time - h * 3600) / 60);

			return h + "h " + m + "m";
		}
		else
		{
			int d = (int)(time / 86400);
			int h = (int)((time - d * 86400) / 3600);

			return d + "d " + h + "h";
		}
	}

	public void DidCompleteRewardVideoAD()
	{
		// The countdown is stopped first so it does not overwrite the timer text while the tweens
		// below run.
		StopCoroutine("EnuRemainingTime");

		if (remainingTime <= 0) ShowRewardDelayFinished();
		else LeanTween.scale(timeText.gameObject, new Vector3(1.1f, 1.2f, 1f), 0.3f).setEase(LeanTweenType.easeOutBack).setOnComplete(OnFinishRewardVideoADScaleUp);
	}

	private void OnFinishRewardVideoADScaleUp()
	{
		// Keeps the value shown before recalculating, so the tween can count visibly from the old
		// time to the new one over 1 s.
		float fromTime = remainingTime;
		CalcRemainingTime();

		LeanTween.value(timeText.gameObject, fromTime, remainingTime, 1f)
			.setOnUpdate((float time) => timeText.text = GetStringTime(time))
			.setOnComplete(OnFinishRewardVideoADText);
	}

	private void OnFinishRewardVideoADText()
	{
		// Recalculates again because time passed during the 1 s tween, then shrinks the text back
		// and resumes the countdown or the ready state.
		CalcRemainingTime();
		timeText.text = GetStringTime(remainingTime);
		LeanTween.scale(timeText.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
		{
			CalcRemainingTime();
			timeText.text = GetStringTime(remainingTime);

			if (remainingTime <= 0) ShowRewardDelayFinished();
			else StartCoroutine("EnuRemainingTime");
		});
	}

	public void AllowedNotification()
	{
		itemNotiBtn.Show();
	}

	/*=============================================================================
	 | PRIVATE
	 =============================================================================*/

	private LORVOVIOFocusEffectBg coinFocusEffectBg;
	private Image timeIconImg;
	private Text timeText;
	private LORVOVIODailyRewardContentBtn contentBtn;
	private LORVOVIODailyRewardContentItemNotiBtn itemNotiBtn;
	private DateTime dailyRewardStartDate;
	private float dailyRewardDelay;
}
