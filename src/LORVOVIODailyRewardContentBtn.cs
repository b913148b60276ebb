/*
 * Button for one of three daily reward slots. Create chooses the slot's save key, coin amount and
 * delay from the parent item's index. The parent item then calls either ShowRewardDelayOngoing, a
 * waiting look that offers a reward video, or ShowRewardDelayFinished, a claimable coin look. In
 * the waiting look a coroutine shows a cover over the button whenever no video is loaded. Clicking
 * either claims the coins, restarting the slot's date and scheduling a notification, or requests
 * the slot's reward video.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIODailyRewardContentBtn : MonoBehaviour {

    // ********* Layout ********** //
    private LORVOVIODailyRewardContentItem parentContentItem;
    private Image img;
    private Image iconADImg;
    private Image iconCoinImg;
    private Text text;
    private GameObject fgGameObj;
    // ********* Layout ********** //

    // ********* For ItemIndex ********** //
    private bool isDelayFinished;
    private string saveDateKey;
    private int dailyRewardCoin;
    private float dailyRewardDelay;
    // ********* For ItemIndex ********** //

    public void Create( LORVOVIODailyRewardContentItem contentItem ) {
        parentContentItem = contentItem;

        img = GetComponent<Image>();

        iconADImg = transform.Find( "Icon AD" ).GetComponent<Image>();
        iconCoinImg = transform.Find( "Icon Coin" ).GetComponent<Image>();
        text = transform.Find( "Text" ).GetComponent<Text>();
        fgGameObj = transform.Find( "Fg" ).gameObject;        

        // Slot 0 pays 20 coins with a delay of 4 h (14400 s). Slot 1 pays 40 coins with 18 h
        // (64800 s). Slot 2 pays 200 coins with 7 days (604800 s).
        switch ( parentContentItem.itemIndex ) {
            case 0:
                saveDateKey = "dailyRewardDate_0";
                dailyRewardCoin = 20;
                dailyRewardDelay = 3600*4.0f;
                break;

            case 1:
                saveDateKey = "dailyRewardDate_1";
                dailyRewardCoin = 40;
                dailyRewardDelay = 3600*18.0f;
                break;

            case 2:
                saveDateKey = "dailyRewardDate_2";
                dailyRewardCoin = 200;
                dailyRewardDelay = 3600*24.0f*7;
                break;

            default:
                // Any other index leaves the key null and the coin amount 0.
                Debug.LogError( "LORVOVIODailyRewardContentBtn - itemIndex (" + parentContentItem.itemIndex + ") is not defined." );
                break;
        }
    }

    public void ShowRewardDelayOngoing() {
        // Stopping first means calling this twice never leaves two polling loops running.
        StopCoroutine( "EnuCheckHasVideo" );

        isDelayFinished = false;

        img.color = new Color( 0.0f, 0.4392157f, 0.8784314f );

        iconADImg.enabled = true;
        iconCoinImg.enabled = false;
        fgGameObj.SetActive( true );

        switch ( parentContentItem.itemIndex ) {
            case 0:
                text.text = "- 1h";
                break;

            case 1:
                text.text = "- 4h";
                break;

            case 2:
                text.text = "- 12h";
                break;
        }

        StartCoroutine( "EnuCheckHasVideo" );
    }

    public void ShowRewardDelayFinished() {
        StopCoroutine( "EnuCheckHasVideo" );

        // Stopping the poll keeps it from showing the cover again over a claimable button.
        isDelayFinished = true;

        img.color = new Color(0.7058824f, 0.1882353f, 0.9450980f);

        iconADImg.enabled = false;
        iconCoinImg.enabled = true;
        fgGameObj.SetActive( false );

        switch ( parentContentItem.itemIndex ) {
            case 0:
                text.text = "+ " + 20;
                break;

            case 1:
                text.text = "+ " + 40;
                break;

            case 2:
                text.text = "+ " + 200;
                break;
        }
    }

    public void Hide() {
        StopCoroutine( "EnuCheckHasVideo" );
    }

    private IEnumerator EnuCheckHasVideo() {
        while ( true ) {
            // The cover is shown whenever no reward video is loaded and rechecked every 0.5 s.
            fgGameObj.SetActive( !DMADRewardVideoManager.Instance.HasRewardVideo() );

            yield return new WaitForSeconds( 0.5f );
        }
    }

    public void OnClick() {
        if ( isDelayFinished ) {
            DMSoundManager.Instance.PlaySoundBuyCoin();

            // The new start date is stored under this slot's key before the coins are added.
            DMDataManager.Instance.SetDailyRewardStartDate( saveDateKey );

            DMDataManager.Instance.AddCoin( dailyRewardCoin );

            // The notification uses the same key and this slot's delay in seconds.
            DMNotificationManager.Instance.AddDailyRewardLocalNotificationIfPossible( saveDateKey, dailyRewardDelay );

            // Analytics - Add Virtual Currency
            DMAnalyticsManager.Instance.AddVirtualCurrency( "Coin", DMDataManager.Instance.GetCurrCoin(), dailyRewardCoin,
                DMAnalyticsAddVirtualCurrencyType.DailyReward, null );

            LORVOVIONaviCoinContainer.Instance.SetCoinCount( DMDataManager.Instance.GetCurrCoin(), dailyRewardCoin );            

            parentContentItem.Show();
        }
        else if ( !DMADRewardVideoManager.Instance.HasRewardVideo() ) {
            DMSoundManager.Instance.PlaySoundUIClickWarning();
        } else {
            DMSoundManager.Instance.PlaySoundUIClickNormal();

            // The screen block is put into its waiting mode before the video is requested.
            LORVOVIOScreenBlockBtn.Instance.ShowIAPWaiting();
            switch ( parentContentItem.itemIndex ) {
                case 0:                    
                    DMADRewardVideoManager.Instance.ShowRewardVideo( true, DMAdRewardType.DailyRewardDelay_0 );                    
                    break;

                case 1:                    
                    DMADRewardVideoManager.Instance.ShowRewardVideo( true, DMAdRewardType.DailyRewardDelay_1 );
                    break;

                case 2:                    
                    DMADRewardVideoManager.Instance.ShowRewardVideo( true, DMAdRewardType.DailyRewardDelay_2);
                    break;

                default:
                    Debug.LogError( "LORVOVIODailyRewardContentBtn - itemIndex (" + parentContentItem.itemIndex + ") is not defined." );
                    break;
            }
        }
    }
}
