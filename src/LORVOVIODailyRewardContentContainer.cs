/*
 * Holds the three daily reward items, built from named children with slot numbers 0 to 2. Every
 * other method passes the call on to all three items in order.
 * GetSmallestDailyRewardItemRemaingTime recomputes each item's remaining time and returns the
 * smallest.
 */
using UnityEngine;

public class LORVOVIODailyRewardContentContainer : MonoBehaviour {

    protected static LORVOVIODailyRewardContentContainer instance = null;
    public static LORVOVIODailyRewardContentContainer Instance {
        get {
            return instance;
        }
    }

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

    // ********** Items **********
    public LORVOVIODailyRewardContentItem contentItem_0 { get; private set; }
    public LORVOVIODailyRewardContentItem contentItem_1 { get; private set; }    
    public LORVOVIODailyRewardContentItem contentItem_2 { get; private set; }
    // ********** Items **********    

    public void Create() {
        contentItem_0 = transform.Find( "Reward Content Item 0" ).GetComponent<LORVOVIODailyRewardContentItem>();
        contentItem_1 = transform.Find( "Reward Content Item 1" ).GetComponent<LORVOVIODailyRewardContentItem>();        
        contentItem_2 = transform.Find( "Reward Content Item 2" ).GetComponent<LORVOVIODailyRewardContentItem>();

        // Each item receives its slot number here, and its button's Create uses that number to
        // pick the reward table entry.
        contentItem_0.Create( 0 );
        contentItem_1.Create( 1 );        
        contentItem_2.Create( 2 );
    }

    public void CalcRemainingTime() {
        contentItem_0.CalcRemainingTime();
        contentItem_1.CalcRemainingTime();
        contentItem_2.CalcRemainingTime();       
    }

    public void Show() {
        contentItem_0.Show();
        contentItem_1.Show();
        contentItem_2.Show();        
    }

    public void Hide() {
        contentItem_0.Hide();
        contentItem_1.Hide();
        contentItem_2.Hide();        
    }

    public float GetSmallestDailyRewardItemRemaingTime() {
        // Recalculated first so the comparison uses current values rather than values left over
        // from an earlier call.
        contentItem_0.CalcRemainingTime();
        contentItem_1.CalcRemainingTime();
        contentItem_2.CalcRemainingTime();

        // Keeps the minimum. With times of 120, 30 and 600, this returns 30.
        float smallestRemainingTime = contentItem_0.remainingTime;
        if ( contentItem_1.remainingTime < smallestRemainingTime ) {
            smallestRemainingTime = contentItem_1.remainingTime;
        }

        if ( contentItem_2.remainingTime < smallestRemainingTime ) {
            smallestRemainingTime = contentItem_2.remainingTime;
        }

        return smallestRemainingTime;        
    }

    public void AllowedNotification() {
        contentItem_0.AllowedNotification();
        contentItem_1.AllowedNotification();
        contentItem_2.AllowedNotification();
    }
}
