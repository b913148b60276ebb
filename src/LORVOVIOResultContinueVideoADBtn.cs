/*
 * Button that continues the run by watching a reward video. It starts disabled behind an overlay
 * and unlocks only when a video is available and both continue limits allow it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOResultContinueVideoADBtn : MonoBehaviour
{
	private CanvasGroup canvasGroup;
	private GameObject fgGameObj;

	private void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();

		canvasGroup.alpha = 0.0f;

		fgGameObj = transform.Find("Fg").gameObject;
	}

	public void Show(float delay)
	{
		// The overlay is switched on at every Show, so the button stays disabled until the polling
		// below finds a video.
		fgGameObj.SetActive(true);

		canvasGroup.alpha = 0.0f;

		float duration = 0.3f;
		LeanTween.value(gameObject, 0.0f, 1.0f, duration).setDelay(delay).setOnUpdate((float value) => { canvasGroup.alpha = value; });

		if (DMGameManager.Instance.rewardVideoContinueCount < DMGameManager.MaxRewardVideoContinueCount && DMGameManager.Instance.continueCount < DMGameManager.MaxContinueCount)
        {
			// The coroutine is started by name so Hide can stop it by the same name. A delay of 0
			// skips the initial wait.
			StartCoroutine("EnuCheckHasVideo", 0);
		}
	}

	public void Hide()
	{
		StopCoroutine("EnuCheckHasVideo");
	}

	IEnumerator EnuCheckHasVideo(float delay)
    {
		if (delay > 0)
        {
			yield return new WaitForSeconds(delay);
		}

		// Checks once per second. When neither limit allows a continue, this loop is never started
		// and the overlay stays on.
		while (!DMADRewardVideoManager.Instance.HasRewardVideo())
        {
			yield return new WaitForSeconds(1.0f);
		}

		fgGameObj.SetActive(false);
		
	}

	public void OnClick()
    {
		// Any one of three conditions refuses the tap: reward-video continues used up, no video
		// loaded, or the overlay still showing.
		if (DMGameManager.Instance.rewardVideoContinueCount >= DMGameManager.MaxRewardVideoContinueCount || !DMADRewardVideoManager.Instance.HasRewardVideo() || fgGameObj.activeSelf)
		{
			DMSoundManager.Instance.PlaySoundUIClickWarning();
		}
		else
        {
			// The overlay comes back before the video plays, so a second tap during the video is
			// refused.
			fgGameObj.SetActive(true);
			DMSoundManager.Instance.PlaySoundUIClickNormal();
			DMADRewardVideoManager.Instance.ShowRewardVideo(true, DMAdRewardType.Continue);
		}
	}
}
