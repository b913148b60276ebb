/*
 * One challenge row. It owns the description text, the reward button and the progress widget, and
 * passes the challenge type, state and values on to them. Create must run before
 * InitChallengeValues and SetChallengeState, because those use the child references it fills in.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class LORVOVIODailyChallengeContentItem : MonoBehaviour {

    // ********* Layout ********** //
    private Text descText;
    private LORVOVIODailyChallengeItemRewardBtn rewardBtn;
    private LORVOVIODailyChallengeContentItemProgress challengeProgress;
    // ********* Layout ********** //

    // ********* Challenge variables ********** //
    public DMChallengeType challengeType { get; private set; }
    public DMChallengeState challengeState { get; private set; }
    // ********* Challenge variables ********** //

    public void Create() {        
        descText = transform.Find( "Desc" ).GetComponent<Text>();

        rewardBtn = transform.Find( "Reward Btn" ).GetComponent<LORVOVIODailyChallengeItemRewardBtn>();
        rewardBtn.Create( this );

        challengeProgress = transform.Find( "Progress" ).GetComponent<LORVOVIODailyChallengeContentItemProgress>();
        challengeProgress.Create();
    }

    public void InitChallengeValues( DMChallengeType _challengeType ) {
        challengeType = _challengeType;
        challengeProgress.InitChallengeValues( challengeType );

        // The localization key is "Daily Challenge " followed by the enum member's name.
        descText.text = ScriptLocalization.Get( "Daily Challenge " + challengeType );
    }

    public void SetChallengeState( DMChallengeState _challengeState ) {
        challengeState = _challengeState;
        challengeProgress.SetChallengeState( challengeState );

        switch ( challengeState ) {
            // Every state except Success locks the reward button, including Ongoing and End.
            default:
                rewardBtn.Lock();                
                break;

            case DMChallengeState.Success:
                rewardBtn.Unlock();
                break;
        }
    }

    public void SetChallengeOngoingValue( int ongoingValue ,int goalValue ) {
        challengeProgress.SetChallengeOngoingValue( ongoingValue, goalValue );
    }
}
