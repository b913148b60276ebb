/*
 * Panel shown after a character is unlocked; it displays the character sprite through its content
 * container and repaints its background from the shared container color each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOCharacterUnlockSharePanel : LORVOVIOScenePanel 
{
	protected static LORVOVIOCharacterUnlockSharePanel instance = null;
	
	public static LORVOVIOCharacterUnlockSharePanel Instance
	{
		get { return instance; }
	}
	
	/// <summary>
	/// Only the first instance survives; later copies destroy their own GameObject.
	/// </summary>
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
	
	private Image bgImg;
	
	private LORVOVIOCharacterUnlockShareContentContainer contentContainer;
	
	
	public override void Create()
	{
		base.Create ();
		
		bgImg = transform.Find ("Bg").GetComponent<Image> ();
		
		contentContainer = transform.Find ("Content Container").GetComponent<LORVOVIOCharacterUnlockShareContentContainer> ();
		contentContainer.Create ();
	}
	
	
	/// <summary>
	/// Create must have run first, since contentContainer is assigned there.
	/// </summary>
	public void Show(Sprite characterSprite)
	{
		base.Show ();
		
		contentContainer.Show (characterSprite);
	}
	
	public override void Hide(bool removeShownScenePanelStack)
	{
		base.Hide (removeShownScenePanelStack);
		
		contentContainer.Hide ();
		
	}

	/// <summary>
	/// Keeps the background in step with the container's current panel color every frame.
	/// </summary>
	void Update()
	{
		bgImg.color = LORVOVIOContainer.Instance.GetPanelBgColor ();
	}
}
