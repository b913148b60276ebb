/*
 * Runs the daily reward button on the home screen. Create caches the notification icon and its
 * glow background. Show hides them, then starts a coroutine that waits for the shortest remaining
 * time of any reward slot. When that wait ends, the icon appears and pulses. Hide stops the
 * coroutine and cancels the pulse.
 */
using UnityEngine;
using System.Collections;

public class LORVOVIOHomeDailyRewardBtn : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	public void Create()
	{
		vec3Pos = transform.position;
		showPosY = vec3Pos.y;

		hidePosY = Screen.height * 2 - showPosY + GetComponent<RectTransform>().rect.height * 0.5f;

		notiIconObj = transform.Find("Noti Icon").gameObject;
		notiFocusEffectBg = transform.Find("Noti Focus Effect Bg").GetComponent<LORVOVIOFocusEffectBg>();
	}

	public void Show()
	{
		notiIconObj.SetActive(false);
		notiFocusEffectBg.Hide();

		StartCoroutine("EnuRewardNotiCheck");
	}

	public void Hide()
	{
		StopCoroutine("EnuRewardNotiCheck");
		LeanTween.cancel(gameObject);
		LeanTween.cancel(notiIconObj);
		notiFocusEffectBg.Hide();
	}

	private IEnumerator EnuRewardNotiCheck()
	{
		// Waits one frame before reading the remaining times.
		yield return null;

		float dailyRewardRemainingTime = LORVOVIODailyRewardContentContainer.Instance.GetSmallestDailyRewardItemRemaingTime();
		// Waits only when more than 1 s is left; otherwise the icon shows at once. The wait is
		// fixed when it starts and does not follow later changes to the reward times.
		if (dailyRewardRemainingTime > 1) yield return new WaitForSeconds(dailyRewardRemainingTime);

		notiIconObj.SetActive(true);
		notiIconObj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		// Pulses between scale 0.7 and 1 with no end, until Hide cancels tweens on the icon.
		LeanTween.scale(notiIconObj, Vector3.one, 1f).setLoopPingPong().setEase(LeanTweenType.easeInOutBack);
		notiFocusEffectBg.Show();
	}

	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		LORVOVIOContainer.Instance.HideLastShownScenePanel(false);
		LORVOVIODailyRewardPanel.Instance.Show();
	}

	/*=============================================================================
	 | PRIVATE
	 =============================================================================*/

	float hidePosY;
	float showPosY;
	Vector3 vec3Pos;
	GameObject notiIconObj;
	LORVOVIOFocusEffectBg notiFocusEffectBg;
}
