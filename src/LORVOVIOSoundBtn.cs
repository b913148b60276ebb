/*
 * Toggles the game sound on or off, saves the new volume, applies it to the sound manager and
 * updates the button label.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOSoundBtn : MonoBehaviour 
{
	private Text text;

	void Start()
	{
		text = transform.Find ("Text").GetComponent<Text> ();
		SetSoundText (DMDataManager.Instance.soundVolume);
	}
	
	/// <summary>
	/// Any volume above 0 counts as on.
	/// </summary>
	private void SetSoundText(float soundVolume)
	{
		if(soundVolume > 0)
		{
			text.text = "Sound : On";
		}
		else 
		{
			text.text = "Sound : Off";
		}
	}

	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		
		// Only exactly 0 turns back on, to 1; any other value, such as 0.5, turns off to 0.
		float soundVolume = (DMDataManager.Instance.soundVolume == 0) ? 1 : 0;
		
		DMDataManager.Instance.SetSoundVolume (soundVolume);
		DMSoundManager.Instance.SetSoundVolume (soundVolume);
		
		SetSoundText (soundVolume);
		
	}

}
