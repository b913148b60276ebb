/*
 * Acts as the single daily reward scene panel. Create finds the background and the permission
 * prompt, builds the content container, and hides the prompt when permission was already granted.
 * Show and Hide pass on to the content container. Each frame, Update copies the shared panel
 * background colour from LORVOVIOContainer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIODailyRewardPanel : LORVOVIOScenePanel
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	
	public static LORVOVIODailyRewardPanel Instance { get { return instance; } }

	void Awake()
	{
		// Keeps the first instance; any later copy destroys its own GameObject so Instance always
		// points at one panel.
		if (instance != null && instance != this) { Destroy(gameObject); return; }
		instance = this;
	}

	void OnApplicationQuit()
	{
		// Clears the static reference on quit so it does not outlive the session.
		instance = null;
	}

	public override void Create()
	{
		base.Create();

		bgImg = transform.Find("Bg").GetComponent<Image>();

		LORVOVIODailyRewardContentContainer.Instance.Create();

		notiPermissionContainerObj = transform.Find("Noti Permission Container").gameObject;
		// The prompt object must be looked up before this call, because HideNotificationPermission
		// uses it.
		if (DMNotificationManager.Instance.GetNotificationPermissionType() == DMNotificationPermissionType.Permission) HideNotificationPermission();
	}

	/// =================================
	/// 
	/// GameState
	/// 
	/// =================================

	public void StartHomeBeginState()
	{
		// Refreshes the items' remaining times when the home state begins, without showing the
		// panel.
		LORVOVIODailyRewardContentContainer.Instance.CalcRemainingTime();
	}

	public override void Show()
	{
		base.Show();

		LORVOVIODailyRewardContentContainer.Instance.Show();

		LORVOVIONaviContainer.Instance.ShowBackBtn();
	}

	public override void Hide(bool removeShownScenePanelStack)
	{
		base.Hide(removeShownScenePanelStack);

		LORVOVIODailyRewardContentContainer.Instance.Hide();
	}

	/// =================================
	/// 
	/// Noti
	/// 
	/// =================================

	public void HideNotificationPermission()
	{
		notiPermissionContainerObj.SetActive(false);
	}

	/* =================================================================================
	 |
	 | PRIVATE
	 |
	 * =================================================================================*/

	void Update()
	{
		// Runs every frame, so any change to the shared background colour shows at once.
		bgImg.color = LORVOVIOContainer.Instance.GetPanelBgColor();
	}

	/// =================================
	/// 
	/// USER INTERFACE
	/// 
	/// =================================

	protected static LORVOVIODailyRewardPanel instance = null;

	/// =================================
	/// 
	/// MEMBER VARIABLES
	/// 
	/// =================================

	private Image bgImg;

	private GameObject notiPermissionContainerObj;
}
