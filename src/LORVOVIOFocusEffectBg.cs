/*
 * Animated highlight behind an icon: Show starts a looping rotation, an alpha pulse on the
 * "Rotate" child and a scale pulse on the "Scale" child, and Hide cancels those tweens and
 * deactivates the object.
 */
using UnityEngine;

public class LORVOVIOFocusEffectBg : MonoBehaviour 
{
	private GameObject rotObj;
	private UnityEngine.UI.Image rotImg;
	
	private GameObject scaleObj;
	
	/// <summary>
	/// Seconds for one full turn; each loop restarts from 0 degrees.
	/// </summary>
	public float rotateDuration = 6;

	public float rotateAlphaDuration = 1;
	public float minRotateAlpha = 0.25f;
	public float maxRotateAlpha = 1f;

	public float scaleDuration = 2;
	public float scaleSizeMin = 0.7f;
	public float scaleSizeMax = 1.3f;
	
	private Color rotColor;

	void Awake()
	{
		rotObj = transform.Find ("Rotate").gameObject;
		rotImg = rotObj.GetComponent<UnityEngine.UI.Image> ();
		rotColor = rotImg.color;
		
		scaleObj = transform.Find ("Scale").gameObject;
	}


	/// <summary>
	/// Show cancels no running tweens, so each Show should be matched by a Hide before it is called
	/// again.
	/// </summary>
	public void Show()
	{
		this.gameObject.SetActive (true);
		
		Vector3 vec3PrevLocalEulerAngles = Vector3.zero;
		rotObj.transform.localEulerAngles = vec3PrevLocalEulerAngles;
		// The closure reuses this vector and changes only z, so x and y stay at 0.
		Vector3 vec3LocalEulerAngles = vec3PrevLocalEulerAngles;
		// Clamp looping jumps from 360 back to 0, which looks seamless because both are the same
		// angle.
		LeanTween.value (rotObj, 0, 360, rotateDuration).setLoopClamp ().setOnUpdate ((float value)=>
		{
			vec3LocalEulerAngles.z = value;
			rotObj.transform.localEulerAngles = vec3LocalEulerAngles; 
		});


		// Also bound to rotObj, so the single cancel of rotObj in Hide stops both the rotation and
		// this alpha pulse.
		LeanTween.value(rotObj, minRotateAlpha, maxRotateAlpha, rotateAlphaDuration).setLoopPingPong().setOnUpdate((float value)=>
		{
			rotColor.a = value;
			rotImg.color = rotColor;
		});
		
		
		// Starting from the minimum makes each Show begin its pulse at the small size.
		scaleObj.transform.localScale = new Vector3(scaleSizeMin, scaleSizeMin, scaleSizeMin);
		LeanTween.scale (scaleObj, new Vector3(scaleSizeMax, scaleSizeMax, scaleSizeMax), scaleDuration).setLoopPingPong ().setEase (LeanTweenType.easeInOutQuad);
	}
	
	/// <summary>
	/// Tweens are cancelled before deactivation so no update runs on an inactive object.
	/// </summary>
	public void Hide()
	{
		LeanTween.cancel(rotObj);
		LeanTween.cancel(scaleObj);

		this.gameObject.SetActive (false);
	}
}
