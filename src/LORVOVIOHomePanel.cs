/*
 * Runs the single home scene panel. Show and Hide wrap the base panel behaviour and also show the
 * settings button and show or hide the bottom menu. StartHomeBeginState and StartHomeEndState
 * simply show the panel or hide it with stack removal.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOHomePanel : LORVOVIOScenePanel
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	
	public static LORVOVIOHomePanel Instance { get { return instance; } }

	void Awake()
	{
		// Only the first instance stays; a duplicate destroys its own GameObject.
		if (instance != null && instance != this) { Destroy(gameObject); return; }
		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	public override void Create()
	{
		base.Create();

		bottomContainerTrans = transform.Find("Bottom Container");
	}

	public void StartHomeBeginState()
	{
		Show();
	}

	public void StartHomeEndState()
	{
		// Passes true, which the base Hide takes as removeShownScenePanelStack.
		Hide(true);
	}

	public override void Show()
	{
		base.Show();

		LORVOVIONaviContainer.Instance.ShowSettingsBtn();
		LORVOVIOBtmMenuContainer.Instance.Show();
	}

	public override void Hide(bool removeShownScenePanelStack)
	{
		base.Hide(removeShownScenePanelStack);

		LORVOVIOBtmMenuContainer.Instance.Hide();
	}

	/*=============================================================================
	 | PRIVATE
	 =============================================================================*/

	protected static LORVOVIOHomePanel instance = null;

	private Transform bottomContainerTrans;
}
