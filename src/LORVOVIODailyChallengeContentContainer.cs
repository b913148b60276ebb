/*
 * Builds the rows for today's daily challenges and keeps them in step with
 * DMDailyChallengeManager. Create finds one child item per slot. InitChallengeContentItem then
 * binds slot i to the manager's i-th challenge type and fills a map from type to row, which later
 * SetChallengeState calls use. Each state change refreshes that row's progress. A Success also
 * adds one pending reward to the bottom-menu challenge button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIODailyChallengeContentContainer : MonoBehaviour {

    protected static LORVOVIODailyChallengeContentContainer instance = null;
    public static LORVOVIODailyChallengeContentContainer Instance {
        get {
            return instance;
        }
    }

    // *********** For Daily Challenge Items ***********
    private LORVOVIODailyChallengeContentItem[] arrContentItem = new LORVOVIODailyChallengeContentItem[DMDailyChallengeManager.TodayChallengeCount];

    /// <summary>
    /// Keyed by challenge type, so state updates find rows by type rather than by slot number.
    /// </summary>
    private Dictionary<DMChallengeType, LORVOVIODailyChallengeContentItem> dicChallengeTypeItem = new Dictionary<DMChallengeType, LORVOVIODailyChallengeContentItem>(DMDailyChallengeManager.TodayChallengeCount);   
    // *********** For Daily Challenge Items ***********

    private void Awake() {
        if ( instance != null && instance != this ) {
            Destroy( gameObject );
            return;
        }
        instance = this;
    }

    private void OnApplicationQuit() {
        instance = null;
    }

    public void Create() {
        for ( int i = 0 ; i < arrContentItem.Length ; i++ ) {
            // Children must be named "Challenge Item 0" through "Challenge Item" plus
            // TodayChallengeCount - 1.
            arrContentItem[ i ] = transform.Find( "Challenge Item " + i ).GetComponent<LORVOVIODailyChallengeContentItem>();
            arrContentItem[ i ].Create();
        }

        InitChallengeContentItem();
    }

    public void InitChallengeContentItem() {
        DMChallengeType challengeType;

        for ( int i = 0 ; i < arrContentItem.Length ; i++ ) {
            challengeType = DMDailyChallengeManager.Instance.arrTodayChallengeType[ i ];

            arrContentItem[ i ].InitChallengeValues( challengeType );
            // Dictionary.Add throws on an existing key, so this may run only once per container,
            // and today's types must all be distinct.
            dicChallengeTypeItem.Add( challengeType, arrContentItem[ i ] );

            // Applying the stored state here also counts challenges that had already succeeded
            // into the button's notification count.
            SetChallengeState( challengeType, DMDailyChallengeManager.Instance.GetChallengeState( challengeType ) );
        }
    }

    public void SetChallengeState( DMChallengeType challengeType, DMChallengeState challengeState ) {
        // A type that is not in today's list only logs a warning and changes nothing.
        if ( !dicChallengeTypeItem.ContainsKey( challengeType ) ) {
            Debug.LogWarning( challengeType + " is not included." );
            return;
        }

        dicChallengeTypeItem[ challengeType ].SetChallengeState( challengeState );

        switch ( challengeState ) {
            case DMChallengeState.Ongoing:
                SetChallengeOngoingValue( challengeType, DMDailyChallengeManager.Instance.GetChallengeOngoingValue( challengeType ), DMDailyChallengeManager.Instance.GetChallengeGoalValue( challengeType ) );
                break;

            case DMChallengeState.Success:
                // A succeeded challenge shows goal out of goal, for example 10 / 10 with a full
                // bar, whatever ongoing value is stored.
                SetChallengeOngoingValue( challengeType, DMDailyChallengeManager.Instance.GetChallengeGoalValue( challengeType ), DMDailyChallengeManager.Instance.GetChallengeGoalValue( challengeType ) );

                // Each Success call adds one to the count; claiming the reward subtracts it again.
                LORVOVIOBtmMenuContainer.Instance.dailyChallengeBtn.AddRewardNotiCount();
                break;

            case DMChallengeState.End:
                break;
        }
    }

    public void SetChallengeOngoingValue( DMChallengeType challengeType, int ongoingValue, int goalValue ) {
        dicChallengeTypeItem[ challengeType ].SetChallengeOngoingValue( ongoingValue, goalValue );
    }
}
