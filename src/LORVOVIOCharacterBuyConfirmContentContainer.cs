/*
 * Holds the icon and animated focus background inside the buy-confirm panel; Create must run first
 * to find both children, then Show and Hide swap the icon and start or stop the effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOCharacterBuyConfirmContentContainer : MonoBehaviour 
{
	private Image characterIconImg;
	private LORVOVIOFocusEffectBg characterFocusEffectBg;


	/// <summary>
	/// Both children are looked up under a "Content" child by exact name; a renamed object makes
	/// Find return null and the GetComponent call throws.
	/// </summary>
	public void Create()
	{
		Transform contentTrans = this.transform.Find ("Content");
		characterIconImg = contentTrans.Find ("Character Icon").GetComponent<Image> ();
		characterFocusEffectBg = contentTrans.Find ("Character Focus Effect Bg").GetComponent <LORVOVIOFocusEffectBg>();
	}
	
	public void Show(Sprite characterSprite)
	{
		characterIconImg.sprite = characterSprite;
		characterFocusEffectBg.Show ();
	}
	
	/// <summary>
	/// Only the focus effect is stopped; the icon keeps its last sprite until the next Show
	/// replaces it.
	/// </summary>
	public void Hide()
	{
		characterFocusEffectBg.Hide ();
		
	}
}
