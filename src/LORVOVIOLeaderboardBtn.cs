/*
 * Plays the normal click sound and asks the game service manager to show the score leaderboard.
 */
using UnityEngine;

public class LORVOVIOLeaderboardBtn : MonoBehaviour 
{

	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();
		DMGameServiceManager.Instance.ShowLeaderboardScore ();
	}

}
