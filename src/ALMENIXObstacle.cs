/*
 * Scales an obstacle in and out. Create or SetScale records the shown scale. Show restores that
 * scale at once, or tweens it up from zero with easeOutBack over 0.5 s after a 0.5 s delay. Hide
 * cancels any running tween and deactivates the object.
 */
using UnityEngine;

public class ALMENIXObstacle : MonoBehaviour
{
	private Vector3 vec3ShowScale = Vector3.one;
	private Vector3 vec3HideScale = Vector3.zero;

	public void Create()
	{
		this.vec3ShowScale = this.transform.localScale;
	}

	public void SetScale(Vector3 scale)
	{
		this.vec3ShowScale = scale;
		this.transform.localScale = scale;
	}

	// withAni: pops in late, after the wall itself has grown
	public void Show(bool withAni)
	{
		this.gameObject.SetActive(true);

		LeanTween.cancel(this.gameObject);

		if(!withAni)
		{
			this.transform.localScale = this.vec3ShowScale;
			return;
		}

		this.transform.localScale = this.vec3HideScale;

		LeanTween.scale(this.gameObject, this.vec3ShowScale, 0.5f).
			setEase(LeanTweenType.easeOutBack).
			setDelay(0.5f);
	}

	public void Hide()
	{
		LeanTween.cancel(this.gameObject);

		this.gameObject.SetActive(false);
	}

	public bool IsShown()
	{
		return this.gameObject.activeSelf;
	}
}
