/*
 * Wrapper around a UI Text that formats numbers and runs alpha fades, color tweens and scale
 * tweens. A tween id is kept for color and one for scale, so starting a new tween or calling
 * Cancel stops the previous one of the same kind. The cached color keeps the current RGB, and
 * maxAlpha is the alpha the text had at Awake.
 */
using System.Globalization;
using System;
using UnityEngine;
using UnityEngine.UI;


public class LORVOVIOText : MonoBehaviour 
{
	private Text text;
	private Color color;
	/// <summary>
	/// The fade-in target and fade-out start; taken from the text's starting color and unchanged by
	/// SetColor.
	/// </summary>
	private float maxAlpha;
	
	/// <summary>
	/// -1 until a tween is started; each new tween of the same kind replaces the stored id.
	/// </summary>
	private int uniqueIdColor = -1;
	private int uniqueIdScale = -1;
	
	void Awake()
	{
		text = GetComponent <Text>();
		color = text.color;
		maxAlpha = color.a;
	}
	
	public void SetValue(String value)
	{
		text.text = value;
	}
	
	/// <summary>
	/// Values below 1000, including all negatives, are printed plainly; larger ones get comma group
	/// separators in every culture, so 1234567 becomes "1,234,567".
	/// </summary>
	public void SetValue(long value)
	{
		if(value < 1000)
		{
			text.text = value.ToString ();
		}
		else 
		{
			text.text = value.ToString("0,0", CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// Updating the cached color means later Show and Hide calls fade with this color's RGB.
	/// </summary>
	public void SetColor(Color _color)
	{
		LeanTween.cancel (uniqueIdColor);
		text.color = color = _color;
	}
	
	public void CancelAniColor()
	{
		LeanTween.cancel (uniqueIdColor);
	}

	public void CancelAniScale()
	{
		LeanTween.cancel (uniqueIdScale);
	}

	public void CancelAniAll()
	{
		CancelAniColor ();
		CancelAniScale ();
	}
	
	/// <summary>
	/// With animation the alpha rises from 0 to maxAlpha over 0.3 seconds; without it, maxAlpha is
	/// set at once.
	/// </summary>
	public void Show(bool isAni)
	{
		LeanTween.cancel (uniqueIdColor);
		
		if(!isAni)
		{
			color.a = maxAlpha;
			text.color = color;
		}
		else 
		{
			color.a = 0;
			text.color = color;
			
			uniqueIdColor = LeanTween.value (gameObject, 0, 1f, 0.3f).setOnUpdate ((float value)=>
			{
				color.a = Mathf.Lerp (0, maxAlpha, value);
				text.color = color;
			}).uniqueId;
		}
		
	}
	
	/// <summary>
	/// The animated fade re-reads the text's current color, then lowers alpha from maxAlpha to 0
	/// over 0.3 seconds.
	/// </summary>
	public void Hide(bool isAni)
	{
		LeanTween.cancel (uniqueIdColor);
		
		if(!isAni)
		{
			color.a = 0;
			text.color = color;
		}
		else 
		{
			color = this.text.color;
			color.a = maxAlpha;
			uniqueIdColor = LeanTween.value (gameObject, 1f, 0, 0.3f).setOnUpdate ((float value)=>
			{
				color.a = Mathf.Lerp (0, maxAlpha, value);
				text.color = color;
			}).uniqueId;
		}
	}
	
	
	/// <summary>
	/// When the tween ends the text is set to completeColor, which may differ from toColor.
	/// </summary>
	public void AniColor(Color fromColor, Color toColor, Color completeColor, float duration, LeanTweenType tweenType = LeanTweenType.linear)
	{
		text.color = fromColor;
		
		LeanTween.cancel (uniqueIdColor);
		uniqueIdColor = LeanTween.value (gameObject, 0, 1f, duration).setEase (tweenType).setOnUpdate ((float value)=>
		{
			color = Color.Lerp (fromColor, toColor, value);
			text.color = color;

		}).setOnComplete (()=>
		{
			this.text.color = completeColor;
		}).uniqueId;
	}

	/// <summary>
	/// The scale jumps to vec3FromScale, tweens to vec3ToScale, and on completion is set to
	/// vec3CompleteScale.
	/// </summary>
	public void AniScale(Vector3 vec3FromScale, Vector3 vec3ToScale, Vector3 vec3CompleteScale, float duration, LeanTweenType tweenType = LeanTweenType.linear)
	{
		transform.localScale = vec3FromScale;

		LeanTween.cancel (uniqueIdScale);
		uniqueIdScale = LeanTween.scale (gameObject, vec3ToScale, duration).setEase (tweenType).setOnComplete (()=>
		{
			this.transform.localScale = vec3CompleteScale;
		}).uniqueId;
	}
}
