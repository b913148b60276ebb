/*
 * Keeps one camera instance that follows a target along x during play and switches a Beautify
 * post-effect on or off by measured frame rate. Create must run before the other calls: it stores
 * the starting position, whose x becomes the follow offset, and removes the effect on devices with
 * 512 MB or less of graphics memory. During PlayBegin and Play, LateUpdate sets the camera's x to
 * the target's x plus that offset. On entering results it applies the FPS sampled at play start
 * and tweens toward the platform container's initial camera target.
 */
using UnityEngine;
using System.Collections;

public class ALMENIXCamera : MonoBehaviour
{
	protected static ALMENIXCamera instance = null;
	public static ALMENIXCamera Instance
	{
		get { return ALMENIXCamera.instance; }
	}

	void Awake()
	{
		// A second instance destroys its own GameObject, so Instance keeps pointing at the first
		// one.
		if(ALMENIXCamera.instance != null && ALMENIXCamera.instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			ALMENIXCamera.instance = this;
		}
	}
	
	void OnApplicationQuit()
	{
		ALMENIXCamera.instance = null;    
	}
	
	private float lastPlayAvgFPS = 0f;
	/// <summary>
	/// The two thresholds form a band: the effect is turned off below 50 FPS and only turned back
	/// on above 59, so an average between them leaves the state unchanged.
	/// </summary>
	private float MinEnableBeautifyFPS = 59f;
	private float MaxDisableBeautifyFPS = 50f;

	private BeautifyEffect.Beautify beautify = null;

	private int leanTweenVignettingUniqueId = 0;
	private const float MaxHomeVignettingAlpha = 6f/255f;
	private const float MaxPlayVignettingAlpha = 8f/255f;

	private const float HomeTweenDuration = 2f;
	private const float PlayTweenDuration = 0.5f;
	private const float PlayTweenReduceTimeMultiply = 0.9f;
	private float currPlayTweenDuration = 0f;

	private Color vignettingColor = new Color(0f, 0f, 0f, 0f);

	private float followDistanceX = 0f;
	public Transform targetTrans = null;

	public void Create()
	{
		beautify = transform.GetComponent<BeautifyEffect.Beautify>();


		// Seeding from the real position keeps y and z; later code only rewrites x.
		vec3Pos = transform.position;
		followDistanceX = vec3Pos.x;

		if(SystemInfo.graphicsMemorySize <= 512)
		{
			if(beautify != null)
			{
				Destroy(beautify);
				beautify = null;
			}
		}
	}

	public void AdjustImageEffects(float avgFPS)
	{
		if(beautify != null)
		{
			if(beautify.enabled)
			{
				if(avgFPS < MaxDisableBeautifyFPS)
				{
					beautify.enabled = false;
				}
			}
			else
			{
				if(avgFPS > MinEnableBeautifyFPS)
				{
					beautify.enabled = true;
				}
			}
		}
	}

	public void StartHomeBeginState()
	{
		vec3Pos.x = followDistanceX;
		transform.position = vec3Pos;
	}

	public void StartHomeEndState()
	{
	}

	public void StartPlayBeginState()
	{

		if(beautify != null)
		{
			StartCoroutine("EnuPlayFPSCheck");	
		}
	}


	IEnumerator EnuPlayFPSCheck()
	{
		int startFrameCount = Time.frameCount;
		float startTime = Time.time;

		yield return new WaitForSeconds(2f);

		// Frames divided by elapsed seconds, e.g. 100 frames over 2.0 s gives 50 FPS, which is not
		// below 50, so the effect stays on; this check can only disable it.
		lastPlayAvgFPS = ((float)(Time.frameCount - startFrameCount) / (Time.time - startTime));

		if(beautify.enabled)
		{
			if(lastPlayAvgFPS < MaxDisableBeautifyFPS)
			{
				beautify.enabled = false;
			}
		}
	}

	public void StartResultBeginState()
	{
		AdjustImageEffects(lastPlayAvgFPS);

		// Adding followDistanceX keeps the same horizontal offset the camera had during play.
		float toTargetX = ALMENIXPlatformContainer.Instance.GetInitCamTargetPosX() + followDistanceX;

		LeanTween.moveX(gameObject, toTargetX, 0.6f).setEase(LeanTweenType.easeInOutQuad);
	}
	
	public void StartResultEndState()
	{
	}
	
	private Vector3 vec3Pos = Vector3.zero;
	
	/// <summary>
	/// LateUpdate runs after every Update call, so the camera reads the target position after
	/// movement done in Update that frame.
	/// </summary>
	void LateUpdate () 
	{
		switch(DMGameManager.Instance.currGameState)
		{
			case DMGameState.PlayBegin:
			case DMGameState.Play:
			LateUpdatePlay();
			break;
		}
	}
	
	void LateUpdatePlay()
	{
		// targetTrans must be assigned before play starts.
		vec3Pos.x = targetTrans.position.x + followDistanceX;
		transform.position = vec3Pos;
	}
}
