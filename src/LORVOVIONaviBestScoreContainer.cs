/*
 * Shows the best score in the top bar, fading it in when play begins and out when results end.
 * UpdateScore reads the current and best scores from the data manager. It shows the best score, or
 * flashes the text and shows the current score when the current score is higher.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIONaviBestScoreContainer : MonoBehaviour
{
	/*=============================================================================
	 | PUBLIC
	 =============================================================================*/
	public void Create () {
		canvasGroup = GetComponent<CanvasGroup>();
		// Starts fully transparent; only StartPlayBeginState fades it in.
		canvasGroup.alpha = 0;

		scoreText = transform.Find("Score").GetComponent<LORVOVIOText>();
		UpdateScore();
	}

	public void StartPlayBeginState () {

		UpdateScore();

		LeanTween.value(gameObject, 0, 1, DMGameManager.Instance.GetGameStateFinishDuration(DMGameState.PlayBegin)).setEase(LeanTweenType.easeOutQuad)
			.setOnUpdate(value =>
			{
				canvasGroup.alpha = value;
			});
	}

	public void StartResultEndState()
	{
		// The fade out reuses the PlayBegin state duration, so both fades take the same time.
		LeanTween.value(gameObject, 1, 0, DMGameManager.Instance.GetGameStateFinishDuration(DMGameState.PlayBegin)).setEase(LeanTweenType.easeInQuad)
			.setOnUpdate(value =>
			{
				canvasGroup.alpha = value;
			});
	}

	public void UpdateScore()
	{
		currScore = DMDataManager.Instance.GetCurrentScore();
		bestScore = DMDataManager.Instance.GetBestScore();

		// A tie keeps showing the best score without the flash.
		if (currScore <= bestScore)
		{
			scoreText.SetValue(bestScore);
		}
		else
		{
			scoreText.AniColor(bestScoreFocusFromColor, bestScoreFocusToColor, bestScoreFocusFromColor, 0.3f, LeanTweenType.linear);
			scoreText.SetValue(currScore);
		}
	}

	/*=============================================================================
	 | PRIVATE
	 =============================================================================*/

	private CanvasGroup canvasGroup;
	private LORVOVIOText scoreText;

	private long currScore, bestScore;

	private Color bestScoreFocusFromColor = new Color(1, 1, 1);
	private Color bestScoreFocusToColor = new Color(1, 1, 0, 0.5f);
}
