/*
 * Result button that previews the recorded GIF and shares it natively. Create hands its Image to
 * the GIF element. Show keeps the image black until a sprite has been assigned, then shows it and
 * shakes it at random intervals. Hide clears the sprite so the next Show waits again. A click logs
 * the share, starts it and blocks the screen for 5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class LORVOVIOResultGIFShareContainerBtn : MonoBehaviour 
{
	private CanvasGroup canvasGroup;
	private Image img;

	public void Create()
	{
		canvasGroup = GetComponent<CanvasGroup>();

		canvasGroup.alpha = 0.0f;

		img = transform.Find("Image").GetComponent<Image>();
		img.sprite = null;
		// The image is handed over here, so other code can fill the sprite that EnuShake waits
		// for.
		DMGameManager.Instance.gifElement.imageGIF = img;
	}

	public void Show()
	{
		// The image stays black until a sprite arrives, which avoids showing an empty or stale
		// image.
		img.color = Color.black;
		StartCoroutine("EnuShake");

		canvasGroup.alpha = 0.0f;
		float duration = 0.3f;

		LeanTween.value(gameObject, 0.0f, 1.0f, duration).setOnUpdate((float value) => { canvasGroup.alpha = value; });

		transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);

		LeanTween.scale(gameObject, Vector3.one, duration).setEase(LeanTweenType.easeOutBack);
	}

	public void Hide()
	{
		StopCoroutine("EnuShake");
		LeanTween.cancel(gameObject);
		// Clearing the sprite makes the next Show wait for a new GIF rather than showing this one.
		img.sprite = null;
		canvasGroup.alpha = 0.0f;
	}


	IEnumerator EnuShake()
    {
		// Checks ten times a second until a sprite has been assigned.
		while (img.sprite == null)
        {
			yield return new WaitForSeconds(0.1f);
        }

		img.color = Color.white;

		while (true)
        {
			// A shake plays after a random pause of 3 to 20 seconds and repeats until Hide stops
			// the coroutine.
			yield return new WaitForSeconds(Random.Range(3f, 20f));
			LeanTween.rotateZ(gameObject, 0.0f, 0.2f).setEase(LeanTweenType.easeShake).setLoopClamp().setRepeat(2);
		}

	}

    public void OnClick()
    {
		DMAnalyticsManager.Instance.ShareGIF(AppAdvisory.VSGIF.ShareType.Native.ToString());
		DMSoundManager.Instance.PlaySoundUIClickNormal();

		AppAdvisory.VSGIF.Record.DOShare(AppAdvisory.VSGIF.ShareType.Native);
		// A half-transparent black overlay blocks input for 5 s while the share starts.
		LORVOVIOScreenBlockBtn.Instance.Show(new Color(0, 0, 0, 0.5f), 5.0f);
	}
}
