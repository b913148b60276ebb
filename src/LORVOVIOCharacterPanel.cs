/*
 * Single-instance scene panel for choosing a character skin. Create builds the base panel and the
 * scroll view, buy confirmation and unlock share panels. Show also shows the navigation back
 * button. Each frame, the background copies the panel colour from LORVOVIOContainer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOCharacterPanel : LORVOVIOScenePanel
{
	public static LORVOVIOCharacterPanel Instance { get { return instance; } }
	protected static LORVOVIOCharacterPanel instance = null;

	Image bgImg = null;

	private LORVOVIOText itemCountText = null;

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

	public override void Create()
	{
		base.Create();

		this.bgImg = transform.Find("Bg").GetComponent<Image>();

		this.itemCountText = transform.Find("Item Count").GetComponent<LORVOVIOText>();

		LORVOVIOCharacterScrollView.Instance.Create();
		LORVOVIOCharacterBuyConfirmPanel.Instance.Create();

		LORVOVIOCharacterUnlockSharePanel.Instance.Create();
	}

	public override void Show()
	{
		base.Show();

		LORVOVIONaviContainer.Instance.ShowBackBtn();
	}

	public void SetItemCountText(int purchasedItemCount, int totalItemCount)
	{
		// Shows the count as purchased / total, for example 3 / 20.
		this.itemCountText.SetValue(purchasedItemCount.ToString() + " / " + totalItemCount.ToString());
	}

	void Update()
	{
		this.bgImg.color = LORVOVIOContainer.Instance.GetPanelBgColor();
	}
}
