using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOSettingsPanel : LORVOVIOScenePanel
{
	protected static LORVOVIOSettingsPanel instance = null;

	public static LORVOVIOSettingsPanel Instance { get { return instance; } }

	private Image bgImg;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	public override void Create()
	{
		base.Create();

		bgImg = transform.Find("Bg").GetComponent<Image>();
	}

	public override void Show()
	{
		base.Show();

		LORVOVIONaviContainer.Instance.ShowBackBtn();

		// Opened from a run (the play panel is hidden under it): the run waits, paused, until it is resumed.
		if (DMGameManager.Instance.currGameState == DMGameState.Play && Time.timeScale > 0.0f)
		{
			DMGameManager.Instance.PausePlayState(true);
		}
	}

	void Update()
	{
		bgImg.color = LORVOVIOContainer.Instance.GetSettingsBgColor();
	}
}
