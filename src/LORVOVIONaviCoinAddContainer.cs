/*
 * Shows a floating "+N" coin label in the top bar. AddCoin sets the text and fades the label in,
 * and once it is fully shown a second tween fades it out after 2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIONaviCoinAddContainer : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	public void Create () {
		canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0;

		countText = transform.Find("Count").GetComponent<Text>();
	}

	public void AddCoin(int addValue)
	{
		playAddCoinNum += addValue;
		// Shows only this call's amount with a sign for gains; a negative amount already carries
		// its "-", and 0 shows with no sign.
		countText.text = (addValue > 0 ? "+" : "") + addValue;
		
		Show();
	}

	/*=============================================================================
	 | PRIVATE
	 =============================================================================*/
	
	private CanvasGroup canvasGroup;
	private Text countText;

	private int playAddCoinNum;
	private float FadeDuraion = 0.3f;

	private void Show()
	{
		LeanTween.cancel(gameObject);
		// The fade-in time scales with the missing alpha: at alpha 0.4 it lasts (1 - 0.4) * 0.3 =
		// 0.18 s, so a label already showing does not restart from zero.
		LeanTween.value(gameObject, canvasGroup.alpha, 1, (1 - canvasGroup.alpha) * FadeDuraion).setEase(LeanTweenType.easeOutQuad)
			.setOnUpdate(value =>
			{
				canvasGroup.alpha = value;
			})
			.setOnComplete(() =>
			{
				Hide();
			});
	}

	private void Hide()
	{
		LeanTween.value(gameObject, 1, 0, FadeDuraion).setEase(LeanTweenType.easeInQuad)
			.setDelay(2f)
			.setOnUpdate(value =>
			{
				canvasGroup.alpha = value;
			});
	}
}
