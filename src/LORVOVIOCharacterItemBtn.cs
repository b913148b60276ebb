/*
 * One button in the character skin list. Create sets the sprite and shows either the select icon
 * or a 200-coin price, depending on purchase state. A click selects an owned skin; for a locked
 * one, it warns when coins are below 200, or hides the current panel and opens the buy
 * confirmation. Selected puts the image on the character's shared material and stores the image
 * name as the last selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOCharacterItemBtn : MonoBehaviour
{
	Image img = null;

	Transform lockTrans;
	GameObject selectIcon = null;

	public bool Create(Sprite sprite)
	{
		transform.localScale = Vector3.one;

		this.img = transform.Find("Image").GetComponent<Image>();
		this.img.sprite = sprite;

		this.lockTrans = transform.Find("Lock Container");

		// Purchase state is looked up here by sprite name, but OnClick and Selected use the
		// texture name.
		bool isPurchased = DMDataManager.Instance.IsItemCharacterPurchased(sprite.name);
		if(isPurchased)
		{
			this.selectIcon = transform.Find("Select Icon").gameObject;
			this.lockTrans.gameObject.SetActive(false);
		}
		else
		{
			this.lockTrans.Find("Price").GetComponent<Text>().text = 200.ToString() + " x";
		}

		return isPurchased;
	}

	public Sprite GetSprite()
	{
		return this.img.sprite;
	}

	public string GetImageName()
	{
		return this.img.mainTexture.name;
	}

	public void Selected()
	{
		if(ALMENIXUserContainer.Instance.character != null)
		{
			ALMENIXUserContainer.Instance.character.SetTexture(this.img.mainTexture);
		}

		this.lockTrans.gameObject.SetActive(false);
		if(this.selectIcon == null)
		{
			// Locked items skip finding the select icon in Create, so it is found here on first
			// selection; Unselected relies on one of these having set it.
			this.selectIcon = transform.Find("Select Icon").gameObject;
		}
		this.selectIcon.SetActive(true);

		DMDataManager.Instance.SetLastSelectedItemCharacter(GetImageName());
	}

	public void Unselected()
	{
		this.selectIcon.SetActive(false);
	}

	public void OnClick()
	{
		bool isPurchased = DMDataManager.Instance.IsItemCharacterPurchased(GetImageName());

		if(isPurchased)
		{
			DMSoundManager.Instance.PlaySoundUIClickNormal();
			LORVOVIOCharacterScrollView.Instance.SetSelectedItem(this, false);
		}
		else
		{
			if(DMDataManager.Instance.GetCurrCoin() < 200)
			{
				DMSoundManager.Instance.PlaySoundUIClickWarning();
				LORVOVIONaviCoinContainer.Instance.FocusAniCurrentCoinLack();
			}
			else
			{
				DMSoundManager.Instance.PlaySoundUIClickNormal();
				LORVOVIOContainer.Instance.HideLastShownScenePanel(false);
				LORVOVIOCharacterBuyConfirmPanel.Instance.Show(this);
			}
		}
	}
}
