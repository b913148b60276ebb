/*
 * Result score panel. It fades and scales in, then counts the displayed score up from zero to the
 * last play's score. The count steps grow as it goes, and the score is tinted and pulsed when it
 * is a new best.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class LORVOVIOResultCurrScoreContainer : MonoBehaviour 
{
	private CanvasGroup canvasGroup;
	private Text scoreText;
	private long writtenScore, currScore;

	public void Create()
	{
		canvasGroup = GetComponent<CanvasGroup>();

		canvasGroup.alpha = 0.0f;

		scoreText = transform.Find("Score").GetComponent<Text>();
	}

	void SetScore(long score)
	{
		// Scores below 1000 need no separator. Larger ones are grouped with commas in every
		// locale, for example 12345 becomes "12,345".
		if (score < 1000)
		{
			scoreText.text = score.ToString();
		}
		else
		{
			scoreText.text = score.ToString("0,0", CultureInfo.InvariantCulture);
		}
	}

    public void Show()
	{
		float duration = 0.3f;

		canvasGroup.alpha = 0.0f;
		LeanTween.value(gameObject, 0.0f, 1.0f, duration).setOnUpdate((float value) => { canvasGroup.alpha = value; });                      

		transform.localScale = new Vector3(1.5f, 2.0f, 1.0f);
		LeanTween.scale(gameObject, Vector3.one, duration);                     

		// The count starts 0.6 s after Show, once the 0.3 s entrance has finished.
		StartCoroutine("EnuScore", duration + 0.3f);
	}

	IEnumerator EnuScore(float delay)
	{
		SetScore(0);
		scoreText.transform.localScale = Vector3.one;

		if (DMDataManager.Instance.isLastPlayScoreBest)
		{
			// The light yellow tint marks a new best score. Otherwise the score is plain white.
			scoreText.color = new Color(1.0f, 0.95f, 0.5f);
		}
		else
		{
			scoreText.color = new Color(1, 1, 1);
		}

		yield return new WaitForSeconds(delay);

		// From here on, delay is the 0.05 s tick between count steps.
		delay = 0.05f;

		currScore = DMDataManager.Instance.GetCurrentScore();
		writtenScore = 0;

		// The first step is 5% of the score, and at least 1. Example: a score of 200 gives steps
		// of 10, 11, 12 and so on, so the display reads 10, 21, 33 … 186. The next step reaches
		// 208, which ends the loop, and the exact 200 is then written.
		int addScore = (int)(currScore * delay);
		if (addScore < 1)
		{
			addScore = 1;
		}

		while (true)
		{
			writtenScore += addScore;
			addScore++;
			if (writtenScore >= currScore) { break; }
			SetScore(writtenScore);
			yield return new WaitForSeconds(delay);
		}

		SetScore(currScore);

		if (DMDataManager.Instance.isLastPlayScoreBest)
		{
			// A new best keeps pulsing vertically until Hide cancels tweens on the score text.
			LeanTween.scale(scoreText.gameObject, new Vector3(1f, 1.2f, 1f), 0.4f).setEase(LeanTweenType.easeInBack).setDelay(delay).setLoopPingPong();
		}
	}

	public void Hide()
	{
		// Tweens live on two separate objects, the panel and its score text, so both are cancelled
		// along with the coroutine.
		LeanTween.cancel(gameObject);                     
		LeanTween.cancel(scoreText.gameObject);
		StopCoroutine("EnuScore");
	}
}
