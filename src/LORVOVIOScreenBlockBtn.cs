/*
 * Full-screen blocking image kept as a single instance: it can be shown in a fixed color, shown
 * for a set time, faded between two colors with a completion callback, or hidden. Create must run
 * first, since it caches the Image and starts the block hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOScreenBlockBtn : MonoBehaviour 
{
	private Image image;
	
	protected static LORVOVIOScreenBlockBtn instance = null;
	
	public static LORVOVIOScreenBlockBtn Instance
	{
		get { return instance; }
	}
	
	/// <summary>
	/// A duplicate destroys its own GameObject so Instance keeps pointing at the first block.
	/// </summary>
	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return ;
		}
		
		instance = this;
	}
	
	void OnApplicationQuit()
	{
		instance = null;
	}

	
	/// <summary>
	/// Must run before any Show, which writes to image.
	/// </summary>
	public void Create()
	{
		image = GetComponent <Image>();
		
		Hide ();
	}
	
	
	/// <summary>
	/// Cancelling first stops a running fade from overwriting the color set here.
	/// </summary>
	public void Show(Color color)
	{
		LeanTween.cancel (gameObject);
		
		gameObject.SetActive (true);
		
		image.color = color;
		
	}

	
	public void ShowIAPWaiting()
	{
		Show (new Color(0,0,0,0.5f));
	}
	
	public void ShowTransparent()
	{
		Show(new Color(0,0,0,0));
	}
	
	/// <summary>
	/// Hide is called by name through Invoke after duration seconds.
	/// </summary>
	public void Show(Color color, float duration)
	{
		Show (color);
		
		Invoke ("Hide", duration);
	}
	
	/// <summary>
	/// The color moves from startColor to endColor over duration seconds after delay, then complete
	/// runs; the block stays active afterwards.
	/// </summary>
	public void ShowSceneChangeWithAni(Color startColor, Color endColor, float duration, float delay, Action complete)
	{
		gameObject.SetActive(true);
		
		LeanTween.cancel(gameObject);
		
		LeanTween.value(gameObject, 0, 1f, duration).setDelay (delay).setOnUpdate ((float value)=>
		{
			image.color = Color.Lerp (startColor, endColor, value);
		}).setOnComplete (complete);
		
	}
	
	/// <summary>
	/// Cancels any fade before deactivating, so a pending completion callback does not run.
	/// </summary>
	public void Hide()
	{
		LeanTween.cancel(gameObject);
		gameObject.SetActive(false);
	}
	
}
