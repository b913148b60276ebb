/*
 * Shows the time left until the next local midnight while the daily challenge panel is open. Show
 * starts a polling coroutine and the coin focus effect; Hide stops both.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIODailyChallengeNextContainer : MonoBehaviour {

    // ********* Layout ********** //
    private LORVOVIOFocusEffectBg coinFocusEffectBg;
    private Text timeText;
    // ********* Layout ********** //

    public void Create() {
        coinFocusEffectBg = transform.Find( "Coin Focus Effect Bg" ).GetComponent<LORVOVIOFocusEffectBg>();
        timeText = transform.Find( "Time Text" ).GetComponent<Text>();
    }

    public void Show() {
        coinFocusEffectBg.Show();
        // Started by name so the StopCoroutine call in Hide, using the same string, can stop it.
        StartCoroutine( "EnuRemainingTime" );
    }

    public void Hide() {
        coinFocusEffectBg.Hide();
        StopCoroutine( "EnuRemainingTime" );
    }

    private IEnumerator EnuRemainingTime() {
        StringBuilder sb = new StringBuilder(10);

        while ( true ) {
            sb.Length = 0;
            // Each field counts down from the current time. At 14:25:10 this shows 09:34:49.
            sb.Append( ( 23 - System.DateTime.Now.Hour ).ToString( "00" ) );
            sb.Append( ":" );
            sb.Append( ( 59 - System.DateTime.Now.Minute ).ToString( "00" ) );
            sb.Append( ":" );
            sb.Append( ( 59 - System.DateTime.Now.Second ).ToString( "00" ) );

            timeText.text = sb.ToString();

            // Refreshes five times per second, so the seconds field never lags by more than 0.2 s.
            yield return new WaitForSeconds( 0.2f );
        }
    }
}
