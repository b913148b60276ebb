/*
 * Runs the game's top-level state machine and the app-wide setup it needs, as a single instance
 * that the other managers reach through Instance. Awake applies device, physics, GIF-recording and
 * rating-prompt settings, then creates the sibling manager components. Each StartXxxState method
 * switches currGameState, notifies the other managers and UI containers, and may reserve a
 * follow-up state. That follow-up runs after a fade delay through Invoke, and the delay is
 * cancelled whenever the state changes again. Update watches the Escape key to step back through
 * panels, pause or resume play, leave results, or quit.
 */
using UnityEngine;
using System.Collections;

public enum DMGameState
{
	None,
	HomeBegin,
	Home,
	HomeEnd,
	PlayBegin,
	Play,
	PlayDeadBegin,
	PlayEnd,
	ResultBegin,
	Result,
	ResultEnd,
}

public class DMGameManager : MonoBehaviour 
{
	/// <summary>
	/// Set by the first Awake to run; a second copy destroys its own GameObject and leaves this
	/// unchanged.
	/// </summary>
	protected static DMGameManager	instance						= null;
	public static DMGameManager		Instance						{ get { return instance; } }

	public const string				AppName							= "Jump Jump Cube";

	// Facebook page
	public const string				AppHashTag						= "#JumpJumpCube";
	public const string				strFBAppUrl						= "fb://profile/000000000000000";
	public const string				strFBSiteUrl					= "https://www.facebook.com/examplestudio/";

	public const int				ThisAppStoreID					= 0; // For iOS.
	public const string				ThisAppBundleID					= "com.example.jumpjumpcube"; // For Android.
	public const string				ThisAppSiteUrl					= "http://studio.example/"; // For Web.
	public const string				CharacterUnlockShareText		= "I just unlocked a new character in #JumpJumpCube";
	public const float				UIFadeDuration					= 0.3f;


	// default device aspect ratio
	public const float			ScreenHeight							= 1920.0f;
	/// <summary>
	/// Derived in Create from the fixed 1920 height and the device's aspect ratio.
	/// </summary>
	public static float			ScreenWidth;

	/// <summary>
	/// Written only by SetCurrentGameState, which rejects a repeat of the same state.
	/// </summary>
	public DMGameState				currGameState;
	/// <summary>
	/// Holds the state that StartNextGameState runs after the fade delay, or the target that
	/// StartResultEndState passes on.
	/// </summary>
	public DMGameState				nextGameState;

	public const int				MaxContinueCount				= 3;
	public int						continueCount;

	public const int				MaxRewardVideoContinueCount		= 2;
	public int						rewardVideoContinueCount;

	public	const int				LayerCharacter					= 10;
	public	const int				LayerScore						= 11;
	public	const int				LayerObstacle					= 12;

	// Record Options
	public AppAdvisory.VSGIF.GIFElement		gifElement;

	/// <summary>
	/// Saved by PausePlayState so ResumePlayState can restore the speed the game had before
	/// pausing.
	/// </summary>
	private float					lastTimeScale					= 1.0f;

	void Awake()
	{        
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;

		// Runs after instance is assigned, so the managers created inside Create can already reach
		// Instance.
		Create();
	}

	void OnApplicationQuit() 
	{
		instance = null;
	}

	/// <summary>
	/// True once any continue has been used in the current run; StartHomeBeginState resets the
	/// count to zero.
	/// </summary>
	public bool IsContinue()
	{
		if (continueCount == 0)
		{
			return false;
		}

		return true;
	}

	void Create()
	{
		// Don't sleep.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;

		// Gives 20 physics steps per second.
		Time.fixedDeltaTime = 0.05f;

		// About three times Unity's default downward gravity.
		Physics.gravity = new Vector3(0.0f, -30.0f, 0.0f);

		// Keeps the height at 1920 and scales the width by aspect; a 1080x1920 screen gives 1080,
		// and 1125x2436 gives about 886.7. The float constant makes the division fractional.
		ScreenWidth = ScreenHeight * Screen.width / Screen.height;

		gifElement.commonAppSettings.iOS_ID					= ThisAppStoreID.ToString();
		gifElement.commonAppSettings.android_Bundle_ID		= ThisAppBundleID;
		gifElement.commonAppSettings.shareTextBeforeUrl		= "I just scored ";
		gifElement.commonAppSettings.shareTextAfterUrl		= string.Empty;
		gifElement.commonAppSettings.android_Amazon			= false;
		gifElement.gifSettings.WorkerPriority				= System.Threading.ThreadPriority.Lowest;
		gifElement.gifSettings.width						= 400;
		gifElement.gifSettings.framePerSecond				= 1;
		// Picks the GIF buffer size from the device's memory in MB and its core count, testing the
		// lowest tier first. For example, 3072 MB with 8 cores fails the first test but passes the
		// memory check of the second, so the size is 8.
		if (SystemInfo.systemMemorySize <= 2048 || SystemInfo.processorCount <= 2)
		{
			gifElement.gifSettings.bufferSize				= 4;
		}
		else if (SystemInfo.systemMemorySize <= 3072 || SystemInfo.processorCount <= 4)
		{
			gifElement.gifSettings.bufferSize				= 8;
		}
		else
		{
			gifElement.gifSettings.bufferSize				= 16;
		}
		gifElement.gifSettings.repeat						= 0;
		gifElement.gifSettings.quality						= 60;

		// Set RateMy App
		NPBinding.Utility.RateMyApp.m_rateMyAppSettings.Title					= I2.Loc.ScriptLocalization.Rate.Title;
		NPBinding.Utility.RateMyApp.m_rateMyAppSettings.Message					= I2.Loc.ScriptLocalization.Rate.Message;
		NPBinding.Utility.RateMyApp.m_rateMyAppSettings.RateItButtonText		= I2.Loc.ScriptLocalization.Rate.Rait_It_Now;
		NPBinding.Utility.RateMyApp.m_rateMyAppSettings.RemindMeLaterButtonText	= I2.Loc.ScriptLocalization.Rate.Remind_Me_Later;
		NPBinding.Utility.RateMyApp.m_rateMyAppSettings.DontAskButtonText		= I2.Loc.ScriptLocalization.Rate.Dont_Ask;
		
		currGameState = DMGameState.None;

		GetComponent <DMAnalyticsManager>().Create();
		GetComponent <DMDataManager>().Create();
		GetComponent <DMDailyChallengeManager>().Create();
		GetComponent <DMPlayManager>().Create();
		GetComponent <DMSoundManager>().Create();
	}

	void Start()
	{
		LORVOVIOContainer.Instance.Create();
		ALMENIXContainer.Instance.Create();

		// The color is fully transparent.
		LORVOVIOScreenBlockBtn.Instance.Show(new Color(0.0f, 0.0f, 0.0f, 0.0f));
	}

	public void FinishStartSplashPanel(float avgFPS)
	{
		// avgFPS comes from the splash panel and sets the image-effect level before the home
		// screen starts.
		ALMENIXCamera.Instance.AdjustImageEffects(avgFPS);

		StartHomeBeginState();

		if (DMDataManager.Instance.HasBuyIAPNOADS() == false)
		{
			StartCoroutine("EnuShowBanner");
		}
	}

	IEnumerator EnuShowBanner()
	{
		yield return new WaitForSeconds(3.0f);

		// Checks again after the wait, so a no-ads purchase made during those 3 seconds prevents
		// the banner.
		if (DMDataManager.Instance.HasBuyIAPNOADS() == false &&
			DMADBannerManager.Instance != null)
		{
			DMADBannerManager.Instance.ShowBanner();
		}
	}
     
#region BackButton / Game Pause Handle ---------------------------------
	void OnApplicationPause(bool pauseStatus) 
	{
		// The timeScale check stops a second pause from running. Otherwise lastTimeScale would be
		// saved as 0, and resuming would leave the game frozen.
		if(pauseStatus && Instance.currGameState == DMGameState.Play && Time.timeScale > 0.0f) 
		{
			PausePlayState(true);
		}
	}

	public void PausePlayState(bool showPauseUI)
	{
		lastTimeScale				= Time.timeScale;
		Time.timeScale				= 0.0f;

		if (showPauseUI == true)
		{
			LORVOVIOPlayPauseContainer.Instance.Show();
		}

		// Gif
		if (Instance.gifElement.State != AppAdvisory.VSGIF.RecorderState.Paused)
		{
			AppAdvisory.VSGIF.Record.DORec();
		}
	}

	public void ResumePlayState()
	{
		Time.timeScale				= lastTimeScale;

		LORVOVIOPlayPauseContainer.Instance.Hide();

		// Gif
		if (Instance.gifElement.State != AppAdvisory.VSGIF.RecorderState.Recording)
		{
			AppAdvisory.VSGIF.Record.DORec();
		}
	}

	private void ForceQuit()
	{
		if (Input.GetKeyUp(KeyCode.Escape) == true)
		{
			// The back key does nothing while an interstitial or reward video is on screen.
			if (DMADInterstitialManager.Instance != null && DMADInterstitialManager.Instance.isShown == true)
			{
				return;
			}

			if (DMADRewardVideoManager.Instance != null && DMADRewardVideoManager.Instance.isShown == true)
			{
				return;
			}

			DMSoundManager.Instance.PlaySoundUIClickNormal();

			if (BackNavigation() == false)
			{
				switch (currGameState)
				{
					case DMGameState.Home:
						Application.Quit();
						break;
					case DMGameState.Play:
						// A timeScale of 0 means the game is paused, so the same key toggles
						// between pause and resume.
						if (Time.timeScale == 0.0f)
						{
							ResumePlayState();
						}
						else
						{
							PausePlayState(true);
						}
						break;
					case DMGameState.Result:
						// The target must be set before StartResultEndState, because that method
						// reserves whatever nextGameState holds.
						Instance.SetNextGameState(DMGameState.HomeBegin);
						Instance.StartResultEndState();
						break;
				}
			}
		}
	}

	public bool BackNavigation ()
	{
		// With fewer than two panels shown there is nothing to go back to, and the caller falls
		// back to its per-state handling.
		if (LORVOVIOContainer.Instance.GetShownScenePanelCount() < 2)
		{
			return false;
		}

		// Release
		LORVOVIOContainer.Instance.HideLastShownScenePanel(true);

		// Show
		LORVOVIOContainer.Instance.ShowLastShownScenePanel();
		
		return true;
	}
#endregion

	void Update()
	{		
		ForceQuit();
	}
		
	/// <summary>
	/// Sets only the target. Nothing runs until a state change reserves it or StartResultEndState
	/// picks it up.
	/// </summary>
	public void SetNextGameState(DMGameState newGameState)
	{
		if (nextGameState == newGameState)
		{
			return;
		}

		nextGameState					= newGameState;
	}

	// Switch next game state when current game state is finished
	private void StartNextGameState()
	{
		DMGameState		gameState		= nextGameState;
		// Cleared before dispatch, because the state started below may reserve its own follow-up
		// into this field.
		nextGameState					= DMGameState.None;

		switch (gameState)
		{
		case DMGameState.HomeBegin:
			{
				StartHomeBeginState();
				break;
			}
		case DMGameState.Home:
			{
				StartHomeState();
				break;
			}
		case DMGameState.HomeEnd:
			{
				StartHomeEndState();
				break;
			}
		case DMGameState.PlayBegin:
			{
				StartPlayBeginState();
				break;
			}
		case DMGameState.Play:
			{
				StartPlayState();
				break;
			}
		case DMGameState.PlayDeadBegin:
			{
				StartPlayDeadBeginState();
				break;
			}
		case DMGameState.PlayEnd:
			{
				StartPlayEndState();
				break;
			}
		case DMGameState.ResultBegin:
			{
				StartResultBeginState();
				break;
			}
		case DMGameState.Result:
			{
				StartResultState();
				break;
			}
		case DMGameState.ResultEnd:
			{
				StartResultEndState();
				break;
			}
		default:
			{
				Debug.LogWarning("This game State, " + gameState.ToString() + ", is not defined.");
				break;
			}
		}
	}

	/// <summary>
	/// Begin and End states last one UI fade of 0.3 s. Every other state returns -1, so Home, Play,
	/// Result and None never advance on their own.
	/// </summary>
	public float GetGameStateFinishDuration(DMGameState gameState)
	{
		float			result	 = -1.0f;

		switch (gameState)
		{
		case DMGameState.HomeBegin:
		case DMGameState.HomeEnd:
		case DMGameState.PlayBegin:
		case DMGameState.PlayDeadBegin:
		case DMGameState.PlayEnd:
		case DMGameState.ResultBegin:
		case DMGameState.ResultEnd:
			{
				result		 = UIFadeDuration;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Returns false when the state is unchanged, which turns a repeated StartXxxState call into a
	/// no-op. A real change cancels any pending StartNextGameState so that an earlier reservation
	/// can't fire into the new state.
	/// </summary>
	private bool SetCurrentGameState(DMGameState newGameState)
	{
		if (currGameState == newGameState)
		{
			return false;
		}

		currGameState = newGameState;

		// for ScreenBlockPanel
		CancelInvoke("StartNextGameState");

		return true;
	}
	
	/// <summary>
	/// Schedules only when the current state has a positive fade duration; in all other cases the
	/// request is dropped.
	/// </summary>
	private void ReserveNextGameState(DMGameState newGameState)
	{
		float animDuration = GetGameStateFinishDuration(currGameState);

		if (animDuration > 0.0f)
		{
			nextGameState				= newGameState;
			Invoke("StartNextGameState", animDuration);
		}
	}

	public void StartHomeBeginState()
	{
		if (SetCurrentGameState(DMGameState.HomeBegin) == false)
		{
			return;
		}

		// The home screen follows 0.3 s after the fade begins.
		ReserveNextGameState(DMGameState.Home);

		rewardVideoContinueCount		= 0;
		continueCount					= 0;

		DMDailyChallengeManager.Instance.StartHomeBeginState();
		DMSoundManager.Instance.StartHomeBeginState();
		DMPlayManager.Instance.StartHomeBeginState();

		LORVOVIOContainer.Instance.StartHomeBeginState();
		ALMENIXContainer.Instance.StartHomeBeginState();
	}

	private void StartHomeState()
	{
		if (SetCurrentGameState(DMGameState.Home) == false)
		{
			return;
		}

		Application.targetFrameRate		= 30;

		// Ad
		{
			// Ads are shown only to players without the no-ads purchase who have played at least
			// once this session. The reward offer appears on plays 1, 4, 7 and so on, while fewer
			// than 3 have been watched and a video is ready; play 2, for example, gets an
			// interstitial instead.
			if (DMDataManager.Instance.HasBuyIAPNOADS() == false && DMDataManager.Instance.playCountThisSession >= 1)
			{
				// Reward Video at start
				if (DMDataManager.Instance.suddenRewardADWatchCount < 3 &&
					DMADRewardVideoManager.Instance.HasRewardVideo() == true &&
					DMDataManager.Instance.playCountThisSession % 3 == 1)
				{
					LORVOVIOSuddenRewardAdPanel.Instance.Show();
					LORVOVIOHomePanel.Instance.Hide(false);
				}
				// Show InterstitialAd
				else if (DMADInterstitialManager.Instance != null)
				{
					DMADInterstitialManager.Instance.ShowIfAvailable();
				}
			}
		}
	}

	public void StartHomeEndState()
	{
		if (SetCurrentGameState(DMGameState.HomeEnd) == false)
		{
			return;
		}

		ReserveNextGameState(DMGameState.PlayBegin);

		// Restores 60 fps for play after the 30 fps cap used on the home screen.
		Application.targetFrameRate		= 60;

		DMDataManager.Instance.StartHomeEndState();

		LORVOVIOContainer.Instance.StartHomeEndState();
		ALMENIXContainer.Instance.StartHomeEndState();

		// Unload unused resources
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public void StartPlayBeginState()
	{
		if (SetCurrentGameState(DMGameState.PlayBegin) == false)
		{
			return;
		}

		ReserveNextGameState(DMGameState.Play);

		DMDataManager.Instance.StartPlayBeginState();
		DMDailyChallengeManager.Instance.StartPlayBeginState();
		DMPlayManager.Instance.StartPlayBeginState();

		LORVOVIOContainer.Instance.StartPlayBeginState();
		ALMENIXContainer.Instance.StartPlayBeginState();
		DMSoundManager.Instance.StartPlayBeginState();

		// Gif
		AppAdvisory.VSGIF.Record.DOReset();
		AppAdvisory.VSGIF.Record.DORec();
	}

	public void StartPlayState()
	{
		if (SetCurrentGameState(DMGameState.Play) == false)
		{
			return;
		}

		DMPlayManager.Instance.StartPlayState();
	}

	public void StartPlayDeadBeginState()
	{
		if (SetCurrentGameState(DMGameState.PlayDeadBegin) == false)
		{
			return;
		}

		// No follow-up is reserved here, so leaving this state depends on another caller starting
		// PlayEnd.
		DMPlayManager.Instance.StartPlayDeadBeginState();
		ALMENIXContainer.Instance.StartPlayDeadBeginState();

		// Gif
		AppAdvisory.VSGIF.Record.DORec();
	}	

	public void StartPlayEndState()
	{
		if (SetCurrentGameState(DMGameState.PlayEnd) == false)
		{
			return;
		}

		ReserveNextGameState(DMGameState.ResultBegin);

		DMDataManager.Instance.StartPlayEndState();
		DMDailyChallengeManager.Instance.StartPlayEndState();

		LORVOVIOContainer.Instance.StartPlayEndState();
		ALMENIXContainer.Instance.StartPlayEndState();

		// Gif
		gifElement.commonAppSettings.shareTextBeforeUrl = "I just scored " + DMDataManager.Instance.GetCurrentScore() + " in #JumpJumpCube ";
		AppAdvisory.VSGIF.Record.DOSave("GifCapture");
	}

	public void StartResultBeginState()
	{
		if (SetCurrentGameState(DMGameState.ResultBegin) == false)
		{
			return;
		}

		ReserveNextGameState(DMGameState.Result);

		DMSoundManager.Instance.StartResultBeginState();

		LORVOVIOContainer.Instance.StartResultBeginState();
		ALMENIXContainer.Instance.StartResultBeginState();

		// Unload unused resources
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	private void StartResultState()
	{
		if (SetCurrentGameState(DMGameState.Result) == false)
		{
			return;
		}

		// Caps the frame rate at 30 while the results screen is idle.
		Application.targetFrameRate		= 30;

		// continueCount still holds this run's continues, because ContinuePlayState loops back to
		// PlayBegin without passing through HomeBegin.
		DMAnalyticsManager.Instance.PlayScore(DMDataManager.Instance.GetCurrentScore(), continueCount);
	}

	public void StartResultEndState()
	{
		if (SetCurrentGameState(DMGameState.ResultEnd) == false)
		{
			return;
		}

		// Reuses the target set beforehand by SetNextGameState, such as PlayBegin from
		// ContinuePlayState or HomeBegin from the back key.
		ReserveNextGameState(nextGameState);

		Application.targetFrameRate		= 60;

		LORVOVIOContainer.Instance.StartResultEndState();
		ALMENIXContainer.Instance.StartResultEndState();

		// Unload unused resources
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// <summary>
	/// Counts the continue, with reward-video continues also counted separately. It then leaves the
	/// results through ResultEnd, and PlayBegin starts 0.3 s later. The Max constants are not
	/// checked here.
	/// </summary>
	public void ContinuePlayState(bool rewardVideo)
	{
		if (rewardVideo == true)
		{
			rewardVideoContinueCount++;
		}
		continueCount++;

		SetNextGameState(DMGameState.PlayBegin);
		StartResultEndState();
	}
}
