/*
 * A singleton pause overlay. Create hides it, and Show and Hide toggle its object. Its button
 * click plays the UI sound and asks DMGameManager to resume the run.
 */
using UnityEngine;

public class LORVOVIOPlayPauseContainer : MonoBehaviour
{
	protected static LORVOVIOPlayPauseContainer instance = null;

	public static LORVOVIOPlayPauseContainer Instance { get { return instance; } }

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

	public void Create()
	{
		Hide();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	// "Resume Btn"
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();

		DMGameManager.Instance.ResumePlayState();
	}
}
