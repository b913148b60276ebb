/*
 * Button that buys one more run for 50 coins. It shows a blocking overlay once the total continue
 * limit is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOResultContinueCoinBtn : MonoBehaviour
{
	private CanvasGroup canvasGroup;
	private GameObject fgGameObj;

	private void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();

		canvasGroup.alpha = 0.0f;

		// The displayed price of 50 matches the 50 passed to analytics and the -50 passed to the
		// coin counter in OnClick.
		transform.Find("Coin Amount").GetComponent<Text>().text = 50.ToString();
		
		fgGameObj = transform.Find("Fg").gameObject;
	}

	public void Show(float delay)
	{
		canvasGroup.alpha = 0.0f;

		float duration = 0.3f;
		LeanTween.value(gameObject, 0.0f, 1.0f, duration).setDelay(delay).setOnUpdate((float value) => { canvasGroup.alpha = value; });

		// The overlay is shown once continueCount reaches MaxContinueCount, and OnClick then
		// refuses the tap.
		if (DMGameManager.Instance.continueCount < DMGameManager.MaxContinueCount)
        {
			fgGameObj.SetActive(false);
		}
		else
        {
			fgGameObj.SetActive(true);
		}
	}

	/// <summary>
	/// Only the pending fade is cancelled. The alpha is reset by the parent container's fade.
	/// </summary>
	public void Hide()
	{
		LeanTween.cancel(gameObject);
	}

	public void OnClick()
    {
		if (fgGameObj.activeSelf)
		{
			DMSoundManager.Instance.PlaySoundUIClickWarning();
			return;
		}

		// A false result takes the warning path and makes the coin counter play its
		// not-enough-coins animation.
		if (!DMDataManager.Instance.ContinueByUsingCoin())
        {
			DMSoundManager.Instance.PlaySoundUIClickWarning();
			LORVOVIONaviCoinContainer.Instance.FocusAniCurrentCoinLack();
		}
		else
        {
			DMSoundManager.Instance.PlaySoundUIClickNormal();
			// GetCurrCoin is read after the purchase, so analytics and the counter both receive
			// the balance after spending.
			DMAnalyticsManager.Instance.SubtractVirtualCurrency("Coin", DMDataManager.Instance.GetCurrCoin(), 50f, DMAnalyticsSubtractVirtualCurrencyType.Continue, null);
			DMGameManager.Instance.ContinuePlayState(false);
			LORVOVIONaviCoinContainer.Instance.SetCoinCount(DMDataManager.Instance.GetCurrCoin(), -50);
		}
	}
}
