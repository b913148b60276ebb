/*
 * Connects the game to the native game-services platform through NPBinding. Start signs the local
 * user in, and only a successful sign-in builds the score leaderboard handle and loads the
 * player's all-time rank and the achievement list. Every public call first checks that the service
 * exists and the user is authenticated. A reported score refreshes the rank, which is pushed into
 * DMDataManager. Achievement reports skip entries the cached list marks completed, and a report
 * reaching 100% reloads that list and hides the ad banner for ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;

public class DMGameServiceManager : MonoBehaviour {

	private string	leaderboardIDScore				= "jumpjumpcube.score";

	private string	achievementID10Points			= "jumpjumpcube.10points";
	private string	achievementID20Points			= "jumpjumpcube.20points";
	private string	achievementID30Points			= "jumpjumpcube.30points";
	private string	achievementID40Points			= "jumpjumpcube.40points";
	private string	achievementID50Points			= "jumpjumpcube.50points";

	private string	achievementID10Times			= "jumpjumpcube.10times";
	private string	achievementID50Times			= "jumpjumpcube.50times";
	private string	achievementID100Times			= "jumpjumpcube.100times";
	private string	achievementID500Times			= "jumpjumpcube.500times";
	private string	achievementID1000Times			= "jumpjumpcube.1000times";
	private string	achievementID5000Times			= "jumpjumpcube.5000times";

	private Leaderboard leaderboardScore;
	/// <summary>
	/// Cache of loaded achievements keyed by global identifier, filled by LoadAchievements and read
	/// only to skip completed ones, so an id absent from it is always reported; the 6 is just an
	/// initial capacity.
	/// </summary>
	private Dictionary<string, Achievement> dicAchievement = new Dictionary<string, Achievement> (6);

	protected static DMGameServiceManager instance 					= null;

	/***

	@Item - Accessor ( Getter )

	***/
	public static DMGameServiceManager Instance {
		get {
			return instance;
		}
	}

	/***

	@Item - Unity Game Object Events ( Awake / OnApplicationQuit / Start )

	***/
	void Awake() {
		// The first instance to wake keeps the static slot; any later copy destroys its whole
		// GameObject and returns before touching instance.
		if(instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		}
		instance = this;
	}
		
	void OnApplicationQuit() {
		instance = null;
	}

	void Start () {
		SignIn ();
	}

	/***

	@Item - Net PopUp 

	***/
	#region authentication_methods

	bool IsAvailable()
	{
		if (!NPBinding.GameServices.IsAvailable())
		{
			return false;
		}
		if (!NPBinding.GameServices.LocalUser.IsAuthenticated)
		{
			return false;
		}
		return true;
	}

	#endregion

	/***

	@Item - authentication_methods

	***/
	#region authentication_methods

	void SignIn()
	{
		NPBinding.GameServices.LocalUser.Authenticate((_success, _error)=>{
			if(_success)
			{
				// The leaderboard handle exists only from here on, so LoadLeaderboardRank needs a
				// successful sign-in first; ReportScore reaches it only after the IsAvailable
				// check.
				leaderboardScore = NPBinding.GameServices.CreateLeaderboardWithGlobalID(leaderboardIDScore);

				LoadLeaderboardRank ();
				LoadAchievements ();
			}
			else
			{
			}
		});
	}

	public void SignOut()
	{
		NPBinding.GameServices.LocalUser.SignOut((_success, _error)=>{
		});
	}

	#endregion

	/***

	@Item - ShowLeaderboardsUI

	***/
	public void ShowLeaderboardScore()
	{
		if (!IsAvailable()) {
			NPBinding.UI.ShowAlertDialogWithSingleButton("It's not available.", "Please sign in first.", "OK", 
				(_buttonPressed) => {
					// Pressing OK retries sign-in; the leaderboard is not opened afterwards, so
					// the user has to tap again.
					SignIn ();
				});
			return;
		}

		NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(leaderboardIDScore, eLeaderboardTimeScope.ALL_TIME,
			(string error) => { Debug.Log ("Closed leaderboard UI."); });
	}

	/***

	@Item - ReportScore

	***/
	public void ReportScore(long score)
	{
		if (!IsAvailable()) {
			return;
		}

		NPBinding.GameServices.ReportScoreWithGlobalID(leaderboardIDScore, score, (success, error) => {
			if (success) {
				LoadLeaderboardRank ();
			} else {
				Debug.LogWarning(string.Format("Error= {0}.", error));
			}
		});
	}

	void LoadLeaderboardRank() {
		// Asking for one global all-time score centred on the player yields the local user's own
		// entry, which is all OnLoadScoresFinished uses.
		leaderboardScore.MaxResults		= 1;
		leaderboardScore.UserScope		= eLeaderboardUserScope.GLOBAL;
		leaderboardScore.TimeScope		= eLeaderboardTimeScope.ALL_TIME;

		leaderboardScore.LoadPlayerCenteredScores(OnLoadScoresFinished);
	}

	void OnLoadScoresFinished (Score[] scores, Score localUserScore, string error)
	{
		// Any missing piece of the response leaves the stored best score and rank untouched.
		if (localUserScore == null || scores == null || scores.Length == 0) {
			Debug.LogWarning ("Error. OnLoadOthersScoresFinished :" + error);
			return;
		}

		DMDataManager.Instance.SetBestScore (localUserScore.Value, true);
		DMDataManager.Instance.SetScoreRankingAllTime(localUserScore.Rank);
	}

	/***

	@Item - ShowAchievementsUI

	***/
	void LoadAchievements()
	{
		NPBinding.GameServices.LoadAchievements((arrAchievement, _error)=>{
			if (arrAchievement == null) {
				Debug.LogWarning("Couldn't load achievement list with error = " + _error);
				return;
			}

			for (int i = 0; i < arrAchievement.Length; i++) {
				// Null entries and entries without an identifier are skipped; a repeated
				// identifier overwrites the earlier entry.
				if (arrAchievement [i] != null && !string.IsNullOrEmpty (arrAchievement [i].GlobalIdentifier)) {
					dicAchievement [arrAchievement [i].GlobalIdentifier] = arrAchievement [i];
				}
			}
		});
	}

	public void ShowAchievements () 
	{
		if (!IsAvailable()) {
			NPBinding.UI.ShowAlertDialogWithSingleButton("It's not available.", "Please sign in first.", "OK", 
				(_buttonPressed) => {
					SignIn ();
				});
			return;
		}

		NPBinding.GameServices.ShowAchievementsUI ((string _error) => {
			if (!string.IsNullOrEmpty (_error)) {
				Debug.Log ("Error. ShowAchievements :" + _error);
			}
		});
	}

	/***

	@Item - SubmitAchievements

	***/
	public void SubmitAchievementScorePoints (double scorePoints) {
		if (!IsAvailable()) {
			return;
		}

		// The thresholds are nested, so a score reports every tier at or below it and nothing
		// above: for 35 it reports the 10, 20 and 30 point tiers (350%, 175% and about 116.7%,
		// each clamped to 100) and sends no progress toward 40 or 50.
		if (scorePoints >= 10d) {
			SubmitOneShotAchievement (achievementID10Points, scorePoints / 10d * 100d);

			if (scorePoints >= 20d) {
				SubmitOneShotAchievement (achievementID20Points, scorePoints / 20d * 100d);

				if (scorePoints >= 30d) {
					SubmitOneShotAchievement (achievementID30Points, scorePoints / 30d * 100d);

					if (scorePoints >= 40d) {
						SubmitOneShotAchievement (achievementID40Points, scorePoints / 40d * 100d);

						if (scorePoints >= 50d) {
							SubmitOneShotAchievement (achievementID50Points, scorePoints / 50d * 100d);
						}
					}
				}
			}
		}
	}

	public void SubmitAchievementPlayCount (double totalPlayCount) {
		if (!IsAvailable()) {
			return;
		}

		// Unlike the score tiers, every play-count tier is sent as a percentage: 75 plays gives
		// 750 and 150 (both clamped to 100), then 75, 15, 7.5 and 1.5.
		SubmitOneShotAchievement (achievementID10Times, totalPlayCount / 10d * 100d);
		SubmitOneShotAchievement (achievementID50Times, totalPlayCount / 50d * 100d);
		SubmitOneShotAchievement (achievementID100Times, totalPlayCount / 100d * 100d);
		SubmitOneShotAchievement (achievementID500Times, totalPlayCount / 500d * 100d);
		SubmitOneShotAchievement (achievementID1000Times, totalPlayCount / 1000d * 100d);
		SubmitOneShotAchievement (achievementID5000Times, totalPlayCount / 5000d * 100d);
	}

	void SubmitOneShotAchievement (string id, double progressPercentage) {
		// An achievement absent from the cache, for instance before LoadAchievements returns, is
		// reported again even if it is already complete.
		if (dicAchievement.ContainsKey (id) && dicAchievement [id].Completed) {
			return;
		}

		if (progressPercentage > 100d) {
			progressPercentage = 100d;
		}

		// Reaching 100% hides the banner and starts EnuShowBanner by its name string, so that name
		// must match the coroutine; each such report starts its own timer.
		if (progressPercentage >= 100d && DMADBannerManager.Instance != null) {
			DMADBannerManager.Instance.HideBanner ();
			StartCoroutine ("EnuShowBanner");
		}

		NPBinding.GameServices.ReportProgressWithGlobalID(id, progressPercentage, (status, error)=>{
			if (!string.IsNullOrEmpty(error)) {
				UnityEngine.Debug.Log ("@DMONGS - SubmitAchievementItem - status : " + status + ", error : " + error);
			}

			// Reloading after a successful completion marks it Completed in the cache, so later
			// calls return early.
			if (status && progressPercentage >= 100d) {
				LoadAchievements ();
			}
		});
	}

	IEnumerator EnuShowBanner() {
		yield return new WaitForSeconds (10f);

		// After the 10 s wait the banner comes back only if no-ads hasn't been bought and the
		// banner manager still exists.
		if (!DMDataManager.Instance.HasBuyIAPNOADS () && DMADBannerManager.Instance != null) {
			DMADBannerManager.Instance.ShowBanner ();
		}
	}
}
