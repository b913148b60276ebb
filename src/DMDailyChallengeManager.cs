/*
 * Runs a daily challenge system whose state lives in PlayerPrefs, so it survives restarts. Create
 * must run first. It sizes the array of today's challenges, loads saved levels, states, goals and
 * progress, and regenerates challenges when the saved day is before today or the saved order is
 * missing or invalid. Regeneration resets the states, draws two distinct types for today and sets
 * goals scaled by a user level taken from best score and lifetime play count. Play-state
 * callbacks, UpdateStep and UpdatePlayCoin feed progress through SetChallengeOngoingValue. That
 * method counts only Ongoing challenges, updates the UI container, and marks success and reports
 * it to analytics once the goal is reached.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DMDailyChallengeManager : MonoBehaviour
{
	#region singleton
	protected static DMDailyChallengeManager instance = null;
	public static DMDailyChallengeManager Instance {
		get{
			return instance;
		}
	}
	
	void Awake()
	{
		if (instance != null && instance != this)
		{
			GameObject.Destroy(this.gameObject);
			return;
		}
		instance = this;
	}
	#endregion singleton

    // 획득가능 최대 점수 = MaxScoreUserLevel(10) + MaxPlayCountLevel(10)
    // 진행가능 최대 점수 = MaxBestScoreUserLevel(10) * 5 = MaxScoreUserLevel(50)
    private const int MaxBestScoreUserLevel = 10;
    /// <summary>
    /// Each user-level part is capped at 10, so the combined level runs from 0 to 20. MaxUserLevel
    /// also serves as the exclusive upper bound of a random multiplier in the ScoreDailyTotal goal.
    /// </summary>
    private const int MaxPlayCountLevel = 10;
    private const int MaxUserLevel = 20;

    /// <summary>
    /// Used as dictionary capacity, as the exclusive end when iterating types from ScoreDailyTotal,
    /// and as the valid range for saved order entries.
    /// </summary>
    private const int ChallengeTypeCount = 6;

    /// <summary>
    /// Loaded in Create and recomputed when challenges are regenerated; both parts are sent with
    /// each completed challenge.
    /// </summary>
    private int bestScoreUserLevel;
    private int playCountUserLevel;
    /// <summary>
    /// Allocated in Create with TodayChallengeCount slots. It is filled either from the saved order
    /// or by CreateNewChallenges.
    /// </summary>
    public DMChallengeType[] arrTodayChallengeType {
		get;
        private set;
	}
    public const int TodayChallengeCount = 2;

	/// <summary>
	/// The three dictionaries hold per-type state, goal and progress. Each entry is mirrored in
	/// PlayerPrefs under its key prefix plus the type name.
	/// </summary>
	private Dictionary<DMChallengeType, DMChallengeState> dicChallengeTypeState = new Dictionary<DMChallengeType, DMChallengeState>(ChallengeTypeCount);
	private Dictionary<DMChallengeType, int> dicChallengeTypeGoal = new Dictionary<DMChallengeType, int>(ChallengeTypeCount);
	private Dictionary<DMChallengeType, int> dicChallengeTypeOngoing = new Dictionary<DMChallengeType, int>(ChallengeTypeCount);

    /// <summary>
    /// Summed by UpdatePlayCoin during a play and added to CoinPlayTotal only when the play ends.
    /// </summary>
    private int currCoinPlayTotal;
    /// <summary>
    /// Lets StartPlayEndState count only points gained during this play. For example, a start of 30
    /// and an end of 45 add 15.
    /// </summary>
    private int scoreAtPlayBegin;

    // PlayerPrefs에 저장 필요한 값들
    private const string strDailyChallengeDate = "daily_c_d";
	private const string strDailyChallengeTypeOrder = "daily_c_to";
    private const string strDailyChallengeBestScoreUserLevel = "daily_c_bsul";
    private const string strDailyChallengePlayCountUserLevel = "daily_c_pcul";
	/// <summary>
	/// For example, the goal of ScoreDailyTotal is stored under "daily_c_gl" followed by
	/// "ScoreDailyTotal".
	/// </summary>
	private const string strDailyChallengeStatePrefix = "daily_c_st";
	private const string strDailyChallengeGoalPrefix = "daily_c_gl";
	private const string strDailyChallengeOngoingPrefix = "daily_c_og";

	public void Create()
	{
		arrTodayChallengeType = new DMChallengeType[TodayChallengeCount];
		// Loading comes first so that existing goals and progress stay in memory when the day and
		// order are still valid.
		LoadChallengeGoals();
		// The order check also fills arrTodayChallengeType. Because of short-circuiting, it is
		// skipped when the date alone already demands new challenges.
		if (NeedCreateNewChallengesByDate() || NeedCreateNewChallengesBySavedOrder())
			CreateNewChallenges();
	}

    public void StartHomeBeginState()
    {
    }

    public void StartPlayBeginState()
    {
        currCoinPlayTotal = 0;
        scoreAtPlayBegin = (int)DMDataManager.Instance.GetCurrentScore();
        // A continued play counts one toward ContinueDailyTotal.
        if (DMGameManager.Instance.IsContinue()) SetChallengeOngoingValue(DMChallengeType.ContinueDailyTotal, GetChallengeOngoingValue(DMChallengeType.ContinueDailyTotal) + 1);
    }

    public void StartPlayEndState()
    {
        int score = (int)DMDataManager.Instance.GetCurrentScore();
        // ScoreDailyBest keeps the larger of the stored and current score; for example, a daily
        // best of 40 and an end score of 45 give 45. PlayerPrefs is then flushed.
        SetChallengeOngoingValue(DMChallengeType.ScoreDailyTotal, GetChallengeOngoingValue(DMChallengeType.ScoreDailyTotal) + score - scoreAtPlayBegin);
        SetChallengeOngoingValue(DMChallengeType.ScoreDailyBest, Mathf.Max(GetChallengeOngoingValue(DMChallengeType.ScoreDailyBest), score));
        SetChallengeOngoingValue(DMChallengeType.CoinPlayTotal, GetChallengeOngoingValue(DMChallengeType.CoinPlayTotal) + currCoinPlayTotal);
        PlayerPrefs.Save();
    }

    // Ongoing 상태인 오늘의 도전만 진행값을 저장, 표시하고 목표에 닿으면 성공
    private void SetChallengeOngoingValue(DMChallengeType challengeType, int value)
    {
        // Challenges that are not Ongoing are ignored, which covers types not picked today and
        // types already succeeded, so a success is never reported twice.
        if (GetChallengeState(challengeType) != DMChallengeState.Ongoing) return;

        dicChallengeTypeOngoing[challengeType] = value;
        PlayerPrefs.SetInt(strDailyChallengeOngoingPrefix + challengeType.ToString(), value);
        LORVOVIODailyChallengeContentContainer.Instance.SetChallengeOngoingValue(challengeType, value, dicChallengeTypeGoal[challengeType]);
        // A value equal to or past the goal flips the state to Success; after that, later calls
        // stop at the state check.
        if (value >= dicChallengeTypeGoal[challengeType]) SetStateSuccess(challengeType);
    }

    private bool NeedCreateNewChallengesByDate()
    {
        if (PlayerPrefs.HasKey(strDailyChallengeDate) == false)
        {
            return true;
        }
        else
        {
            // The day is stored as the text of DateTime.ToBinary. A saved day earlier than today
            // triggers new challenges; the same day or a later one keeps the current set.
            long value = Convert.ToInt64(PlayerPrefs.GetString(strDailyChallengeDate, "0"));
            DateTime timeSaved = DateTime.FromBinary(value);
            if (DateTime.Compare(timeSaved, DateTime.Today) < 0)
            {
                return true;
            }
        }
        return false;
    }

	private bool NeedCreateNewChallengesBySavedOrder()
	{
		// The order is saved as comma-separated type numbers, such as "3,1". A missing string, a
		// wrong count or an out-of-range number each force regeneration.
		string order = PlayerPrefs.GetString(strDailyChallengeTypeOrder);
		if (string.IsNullOrEmpty(order))
        {
            return true;
        }
		
		string[] strArray = order.Split(new char[] { ',' });
		if (strArray.Length != arrTodayChallengeType.Length)
		{
			return true;
		}

        int typeNum;
		for (int i = 0; i < strArray.Length; i++)
		{
            // Non-numeric text makes Convert.ToInt32 throw rather than return true.
            typeNum = Convert.ToInt32(strArray[i]);
            if (typeNum < 0 || typeNum >= ChallengeTypeCount)
            {
                return true;
            }
            else
            {
                // Entries are written as they pass the check, so a later bad entry leaves the
                // array partly filled until CreateNewChallenges overwrites it.
                arrTodayChallengeType[i] = (DMChallengeType)typeNum;
            }
        }

		return false;
	}

    private void CreateNewChallenges()
    {
        DMChallengeType challengeType = DMChallengeType.None;

        List<DMChallengeType> pool = new List<DMChallengeType>(ChallengeTypeCount);
        // Resetting every type to None makes every goal block below run, and the loop builds the
        // pool to draw from.
        for (var i = DMChallengeType.ScoreDailyTotal; (int)i < ChallengeTypeCount; ++i)
        {
            pool.Add(i);
            SetChallengeState(i, DMChallengeState.None);
        }

        string order = null;
        for (int i = 0; i < TodayChallengeCount; i++)
        {
            // Integer Random.Range excludes its upper bound, so any index of the remaining pool
            // can come up; removing the pick keeps today's types distinct.
            challengeType = pool[UnityEngine.Random.Range(0, pool.Count)];
            arrTodayChallengeType[i] = challengeType;
            pool.Remove(challengeType);
            // order starts as null, and concatenating onto null gives just the text, so picks 3
            // and 1 build "3,1".
            order += ((int)arrTodayChallengeType[i]).ToString();
            if (i < TodayChallengeCount - 1) order += ",";
        }

        PlayerPrefs.SetString(strDailyChallengeTypeOrder, order);

        // UserLevel을 위한 변수들 계산 & Save
        DMDataManager dm = GetComponent<DMDataManager>();

        // Reads the DMDataManager on the same GameObject. Best score / 5 is capped at 10, so a
        // best of 37 gives 7 and a best of 80 gives 10.
        int bestScore = (int)dm.GetBestScore();
        bestScoreUserLevel = bestScore / 5; // MaxUserLevel:10 (UseLevel 50이되면 최대)
        if (bestScoreUserLevel > MaxBestScoreUserLevel)
        {
            bestScoreUserLevel = MaxBestScoreUserLevel;
        }
        PlayerPrefs.SetInt(strDailyChallengeBestScoreUserLevel, bestScoreUserLevel);

        // One level per 50 plays, capped at 10; for example, 260 plays give 5.
        playCountUserLevel = dm.playCountAllTime / 50;
        if (playCountUserLevel > MaxPlayCountLevel)
        {
            playCountUserLevel = MaxPlayCountLevel;
        }
        PlayerPrefs.SetInt(strDailyChallengePlayCountUserLevel, playCountUserLevel);

        int userTotalLevel = bestScoreUserLevel + playCountUserLevel;

        Debug.Log("Daily Challenge User Lv. : " + userTotalLevel);

        // Target과 Value
        challengeType = DMChallengeType.ScoreDailyTotal;
        if (dicChallengeTypeState[challengeType] == DMChallengeState.None)
        {
            // The multiplier is drawn from 10 to 19, so a level of 12 gives a goal from 170 to
            // 278.
            dicChallengeTypeGoal[challengeType] = 50 + userTotalLevel * UnityEngine.Random.Range(10, MaxUserLevel);
            PlayerPrefs.SetInt(strDailyChallengeGoalPrefix + challengeType.ToString(), dicChallengeTypeGoal[challengeType]);
            dicChallengeTypeOngoing[challengeType] = 0;
            PlayerPrefs.SetInt(strDailyChallengeOngoingPrefix + challengeType.ToString(), 0);
        }

        challengeType = DMChallengeType.ScoreDailyBest;
        if (dicChallengeTypeState[challengeType] == DMChallengeState.None)
        {
            // Float Random.Range includes both ends. With level 12 and a best of 40, the goal is 6
            // plus 24 to 36, giving 30 to 42; it is then capped at 41 and raised to at least 7.
            dicChallengeTypeGoal[challengeType] = userTotalLevel/2 + (int)(bestScore * UnityEngine.Random.Range(0.6f, 0.9f));
            if (dicChallengeTypeGoal[challengeType] > bestScore + 1)
            {
                dicChallengeTypeGoal[challengeType] = bestScore + 1;
            }
            if (dicChallengeTypeGoal[challengeType] < 7)
            {
                dicChallengeTypeGoal[challengeType] = 7;
            }
            PlayerPrefs.SetInt(strDailyChallengeGoalPrefix + challengeType.ToString(), dicChallengeTypeGoal[challengeType]);
            dicChallengeTypeOngoing[challengeType] = 0;
            PlayerPrefs.SetInt(strDailyChallengeOngoingPrefix + challengeType.ToString(), 0);
        }

        challengeType = DMChallengeType.CoinPlayTotal;
        if (dicChallengeTypeState[challengeType] == DMChallengeState.None)
        {
            // The multiplier runs from 2 to 5, so a level of 12 gives a goal from 34 to 70.
            dicChallengeTypeGoal[challengeType] = 10 + userTotalLevel * UnityEngine.Random.Range(2, 6);
            PlayerPrefs.SetInt(strDailyChallengeGoalPrefix + challengeType.ToString(), dicChallengeTypeGoal[challengeType]);
            dicChallengeTypeOngoing[challengeType] = 0;
            PlayerPrefs.SetInt(strDailyChallengeOngoingPrefix + challengeType.ToString(), 0);
        }

        challengeType = DMChallengeType.ContinueDailyTotal;
        if (dicChallengeTypeState[challengeType] == DMChallengeState.None)
        {
            // The draw gives 3 to 5, capped at level + 1, so a level-0 player needs one continue.
            dicChallengeTypeGoal[challengeType] = UnityEngine.Random.Range(3, 6);
            if (dicChallengeTypeGoal[challengeType] > userTotalLevel + 1)
            {
                dicChallengeTypeGoal[challengeType] = userTotalLevel + 1;
            }
            PlayerPrefs.SetInt(strDailyChallengeGoalPrefix + challengeType.ToString(), dicChallengeTypeGoal[challengeType]);
            dicChallengeTypeOngoing[challengeType] = 0;
            PlayerPrefs.SetInt(strDailyChallengeOngoingPrefix + challengeType.ToString(), 0);
        }
        
        challengeType = DMChallengeType.StepDailyTotal;
        if (dicChallengeTypeState[challengeType] == DMChallengeState.None)
        {
            // Level 12 times 10 to 24 gives a goal from 620 to 788.
            dicChallengeTypeGoal[challengeType] = 500 + userTotalLevel * UnityEngine.Random.Range(10, 25);
            PlayerPrefs.SetInt(strDailyChallengeGoalPrefix + challengeType.ToString(), dicChallengeTypeGoal[challengeType]);
            dicChallengeTypeOngoing[challengeType] = 0;
            PlayerPrefs.SetInt(strDailyChallengeOngoingPrefix + challengeType.ToString(), 0);
        }
        
        challengeType = DMChallengeType.PortalDailyTotal;
        if (dicChallengeTypeState[challengeType] == DMChallengeState.None)
        {
            // Integer division by 2 to 9: level 12 gives from 11 down to 6, and level 0 always
            // gives 5.
            dicChallengeTypeGoal[challengeType] = 5 + userTotalLevel / UnityEngine.Random.Range(2, 10);
            PlayerPrefs.SetInt(strDailyChallengeGoalPrefix + challengeType.ToString(), dicChallengeTypeGoal[challengeType]);
            dicChallengeTypeOngoing[challengeType] = 0;
            PlayerPrefs.SetInt(strDailyChallengeOngoingPrefix + challengeType.ToString(), 0);
        }
        
        // 목표를 정한 뒤 오늘의 도전을 Ongoing으로
        foreach (DMChallengeType todayType in arrTodayChallengeType) SetChallengeState(todayType, DMChallengeState.Ongoing);

        // 날짜는 맨 뒤에
        PlayerPrefs.SetString(strDailyChallengeDate, DateTime.Today.ToBinary().ToString());

        // Commits the new order, levels, goals, states and date to storage in one flush.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Missing keys default to state -1 cast to DMChallengeState, goal 1 and progress 0.
    /// </summary>
    private void LoadChallengeGoals()
    {
        bestScoreUserLevel = PlayerPrefs.GetInt(strDailyChallengeBestScoreUserLevel, 0);
        playCountUserLevel = PlayerPrefs.GetInt(strDailyChallengePlayCountUserLevel, 0);

        for (var i = DMChallengeType.ScoreDailyTotal; (int)i < ChallengeTypeCount; ++i)
        {
            dicChallengeTypeState[i] = (DMChallengeState)PlayerPrefs.GetInt(strDailyChallengeStatePrefix + i.ToString(), -1);
            dicChallengeTypeGoal[i] = PlayerPrefs.GetInt(strDailyChallengeGoalPrefix + i.ToString(), 1);
            dicChallengeTypeOngoing[i] = PlayerPrefs.GetInt(strDailyChallengeOngoingPrefix + i.ToString(), 0);
        }
    }

	/// <summary>
	/// Unlike SetStateSuccess, it updates no UI and sends no analytics; CreateNewChallenges uses it
	/// for the None and Ongoing resets.
	/// </summary>
	public void SetChallengeState(DMChallengeType challengeType, DMChallengeState challengeState)
	{
		dicChallengeTypeState[challengeType] = challengeState;
        PlayerPrefs.SetInt(strDailyChallengeStatePrefix + challengeType.ToString(), (int)challengeState);
	}

	public DMChallengeState GetChallengeState(DMChallengeType challengeType)
	{
		// An unloaded type reports None, while the goal and progress getters below throw
		// KeyNotFoundException for unknown types.
		if (dicChallengeTypeState.ContainsKey(challengeType) == false) return DMChallengeState.None;

		return dicChallengeTypeState[challengeType];
	}

	public int GetChallengeGoalValue(DMChallengeType challengeType)
	{
		return dicChallengeTypeGoal[challengeType];
	}
	
	public int GetChallengeOngoingValue(DMChallengeType challengeType)
	{
		return dicChallengeTypeOngoing[challengeType];
	}
	
	/// <summary>
	/// Stores Success in memory and PlayerPrefs, updates the UI, and reports Complete at 100
	/// percent with the stored user levels.
	/// </summary>
	private void SetStateSuccess(DMChallengeType challengeTypeIndex)
	{
		dicChallengeTypeState[challengeTypeIndex] = DMChallengeState.Success;
		PlayerPrefs.SetInt(strDailyChallengeStatePrefix + challengeTypeIndex.ToString(), (int)DMChallengeState.Success);
		LORVOVIODailyChallengeContentContainer.Instance.SetChallengeState(challengeTypeIndex, DMChallengeState.Success);

        DMAnalyticsManager.Instance.Progress(DMAnalyticsProgressStatus.Complete, challengeTypeIndex, bestScoreUserLevel, playCountUserLevel, 100);
    }
	
	/// <summary>
	/// Only accumulates; the total reaches CoinPlayTotal in StartPlayEndState.
	/// </summary>
	public void UpdatePlayCoin(int value)
	{
		currCoinPlayTotal += value;
	}
	
	public void UpdateStep()
    {
        // Each call adds one step and writes it to PlayerPrefs, which is flushed by the next
        // PlayerPrefs.Save.
        SetChallengeOngoingValue(DMChallengeType.StepDailyTotal, GetChallengeOngoingValue(DMChallengeType.StepDailyTotal) + 1);
    }
}
