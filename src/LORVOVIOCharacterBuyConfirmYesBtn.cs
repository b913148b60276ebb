/*
 * Confirms a character purchase: it closes the confirm panel, records the purchase and analytics,
 * selects the new character in the scroll view and opens the unlock share panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOCharacterBuyConfirmYesBtn : MonoBehaviour 
{
	/// <summary>
	/// The price label is set to the fixed 200 that the purchase also reports to analytics and
	/// subtracts in the coin display.
	/// </summary>
	void Start()
	{
		Text text = transform.Find ("Price").GetComponent<Text>();
		text.text = 200.ToString();
	}
	
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundCharacterUnlock ();
		// Passing true hides the confirm panel and removes it from the shown-panel stack before
		// the share panel opens.
		LORVOVIOContainer.Instance.HideLastShownScenePanel (true);
		
		// Read after the panel is hidden; this works because Hide does not clear selectedItemBtn.
		LORVOVIOCharacterItemBtn characterItemBtn = LORVOVIOCharacterBuyConfirmPanel.Instance.selectedItemBtn;
		string itemName = characterItemBtn.GetImageName ();
		
		DMDataManager.Instance.BuyItemCharacter (itemName);
		
		// The coin balance is read after BuyItemCharacter, so analytics receives the balance that
		// follows the 200-coin deduction.
		DMAnalyticsManager.Instance.SubtractVirtualCurrency("Coin", DMDataManager.Instance.GetCurrCoin(), 200f, DMAnalyticsSubtractVirtualCurrencyType.BuyCharacter, itemName);
		DMAnalyticsManager.Instance.BuyCharacter (itemName);
		
		
		// True marks a fresh purchase, which raises the purchased count and updates the coin
		// display as well as selecting the item.
		LORVOVIOCharacterScrollView.Instance.SetSelectedItem (characterItemBtn, true);
		
		LORVOVIOCharacterUnlockSharePanel.Instance.Show (characterItemBtn.GetSprite ());
	}
}
