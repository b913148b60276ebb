/*
 * Keeps the player's saved values in PlayerPrefs: coins, best score, play count, sound volume, the
 * no-ads purchase, bought characters and daily reward start dates. The current run's score is kept
 * only in memory. Create must run first; it loads the cached values, and the setters then keep
 * those in step with PlayerPrefs, mostly saving at once. The game-state hooks count a play at home
 * end, reset the score only for a fresh run, and at play end record a new best and report it to
 * the game service.
 */
using UnityEngine;
using System;

public class DMDataManager : MonoBehaviour
{
	protected static DMDataManager instance = null;
	public static DMDataManager Instance { get { return instance; } }

	private const int ItemCharacterPrice = 200;
	private const int ContinueCoinPrice = 50;

	// PlayerPrefs keys (daily reward dates use the callers' keys, e.g. "dailyRewardDate_0")
	private const string strCoin = "coin";
	private const string strBestScore = "bestScore";
	private const string strScoreRankingAllTime = "scoreRankingAllTime";
	private const string strPlayCountAllTime = "playCountAllTime";
	private const string strSoundVolume = "soundVolume";
	private const string strIAPNoADs = "iapNoADs";
	private const string strItemCharacterPrefix = "itemCharacter_";
	private const string strLastSelectedItemCharacter = "lastSelectedItemCharacter";

	private int currCoin;
	private long currentScore;
	private long bestScore;
	private bool hasBuyIAPNOADS;
	private string firstItemCharacter;

	public bool isLastPlayScoreBest { get; private set; }
	public int playCountAllTime { get; private set; }
	public int playCountThisSession { get; private set; }
	public float soundVolume { get; private set; }
	public int suddenRewardADWatchCount;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	// Called from DMGameManager.Awake, which may run before this Awake.
	public void Create()
	{
		// Setting instance here lets callers use Instance even when this runs before Awake. The
		// later Awake then finds instance == this and keeps the object.
		instance = this;

		currCoin = PlayerPrefs.GetInt(strCoin, 0);
		bestScore = PlayerPrefs.GetInt(strBestScore, 0);
		playCountAllTime = PlayerPrefs.GetInt(strPlayCountAllTime, 0);
		soundVolume = PlayerPrefs.GetFloat(strSoundVolume, 1.0f);
		hasBuyIAPNOADS = PlayerPrefs.GetInt(strIAPNoADs, 0) == 1;

		// The first character of the list (LORVOVIOCharacterScrollView) is owned from the start.
		firstItemCharacter = Resources.LoadAll<Sprite>("Textures/Character/Color")[0].name;

		currentScore = 0;
		playCountThisSession = 0;
		suddenRewardADWatchCount = 0;
	}

#region Coin
	public int GetCurrCoin()
	{
		return currCoin;
	}

	public void AddCoin(int value)
	{
		currCoin += value;
		PlayerPrefs.SetInt(strCoin, currCoin);
		PlayerPrefs.Save();
	}

	private bool UseCoin(int value)
	{
		// A balance short of the price leaves the coins untouched and returns false. An exact
		// balance is enough: 50 coins pays a 50-coin continue and leaves 0.
		if (currCoin < value)
		{
			return false;
		}

		AddCoin(-value);
		return true;
	}

	public bool ContinueByUsingCoin()
	{
		return UseCoin(ContinueCoinPrice);
	}
#endregion

#region Score
	public long GetCurrentScore()
	{
		return currentScore;
	}

	public void AddCurrentScore(int value)
	{
		currentScore += value;
	}

	public long GetBestScore()
	{
		return bestScore;
	}

	public void SetBestScore(long score, bool onlyIfHigher)
	{
		// With onlyIfHigher, an equal score is not written either: a best of 120 and a score of
		// 120 return early.
		if (onlyIfHigher && score <= bestScore)
		{
			return;
		}

		bestScore = score;
		// PlayerPrefs holds ints, so the long best score is cast to int before it is stored.
		PlayerPrefs.SetInt(strBestScore, (int)bestScore);
		PlayerPrefs.Save();
	}

	public void SetScoreRankingAllTime(int rank)
	{
		// This setter does not call Save; the value is written to disk by a later Save, such as
		// the one in StartPlayEndState.
		PlayerPrefs.SetInt(strScoreRankingAllTime, rank);
	}
#endregion

#region Settings / IAP
	public void SetSoundVolume(float volume)
	{
		soundVolume = volume;
		PlayerPrefs.SetFloat(strSoundVolume, soundVolume);
		PlayerPrefs.Save();
	}

	public bool HasBuyIAPNOADS()
	{
		return hasBuyIAPNOADS;
	}

	public void SuccessIAPNOADS()
	{
		hasBuyIAPNOADS = true;
		PlayerPrefs.SetInt(strIAPNoADs, 1);
		PlayerPrefs.Save();

		if (DMADBannerManager.Instance != null)
		{
			DMADBannerManager.Instance.HideBanner();
		}
		LORVOVIONaviContainer.Instance.MoveToNoBannerAdPos();
	}
#endregion

#region Character
	public bool IsItemCharacterPurchased(string itemName)
	{
		// The first character counts as bought with no saved key. Any other character needs its
		// key set to 1 by BuyItemCharacter.
		return itemName == firstItemCharacter || PlayerPrefs.GetInt(strItemCharacterPrefix + itemName, 0) == 1;
	}

	public void BuyItemCharacter(string itemName)
	{
		// With fewer than 200 coins this returns without saving anything. Callers can check
		// IsItemCharacterPurchased afterwards to see whether the purchase happened.
		if (UseCoin(ItemCharacterPrice) == false)
		{
			return;
		}

		PlayerPrefs.SetInt(strItemCharacterPrefix + itemName, 1);
		PlayerPrefs.Save();
	}

	public string GetLastSelectedItemCharacter()
	{
		return PlayerPrefs.GetString(strLastSelectedItemCharacter, firstItemCharacter);
	}

	public void SetLastSelectedItemCharacter(string itemName)
	{
		PlayerPrefs.SetString(strLastSelectedItemCharacter, itemName);
		PlayerPrefs.Save();
	}
#endregion

#region Daily Reward
	public DateTime GetDailyRewardStartDate(string saveDateKey)
	{
		// Dates are stored as the text of DateTime.ToBinary. A missing key reads as "0", which
		// FromBinary turns into DateTime.MinValue.
		return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(saveDateKey, "0")));
	}

	public void SetDailyRewardStartDate(string saveDateKey)
	{
		SetDailyRewardStartDate(saveDateKey, DateTime.Now);
	}

	public void SetDailyRewardStartDate(string saveDateKey, DateTime startDate)
	{
		PlayerPrefs.SetString(saveDateKey, startDate.ToBinary().ToString());
		PlayerPrefs.Save();
	}
#endregion

#region Game State
	// A new run (continues go from the result straight to PlayBegin)
	public void StartHomeEndState()
	{
		playCountThisSession++;
		playCountAllTime++;
		PlayerPrefs.SetInt(strPlayCountAllTime, playCountAllTime);
	}

	public void StartPlayBeginState()
	{
		// A continued run keeps its score and its best flag, so points earned before the continue
		// still count.
		if (DMGameManager.Instance.IsContinue() == false)
		{
			currentScore = 0;
			isLastPlayScoreBest = false;
		}
	}

	public void StartPlayEndState()
	{
		// The flag is set before SetBestScore so that the comparison uses the old best. Once true,
		// it stays true until the next fresh PlayBegin.
		if (currentScore > bestScore)
		{
			isLastPlayScoreBest = true;
		}
		SetBestScore(currentScore, true);

		PlayerPrefs.Save();

		// When no game service manager exists, reporting is skipped. The value reported is the
		// best score, not this run's score.
		if (DMGameServiceManager.Instance != null)
		{
			DMGameServiceManager.Instance.ReportScore(bestScore);
			DMGameServiceManager.Instance.SubmitAchievementScorePoints(bestScore);
			DMGameServiceManager.Instance.SubmitAchievementPlayCount(playCountAllTime);
		}
	}
#endregion
}
