/*
 * Plays the normal click sound and opens the game's store page through a market link.
 */
using UnityEngine;

public class LORVOVIORateUsBtn : MonoBehaviour 
{

	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		Application.OpenURL ("market://details?id=com.talbero.jumpjumpcube");
	}

}
