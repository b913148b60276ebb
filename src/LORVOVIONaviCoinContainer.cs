/*
 * Shows the player's coin count in the top bar as the single coin container. Create writes the
 * count, places the coin icon by the number's digit count and builds the add label and shop
 * button. SetCoinCount updates the text, jumping for small changes and counting up or down for
 * larger ones. FocusAniCurrentCoinLack pulses the count and shakes the shop button when coins run
 * short.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIONaviCoinContainer : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	
	public static LORVOVIONaviCoinContainer Instance { get { return instance; } }

	void Awake()
	{
		if (instance != null && instance != this) { Destroy(gameObject); return; }
		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	public LORVOVIONaviShopBtn shopBtn { get; private set; }

	public void Create()
	{
		int currCoin = DMDataManager.Instance.GetCurrCoin();

		currCoinText = transform.Find("Curr Coin Count").GetComponent<Text>();
		currCoinText.text = DMGlobalFunctions.GetModifiedNumberText(currCoin);

		currCoinIconRectTrans = transform.Find("Curr Coin Icon").GetComponent<RectTransform>();
		vec2currCoinIconAnchoredPos = currCoinIconRectTrans.anchoredPosition;
		// The icon sits left of the text by an estimate of its width: 1250 has 4 digits, so x =
		// -(4 * 42 + 20) = -188.
		vec2currCoinIconAnchoredPos.x = -(currCoin.ToString().Length * CurrCoinFontSize + SpaceCoinIconAndText);
		currCoinIconRectTrans.anchoredPosition = vec2currCoinIconAnchoredPos;

		addContainer = transform.Find("Add Container").GetComponent<LORVOVIONaviCoinAddContainer>();
		addContainer.Create();

		shopBtn = transform.Find("Shop Btn").GetComponent<LORVOVIONaviShopBtn>();
	}

	public void StartPlayBeginState()
	{
		shopBtn.Hide();
	}

	public void StartResultBeginState()
	{
		shopBtn.Show();
	}

	public void SetCoinCount(int currCoinCount, int addCoinCount)
	{
		// A change of 0 does nothing, leaving the text and icon as they are.
		if (addCoinCount == 0) return;

		// Stops a running count tween so it cannot finish later and write an older total.
		LeanTween.cancel(uniqueIdSetCurrCoin);

		addContainer.AddCoin(addCoinCount);

		vec2currCoinIconAnchoredPos.x = -(currCoinCount.ToString().Length * CurrCoinFontSize + SpaceCoinIconAndText);
		currCoinIconRectTrans.anchoredPosition = vec2currCoinIconAnchoredPos;

		// Changes of up to 3 coins jump straight to the new value.
		if (Mathf.Abs(addCoinCount) <= 3)
		{
			currCoinText.text = DMGlobalFunctions.GetModifiedNumberText(currCoinCount);
		}
		else
		{
			// Counts from the old total. Example: current 150 and added 20 start at 130 and last
			// 20 * 0.1 = 2 s, clamped to 1 s.
			int fromCoin = currCoinCount - addCoinCount;
			float duration = Mathf.Abs(addCoinCount) * 0.1f;
			if (duration > 1) duration = 1;

			uniqueIdSetCurrCoin = LeanTween.value(gameObject, fromCoin, currCoinCount, duration)
				.setOnUpdate((float value) =>
				{
					currCoinText.text = DMGlobalFunctions.GetModifiedNumberText((int)value);
				})
				.setOnComplete(() =>
				{
					currCoinText.text = DMGlobalFunctions.GetModifiedNumberText(currCoinCount);
				}).uniqueId;
		}
	}

	public void FocusAniCurrentCoinLack()
	{
		LeanTween.cancel(uniqueIdFocusLackCoinCount);

		currCoinText.transform.localScale = Vector3.one;
		// setLoopPingPong(3) makes the scale-up and scale-down run three times; the scale is reset
		// first so a cancelled pulse does not start from a larger size.
		uniqueIdFocusLackCoinCount = LeanTween.scale(currCoinText.gameObject, new Vector3(1.3f, 1.3f, 1f), 0.3f).setEase(LeanTweenType.easeOutCubic).setLoopPingPong(3).uniqueId;
		
		shopBtn.FocusAniCurrentCoinLack();
	}

	/*=============================================================================
	 | PRIVATE
	 =============================================================================*/
	protected static LORVOVIONaviCoinContainer instance = null;

	private Text currCoinText;
	private RectTransform currCoinIconRectTrans;
	private Vector2 vec2currCoinIconAnchoredPos;

	private LORVOVIONaviCoinAddContainer addContainer;

	private float CurrCoinFontSize = 42.0f;
	private float SpaceCoinIconAndText = 20;

	private int uniqueIdSetCurrCoin = -1;
	private int uniqueIdFocusLackCoinCount = -1;
}
