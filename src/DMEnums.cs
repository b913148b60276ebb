/// <summary>
/// Enums shared by the game. Several of them reserve None = -1 for no value. DMChallengeState
/// numbers Ongoing 0, Success 1 and End 2. DMAdRewardType picks the reward that
/// DMADRewardVideoManager grants.
/// </summary>
public enum DMAnalyticsAddVirtualCurrencyType
{
	IAP,
	DailyReward,
	DailyChallenge,
}

public enum DMAnalyticsSubtractVirtualCurrencyType
{
	Continue,
	BuyCharacter,
}

public enum DMAnalyticsProgressStatus
{
	Start,
	Complete,
}

public enum DMChallengeType
{
	None = -1,
	ScoreDailyTotal = 0,
	ScoreDailyBest,
	CoinPlayTotal,
	ContinueDailyTotal,
	StepDailyTotal,
	PortalDailyTotal,
}

public enum DMChallengeState
{
	None = -1,
	Ongoing,
	Success = 1,
	End,
}

public enum DMAdRewardType
{
	Continue,
	DailyRewardDelay_0,
	DailyRewardDelay_1,
	DailyRewardDelay_2,
	SuddenReward,
}

public enum DMNotificationPermissionType
{
	None = -1,
	RequestAvailable,
	Permission,
}

public enum kALMENIXLayerMask
{
	Score = 11,
	Dead = 12,
}
