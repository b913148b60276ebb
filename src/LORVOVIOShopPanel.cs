/*
 * The shop panel. Create finds each named button and its Price text, and gives the matching
 * product ID to each button that carries a LORVOVIOShopCoinBtn. Show fills every price from the
 * IAP manager and shows the back button. Update tints the background every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOShopPanel : LORVOVIOScenePanel
{
	protected static LORVOVIOShopPanel instance = null;

	public static LORVOVIOShopPanel Instance { get { return instance; } }

	private readonly string[] productIDs = { DMIAPManager.ProductID_Coin01, DMIAPManager.ProductID_Coin03, DMIAPManager.ProductID_Coin06, DMIAPManager.ProductID_NoADs };
	/// <summary>
	/// Index i of btnNames pairs with index i of productIDs, so the two arrays must keep the same
	/// order and length.
	/// </summary>
	private readonly string[] btnNames = { "Coin01 Btn", "Coin03 Btn", "Coin06 Btn", "No Ads Btn" };

	private Image bgImg;
	private Text[] priceTexts;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	public override void Create()
	{
		base.Create();

		bgImg = transform.Find("Bg").GetComponent<Image>();

		priceTexts = new Text[btnNames.Length];
		for (int i = 0; i < btnNames.Length; i++)
		{
			Transform btnTrans = transform.Find(btnNames[i]);
			priceTexts[i] = btnTrans.Find("Price").GetComponent<Text>();

			LORVOVIOShopCoinBtn coinBtn = btnTrans.GetComponent<LORVOVIOShopCoinBtn>();
			if (coinBtn != null) coinBtn.productID = productIDs[i];
		}
	}

	public override void Show()
	{
		base.Show();

		LORVOVIONaviContainer.Instance.ShowBackBtn();

		for (int i = 0; i < productIDs.Length; i++)
		{
			priceTexts[i].text = DMIAPManager.Instance.GetLocalizedPrice(productIDs[i]);
		}
	}

	void Update()
	{
		bgImg.color = LORVOVIOContainer.Instance.GetPanelBgColor();
	}
}
