/*
 * Shows, hides and shakes the shop button in the top bar, and opens the shop panel on click. Show
 * and Hide check the active flag first so that repeated calls do nothing. Their scale tweens
 * ignore time scale, so they still play when game time is scaled.
 */
using UnityEngine;

public class LORVOVIONaviShopBtn : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	
	public void Show () {
		// Only an inactive button grows in; a visible one keeps its scale.
		if (gameObject.activeSelf) return;

		gameObject.SetActive(true);
		LeanTween.scale(gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true);
	}
	
	public void Hide () {
		if (!gameObject.activeSelf) return;

		// Cancels any running tween before shrinking; the object is deactivated only when the
		// shrink finishes.
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true).setOnComplete(() =>
		{
			gameObject.SetActive(false);
		});
	}

	public void FocusAniCurrentCoinLack()
	{
		LeanTween.cancel(uniqueIdFocusLackCoinShopBtn);

		transform.rotation = Quaternion.identity;
		// Shakes toward -10 degrees 6 times, and the rotation is reset before the shake and after
		// it ends.
		uniqueIdFocusLackCoinShopBtn = LeanTween.rotateZ(gameObject, -10, 0.3f).setFrom(-0.01f).setEase(LeanTweenType.easeShake).setLoopClamp().setRepeat(6).setOnComplete(() =>
		{
			transform.rotation = Quaternion.identity;
		}).uniqueId;
	}

	public void OnClick()
	{
		// When the shop is already open, the click only plays a warning sound.
		if (LORVOVIOShopPanel.Instance.isShown)
		{
			DMSoundManager.Instance.PlaySoundUIClickWarning();
			return;
		}

		DMSoundManager.Instance.PlaySoundUIClickNormal();

		LORVOVIOContainer.Instance.HideLastShownScenePanel(false);
		LORVOVIOShopPanel.Instance.Show();
	}

	/*=============================================================================
	 | PRIVATE
	 =============================================================================*/
	private int uniqueIdFocusLackCoinShopBtn = -1;
}
