/*
 * Gameplay panel singleton built on the shared scene panel. Create also builds the screen-tap
 * button and the pause container. Whenever the panel is shown, the navigation bar switches to its
 * settings button.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOPlayPanel : LORVOVIOScenePanel
{
	protected static LORVOVIOPlayPanel instance = null;

	private void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	private void OnApplicationQuit()
	{
		instance = null;
	}

	public static LORVOVIOPlayPanel Instance
	{
		get
		{
			return instance;
		}
	}

	public override void Create()
	{
		// The base setup runs before the child singletons are created.
		base.Create();

		LORVOVIOPlayScreenBtn.Instance.Create();

		LORVOVIOPlayPauseContainer.Instance.Create();
	}

	public void StartPlayBeginState()
    {
		Show();
	}

	public void StartPlayEndState()
    {
		Hide(true);
	}

	public override void Show()
    {
		base.Show();
		// Relies on LORVOVIONaviContainer.Instance already existing and having run Create.
		LORVOVIONaviContainer.Instance.ShowSettingsBtn();
	}
}
