/*
 * Starts a consumable purchase of productID, first putting the screen block into its waiting
 * state.
 */
using UnityEngine;

public class LORVOVIOShopCoinBtn : MonoBehaviour
{
	public string productID;

	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();

		LORVOVIOScreenBlockBtn.Instance.ShowIAPWaiting();
		DMIAPManager.Instance.BuyCounsumableItem(productID);
	}
}
