/*
 * Acts as the single entry point that fans each game-state change out to the camera, user,
 * platform, background and canvas singletons, calling each in a fixed order. It also holds shared
 * movement constants: block size, the longest jump and move speed. Each state method only
 * forwards; states that a subsystem does not react to are simply not forwarded to it.
 */
using UnityEngine;

public class ALMENIXContainer : MonoBehaviour
{
	protected static ALMENIXContainer instance = null;
	public static ALMENIXContainer Instance
	{
		get { return ALMENIXContainer.instance; }
	}

	void Awake()
	{
		if(ALMENIXContainer.instance != null && ALMENIXContainer.instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			ALMENIXContainer.instance = this;
		}
	}
	
	void OnApplicationQuit()
	{
		ALMENIXContainer.instance = null;    
	}

	public const float BlockSize = 1f;

	public const int MaxJumpBlockCount = 13;
	/// <summary>
	/// Thirteen blocks span twelve gaps, so (13 - 1) * 1 gives a maximum jump distance of 12 units.
	/// </summary>
	public const float MaxJumpDistance = (MaxJumpBlockCount - 1) * BlockSize;

	public const float MoveSpeed = 12f;

	/// <summary>
	/// Every Instance is null until its own Awake runs, so this must be called after those Awake
	/// calls.
	/// </summary>
	public void Create()
	{
		ALMENIXCamera.Instance.Create();

		ALMENIXUserContainer.Instance.Create();

		ALMENIXPlatformContainer.Instance.Create();

		ALMENIXBgPSContainer.Instance.Create();

		ALMENIXCanvas.Instance.Create();
	}

	public void StartHomeBeginState()
	{
		ALMENIXCamera.Instance.StartHomeBeginState();

		ALMENIXUserContainer.Instance.StartHomeBeginState();
		
		ALMENIXPlatformContainer.Instance.StartHomeBeginState();
	}

	public void StartHomeEndState()
	{
		ALMENIXCamera.Instance.StartHomeEndState();
	}

	public void StartPlayBeginState()
	{
		ALMENIXCamera.Instance.StartPlayBeginState();

		ALMENIXUserContainer.Instance.StartPlayBeginState();

		ALMENIXPlatformContainer.Instance.StartPlayBeginState();

		ALMENIXBgPSContainer.Instance.StartPlayBeginState();

		ALMENIXCanvas.Instance.StartPlayBeginState();
	}

	/// <summary>
	/// The camera and canvas get no death notification; the camera keeps following while the state
	/// stays in PlayBegin or Play.
	/// </summary>
	public void StartPlayDeadBeginState()
	{
		ALMENIXUserContainer.Instance.StartPlayDeadBeginState();

		ALMENIXPlatformContainer.Instance.StartPlayDeadBeginState();

		ALMENIXBgPSContainer.Instance.StartPlayDeadBeginState();
	}

	public void StartPlayEndState()
	{
		ALMENIXUserContainer.Instance.StartPlayEndState();
		
	}

	public void StartResultBeginState()
	{
		ALMENIXCamera.Instance.StartResultBeginState();
		
		ALMENIXUserContainer.Instance.StartResultBeginState();
		
		ALMENIXPlatformContainer.Instance.StartResultBeginState();

		ALMENIXCanvas.Instance.StartResultBeginState();
	}

	public void StartResultEndState()
	{
		ALMENIXCamera.Instance.StartResultEndState();
	}

	public void StartPlayWaveBeginState()
	{
	}
	
	public void StartPlayWaveEndState()
	{
	}
}
