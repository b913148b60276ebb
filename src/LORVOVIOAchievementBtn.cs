/*
 * Plays the click sound, asks the game service manager to show achievements, then covers the
 * screen with a half-transparent black block for three seconds before hiding it.
 */
using UnityEngine;
using System.Collections;

public class LORVOVIOAchievementBtn : MonoBehaviour 
{
	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		DMGameServiceManager.Instance.ShowAchievements ();
		// The coroutine is started by its string name, so renaming EnuShowScreenBlock without
		// updating this string stops the block from appearing.
		StartCoroutine ("EnuShowScreenBlock");
	}
	
	
	private IEnumerator EnuShowScreenBlock()
	{
		LORVOVIOScreenBlockBtn.Instance.Show (new Color(0,0,0,0.5f));
		
		// The block stays up for a fixed 3 seconds whether or not the achievements view has
		// appeared or closed.
		yield return new WaitForSeconds (3f);
	
		LORVOVIOScreenBlockBtn.Instance.Hide ();
	}
}
