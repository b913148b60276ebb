/*
 * Builds the character selection grid: Create sizes the grid to the screen, spawns one item button
 * per sprite from three resource folders, counts purchased ones and reselects the saved character.
 * The buttons are kept by sprite name for lookup. SetSelectedItem keeps exactly one button in the
 * selected state and updates the purchased counter after a purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOCharacterScrollView : MonoBehaviour 
{
	protected static LORVOVIOCharacterScrollView instance = null;
	
	public static LORVOVIOCharacterScrollView Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return ;
		}
		
		instance = this;
	}
	
	void OnApplicationQuit()
	{
		instance = null;
	}
	
	/// <summary>
	/// Keyed by sprite name; stays null until Create runs, which SetLastSelectedItem checks.
	/// </summary>
	private Dictionary<string, LORVOVIOCharacterItemBtn> dicItemCharacterBtn;
	private LORVOVIOCharacterItemBtn selectedItemBtn;
	
	/// <summary>
	/// Counts buttons whose Create returned true, plus one for each later purchase made through
	/// SetSelectedItem.
	/// </summary>
	public int purchasedItemCount{get; private set;}
	
	
	public void Create()
	{
		Transform contentTrans = this.transform.Find ("Viewport").Find ("Content");
		GridLayoutGroup gridLayoutGroup = contentTrans.GetComponent<GridLayoutGroup>();
		
		// Content width is 90% of the screen width scaled to DMGameManager.ScreenHeight units,
		// keeping the aspect ratio.
		float contentWidth = DMGameManager.ScreenHeight * Screen.width / Screen.height * 0.9f;
		
		// Narrow layouts get 3 columns, wider ones 4; a width of exactly 1152 takes 4.
		if(contentWidth < 1152f)
		{
			gridLayoutGroup.constraintCount = 3;
		}
		else 
		{
			gridLayoutGroup.constraintCount = 4;
		}
		
		// Spacing is a tenth of one column share and the cells fill the rest; for width 1000 with
		// 3 columns, spacing is 33.33 and cells are (1000 - 66.67) / 3 = 311.11, so 3 cells plus 2
		// gaps fill 1000 exactly.
		float spacingWidth = contentWidth / gridLayoutGroup.constraintCount * 0.1f;
		float cellSize = (contentWidth - spacingWidth * (gridLayoutGroup.constraintCount-1)) / gridLayoutGroup.constraintCount;
		
		gridLayoutGroup.cellSize = new Vector2(cellSize, cellSize);
		gridLayoutGroup.spacing = new Vector2(spacingWidth, spacingWidth);
		
		
		
		// Capacity comes from the children already under Content, before any item buttons are
		// added.
		dicItemCharacterBtn = new Dictionary<string, LORVOVIOCharacterItemBtn>(contentTrans.childCount);
		purchasedItemCount = 0;
		
		string colorCharacterTexturePath = "Textures/Character/";
		LORVOVIOCharacterItemBtn itemPref = Resources.Load<LORVOVIOCharacterItemBtn> ("Prefabs/UI/Character Item Btn");
		
		AddItems (itemPref, Resources.LoadAll<Sprite> (colorCharacterTexturePath + "Color"), contentTrans);
		AddItems (itemPref, Resources.LoadAll<Sprite> (colorCharacterTexturePath + "Geometry"), contentTrans);
		AddItems (itemPref, Resources.LoadAll<Sprite> (colorCharacterTexturePath + "National Flag"), contentTrans);
		
		
		
		// Runs after all buttons exist, so the saved name can be found in the dictionary.
		SetLastSelectedItem ();
		
		LORVOVIOCharacterPanel.Instance.SetItemCountText (purchasedItemCount, dicItemCharacterBtn.Count);
	}
	
	/// <summary>
	/// Instantiates one button per sprite under the grid content, in the order the sprites load.
	/// </summary>
	private void AddItems(LORVOVIOCharacterItemBtn itemPref, Sprite[] arrSprite, Transform contentTrans)
	{
		LORVOVIOCharacterItemBtn itemBtn;
		
		for (int i = 0; i < arrSprite.Length; i++) 
		{
			itemBtn = GameObject.Instantiate(itemPref, contentTrans) as LORVOVIOCharacterItemBtn;
			// A true result from Create counts the item as already purchased.
			if(itemBtn.Create (arrSprite[i]))
			{
				purchasedItemCount++;
			}
			
			// Dictionary.Add throws if two sprites in any of the three folders share a name, which
			// stops the remaining buttons being added.
			dicItemCharacterBtn.Add (arrSprite[i].name, itemBtn);
		}
	}
	
	/// <summary>
	/// Does nothing before Create, or when the saved name matches no button; no purchase counting
	/// happens here.
	/// </summary>
	public void SetLastSelectedItem()
	{
		if (dicItemCharacterBtn == null)
		{
			return ;	
		}
		
		string lastSelectedItemCharacter = DMDataManager.Instance.GetLastSelectedItemCharacter ();
		if(dicItemCharacterBtn.ContainsKey (lastSelectedItemCharacter))
		{
			SetSelectedItem (dicItemCharacterBtn[lastSelectedItemCharacter], false);
		}
		
	}
	
	/// <summary>
	/// Unselects the previous button, counts a purchase when isJustPurchased is true, then marks
	/// itemBtn as selected.
	/// </summary>
	public void SetSelectedItem(LORVOVIOCharacterItemBtn itemBtn, bool isJustPurchased)
	{
		// Selecting the already-selected button skips Unselected but still calls Selected again
		// below.
		if(selectedItemBtn != null && selectedItemBtn != itemBtn)
		{
			selectedItemBtn.Unselected ();
		}
		
		// On a fresh purchase the counter text is refreshed and the coin display is given the new
		// balance with a change of -200.
		if(isJustPurchased)
		{
			purchasedItemCount++;
			LORVOVIOCharacterPanel.Instance.SetItemCountText (purchasedItemCount, dicItemCharacterBtn.Count);
			
			LORVOVIONaviCoinContainer.Instance.SetCoinCount (DMDataManager.Instance.GetCurrCoin(), -200);
		}
		
		selectedItemBtn = itemBtn;
		selectedItemBtn.Selected ();
	}
}
