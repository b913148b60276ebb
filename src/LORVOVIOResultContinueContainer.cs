/*
 * Continue popup that holds a title bar, coin, reward-video and close buttons. Show plays its own
 * fade and scale-in while its children appear one after another. Hide stops all of them at once.
 */
using UnityEngine;

public class LORVOVIOResultContinueContainer : MonoBehaviour
{
	private CanvasGroup canvasGroup;
	private LORVOVIOResultContinueTitleBar titleBar;
	private LORVOVIOResultContinueCoinBtn coinBtn;
	private LORVOVIOResultContinueVideoADBtn rewardVideoBtn;
	private LORVOVIOResultToHomeBtn closeBtn;

	public void Create()
	{
		canvasGroup = GetComponent<CanvasGroup>();

		canvasGroup.alpha = 0.0f;

		// All four children must exist under these names, since Show and Hide call them without
		// null checks.
		titleBar = transform.Find("Title Bar").GetComponent<LORVOVIOResultContinueTitleBar>();

		coinBtn = transform.Find("Coin Btn").GetComponent<LORVOVIOResultContinueCoinBtn>();

		rewardVideoBtn = transform.Find("Reward Video Btn").GetComponent<LORVOVIOResultContinueVideoADBtn>();

		closeBtn = transform.Find("Close Btn").GetComponent<LORVOVIOResultToHomeBtn>();

	}

	public void Show()
    {
		titleBar.Show();
		// The buttons appear 0.3 s apart: coin at 0.3 s, video at 0.6 s, close at 0.9 s. The title
		// bar appears at once.
		coinBtn.Show(0.3f);
		rewardVideoBtn.Show(0.6f);
		closeBtn.Show(0.9f);

		canvasGroup.alpha = 0.0f;
		float duration = 0.3f;
		LeanTween.value(gameObject, 0.0f, 1.0f, duration).setOnUpdate((float value) => { canvasGroup.alpha = value; });

		// The popup starts stretched (1.5 wide, 2 tall) and springs back to normal size with an
		// overshooting ease.
		transform.localScale = new Vector3(1.5f, 2.0f, 1.0f);
		LeanTween.scale(gameObject, Vector3.one, duration).setEase(LeanTweenType.easeOutBack);         
	}

	public void Hide()
	{
		LeanTween.cancel(gameObject);
		coinBtn.Hide();
		rewardVideoBtn.Hide();
		closeBtn.Hide();
		// Alpha is cleared at once, without a fade, so the popup vanishes immediately.
		canvasGroup.alpha = 0.0f;
	}
}
