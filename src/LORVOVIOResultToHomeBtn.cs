/*
 * A result-screen button that fades in over 0.3 s after a given delay. When clicked, it sets
 * HomeBegin as the next state before ending the result state. Hide only stops the fade and leaves
 * alpha wherever it was.
 */
using UnityEngine;

public class LORVOVIOResultToHomeBtn : MonoBehaviour
{
	private CanvasGroup canvasGroup;

	private void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();

		canvasGroup.alpha = 0.0f;
	}

	public void Show(float delay)
	{
		canvasGroup.alpha = 0.0f;

		LeanTween.value(gameObject, 0.0f, 1.0f, 0.3f).setDelay(delay).setOnUpdate((float value) => { canvasGroup.alpha = value; });
	}

	public void Hide()
	{
		LeanTween.cancel(gameObject);
	}

	public void OnClick()
	{
		DMSoundManager.Instance.PlaySoundUIClickNormal();

		DMGameManager.Instance.SetNextGameState(DMGameState.HomeBegin);
		DMGameManager.Instance.StartResultEndState();
	}
}
