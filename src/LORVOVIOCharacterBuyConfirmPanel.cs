/*
 * Confirmation panel shown before buying a character: it remembers which item button was tapped,
 * shows that item's sprite in its content container, and repaints its background from the shared
 * container color every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOCharacterBuyConfirmPanel : LORVOVIOScenePanel 
{
	protected static LORVOVIOCharacterBuyConfirmPanel instance = null;
	
	public static LORVOVIOCharacterBuyConfirmPanel Instance
	{
		get { return instance; }
	}
	
	/// <summary>
	/// Keeps a single live instance: a second copy destroys its own GameObject, so Instance always
	/// points at the first panel that woke.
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
	
	/// <summary>
	/// Clearing the static reference on quit stops a stale panel from being returned by Instance
	/// after the application closes.
	/// </summary>
	void OnApplicationQuit()
	{
		instance = null;
	}
	
	private Image bgImg;
	
	private LORVOVIOCharacterBuyConfirmContentContainer contentContainer;
	
	/// <summary>
	/// Set by Show and left unchanged by Hide, so the yes button can still read it after the panel
	/// has been hidden.
	/// </summary>
	public LORVOVIOCharacterItemBtn selectedItemBtn{get; private set;}
	
	/// <summary>
	/// Must run before Show or the first Update, since bgImg and contentContainer are only assigned
	/// here.
	/// </summary>
	public override void Create()
	{
		base.Create ();
		
		bgImg = transform.Find ("Bg").GetComponent<Image> ();
		
		Transform contentContainerTrans = transform.Find ("Content Container");
		contentContainer = contentContainerTrans.GetComponent<LORVOVIOCharacterBuyConfirmContentContainer> ();
		contentContainer.Create ();
	}
	
	
	/// <summary>
	/// The button is stored before its sprite is passed on, so selectedItemBtn and the shown icon
	/// always match.
	/// </summary>
	public void Show(LORVOVIOCharacterItemBtn _selectedItemBtn)
	{
		base.Show ();
		
		selectedItemBtn = _selectedItemBtn;
		
		contentContainer.Show (selectedItemBtn.GetSprite ());
	}
	
	public override void Hide(bool removeShownScenePanelStack)
	{
		base.Hide (removeShownScenePanelStack);
		
		contentContainer.Hide ();
		
	}
	
	/// <summary>
	/// Copies the container's panel background color each frame, so the dimmed background follows
	/// any color change made elsewhere while the panel is open.
	/// </summary>
	void Update()
	{
		bgImg.color = LORVOVIOContainer.Instance.GetPanelBgColor ();
	}
}
