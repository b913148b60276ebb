/*
 * Claim button for one challenge row. It holds its parent row so the click can read that row's
 * type and state. A click pays 50 coins only when the row is in Success: it then marks the
 * challenge End in both the manager and the row, lowers the menu button's notification count,
 * records analytics and saves prefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIODailyChallengeItemRewardBtn : MonoBehaviour {

    private LORVOVIODailyChallengeContentItem parentChallengeItem;

    public void Create( LORVOVIODailyChallengeContentItem _parentItem ) {
        parentChallengeItem = _parentItem;
        
        Text amountText = transform.Find( "Amount" ).GetComponent<Text>();
        // The label shows the same fixed 50 that OnClick pays out.
        amountText.text = 50.ToString();
    }

    public void Lock() {
        transform.Find( "Fg" ).gameObject.SetActive( true );
    }

    public void Unlock() {        
        transform.Find( "Fg" ).gameObject.SetActive( false );
    }

    public void OnClick() {
        // Only Success pays; Ongoing and End play the warning sound.
        if ( parentChallengeItem.challengeState == DMChallengeState.Success ) {
            DMSoundManager.Instance.PlaySoundBuyCoin();

            DMDataManager.Instance.AddCoin( 50 );
            LORVOVIONaviCoinContainer.Instance.SetCoinCount( DMDataManager.Instance.GetCurrCoin(), 50 );

            DMDailyChallengeManager.Instance.SetChallengeState( parentChallengeItem.challengeType, DMChallengeState.End );
            // After this the row is in End, so a second click takes the warning branch.
            parentChallengeItem.SetChallengeState( DMChallengeState.End );

            LORVOVIOBtmMenuContainer.Instance.dailyChallengeBtn.SubtractRewardNotiCount();

            // Analytics - Add Virtual Currency
            DMAnalyticsManager.Instance.AddVirtualCurrency( "Coin", DMDataManager.Instance.GetCurrCoin(), 50.0f,
                DMAnalyticsAddVirtualCurrencyType.DailyChallenge, parentChallengeItem.challengeType.ToString() );            

            // PlayerPrefs.Save writes the pending changes to disk immediately.
            PlayerPrefs.Save();
        } else {
            DMSoundManager.Instance.PlaySoundUIClickWarning();
        }
    }
}
