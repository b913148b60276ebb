/*
 * Keeps one navigation bar per scene. Create caches its child buttons and its fade group, and
 * builds the best-score and coin containers. Unless the no-ads purchase exists, Create also slides
 * the bar down to make room for a banner. Afterwards, play and result state changes are passed on
 * to those containers. The settings and back buttons swap places through paired scale tweens.
 * Create must run before any other method, because every other method uses the references it
 * fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIONaviContainer : MonoBehaviour 
{
	protected static LORVOVIONaviContainer instance = null;
	
	private CanvasGroup canvasGroup;
	private float noBannerAdPosY;
	private float bannerAdPosY;
	private GameObject settingBtnObj;
	private GameObject backBtnObj;
	
	// Use this for initialization
	void Awake () 
	{
		// A second copy destroys itself and returns before it can overwrite the static reference,
		// so Instance keeps pointing at the first bar.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;

	}

	static System.Action ex;

	private void OnApplicationQuit()
	{
		instance = null;
	}

	public static LORVOVIONaviContainer Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Stays null until Create runs, so the state methods below fail if they are called earlier.
	/// </summary>
	public LORVOVIONaviBestScoreContainer bestScoreContainer{private set; get;}

	public void Create()
	{
		canvasGroup = GetComponent<CanvasGroup>();

		// 	原始位置
		noBannerAdPosY = this.transform.localPosition.y;

		// 	广告容器 -172.8
		bannerAdPosY = noBannerAdPosY - 172.8f;

		// Both buttons must exist as direct children with exactly these names, or Find returns
		// null and the .gameObject access throws.
		settingBtnObj = transform.Find("Settings Btn").gameObject;
		backBtnObj = transform.Find("Back Btn").gameObject;
		// The back button starts at scale zero, so the first ShowBackBtn call passes its "already
		// shown" check at scale 1.
		backBtnObj.transform.localScale = Vector3.zero;
		bestScoreContainer = transform.Find("Best Container").GetComponent<LORVOVIONaviBestScoreContainer>();
		bestScoreContainer.Create();

		LORVOVIONaviCoinContainer.Instance.Create();

		// Example: if the bar rests at y = 100, it tweens to -72.8 over 0.3 s when no-ads has not
		// been bought.
		if (!DMDataManager.Instance.HasBuyIAPNOADS())
		{
			MoveToBannerAdPos();
		}
	}

	public void MoveToNoBannerAdPos()
	{
	}

	public void MoveToBannerAdPos()
	{
		LeanTween.moveLocalY(gameObject, bannerAdPosY, 0.3f).setEase(LeanTweenType.easeInOutQuad);
	}

	public void StartPlayBeginState()
    {
		// 	调整高分的框
		bestScoreContainer.StartPlayBeginState();
		// 	调整金币的框
		LORVOVIONaviCoinContainer.Instance.StartPlayBeginState();
	}

	public void StartResultBeginState()
	{
		LORVOVIONaviCoinContainer.Instance.StartResultBeginState();
	}

	public void StartResultEndState()
	{
		bestScoreContainer.StartResultEndState();
	}

	public void ShowSettingsBtn()
    {
		// Returns only when the button is fully grown. If an earlier swap is still running, its
		// scale is below 1, so the swap restarts from where it is.
		if (settingBtnObj.transform.localScale.x == 1)
        {
			return;
        }

		float durationHide = 0.3f;

		float durationShow = 0.3f;

		settingBtnObj.SetActive(true);
		// Any running tween on each button is cancelled first so two scale tweens never fight over
		// the same transform.
		LeanTween.cancel(settingBtnObj);
		// The 0.3 s delay lets the back button shrink first. Ignoring time scale keeps the swap
		// moving while the game is paused.
		LeanTween.scale(settingBtnObj, Vector3.one, durationShow).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true).setDelay(durationShow);
		LeanTween.cancel(backBtnObj);
		// The back button is switched off only after it has shrunk to zero, so it cannot take
		// clicks while invisible.
		LeanTween.scale(backBtnObj, Vector3.zero, durationShow).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true).setOnComplete(()=> { backBtnObj.SetActive(false); });
	}

	public void ShowBackBtn()
	{
		if (backBtnObj.transform.localScale.x == 1)
		{
			return;
		}

		float durationHide = 0.3f;
		float durationShow = 0.3f;

		// Mirror of ShowSettingsBtn, with the roles of the two buttons reversed.
		backBtnObj.SetActive(true);
		LeanTween.cancel(backBtnObj);
		LeanTween.scale(backBtnObj, Vector3.one, durationShow).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true).setDelay(durationShow);
		LeanTween.cancel(settingBtnObj);
		LeanTween.scale(settingBtnObj, Vector3.zero, durationShow).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true).setOnComplete(() => { settingBtnObj.SetActive(false); });
	}

	private void Show()
    {
		gameObject.SetActive(true);
		canvasGroup.alpha = 0.0f;
		float duration = 0.3f;
		// Starts from alpha 0 even if the bar was already visible, so every call produces a full
		// 0.3 s fade-in.
		LeanTween.value(gameObject, 0.0f, 1.0f, duration).setIgnoreTimeScale(true).setOnUpdate((float value) => { canvasGroup.alpha = value; }).setOnComplete(()=> {

			
		});
			
	}

	private void Hide()
    {
		// An inactive bar is already hidden, so no fade is started.
		if (!gameObject.activeSelf)
        {
			return;
        }

		float duration = 0.3f;
		LeanTween.value(gameObject, 1.0f, 0.0f, duration).setIgnoreTimeScale(true).setOnUpdate((float value) => { canvasGroup.alpha = value; }).setOnComplete(() => {

			// Deactivation waits for the fade to finish, so the bar visibly fades out before it
			// disappears.
			gameObject.SetActive(false);

		});
	}
}
