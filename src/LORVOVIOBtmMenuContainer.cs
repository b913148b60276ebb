/*
 * Single-instance bottom menu on the home screen. Show and Hide fade a CanvasGroup's alpha over
 * 0.3 seconds and forward to the daily reward and daily challenge buttons. The isShown flag makes
 * repeated calls do nothing. Hide deactivates the object only when its fade completes.
 */
using UnityEngine;

public class LORVOVIOBtmMenuContainer : MonoBehaviour
{
	public static LORVOVIOBtmMenuContainer Instance { get { return instance; } }
	protected static LORVOVIOBtmMenuContainer instance = null;

	public bool isShown { get; private set; }

	private CanvasGroup canvasGroup = null;

	private LORVOVIOHomeDailyRewardBtn dailyRewardBtn = null;
	public LORVOVIODailyChallengeBtn dailyChallengeBtn { get; private set; }

	void Awake()
	{
		if(instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	public void Create()
	{
		this.canvasGroup = GetComponent<CanvasGroup>();

		this.dailyRewardBtn = transform.Find("Daily Reward Btn").GetComponent<LORVOVIOHomeDailyRewardBtn>();
		this.dailyRewardBtn.Create();

		this.dailyChallengeBtn = transform.Find("Daily Challenge Btn").GetComponent<LORVOVIODailyChallengeBtn>();
		this.dailyChallengeBtn.Create();
	}

	public void Show()
	{
		if(this.isShown)		return;
		this.isShown = true;

		this.gameObject.SetActive(true);

		// Cancelling first stops a running hide fade from deactivating the object after it has
		// been shown again.
		LeanTween.cancel(this.gameObject);
		this.canvasGroup.alpha = 0F;
		LeanTween.value(this.gameObject, 0F, 1F, 0.3F).setOnUpdate((float value) => { this.canvasGroup.alpha = value; });

		this.dailyRewardBtn.Show();
		// The challenge button is checked before use, so a missing or destroyed button is skipped.
		if(this.dailyChallengeBtn)
			this.dailyChallengeBtn.Show();
	}

	public void Hide()
	{
		if(!this.isShown)		return;
		this.isShown = false;

		LeanTween.cancel(this.gameObject);
		LeanTween.value(this.gameObject, 1F, 0F, 0.3F).setOnUpdate((float value) => { this.canvasGroup.alpha = value; }).setOnComplete(() => { this.gameObject.SetActive(false); });
		this.dailyRewardBtn.Hide();
		if(this.dailyChallengeBtn)
			this.dailyChallengeBtn.Hide();
	}

	public void StartHomeBeginState()
	{
		Show();
	}

	public void StartHomeEndState()
	{
		Hide();
	}

	public void StartResultBeginState()
	{
	}

	public void StartResultEndState()
	{
	}
}
