/*
 * Shows a challenge's progress as an "ongoing / goal" label next to a filled bar. The goal text is
 * set once at init. SetChallengeState switches the colors for Ongoing, Success and End.
 * SetChallengeOngoingValue updates the ongoing text and the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIODailyChallengeContentItemProgress : MonoBehaviour {

    private Image barImg;
    private Text ongoingValueText;
    private Text targetValueText;

    public void Create() {
        barImg = transform.Find( "Bar" ).GetComponent<Image>();
        ongoingValueText = transform.Find( "Ongoing Value" ).GetComponent<Text>();
        targetValueText = transform.Find( "Target Value" ).GetComponent<Text>();
    }

    public void InitChallengeValues( DMChallengeType challengeType ) {        
        SetChallengeGoalValue( DMDailyChallengeManager.Instance.GetChallengeGoalValue( challengeType ) );
    }

    public void SetChallengeState( DMChallengeState challengeState ) {        
        switch ( challengeState ) {
            case DMChallengeState.Ongoing:
                ongoingValueText.color = targetValueText.color = new Color( 1.0f, 1.0f, 1.0f );
                barImg.color = new Color( 0.0f, 112.0f/255.0f, 224.0f/255.0f );
                break;

            case DMChallengeState.Success:
                // In Success the ongoing label copies the goal text, so the row reads, for
                // example, "10 / " next to "10".
                ongoingValueText.text = targetValueText.text + " / ";
                ongoingValueText.color = targetValueText.color = new Color( 0.0f, 0.0f, 0.0f );
                barImg.color = new Color( 1.0f, 240.0f/255.0f, 128.0f/255.0f );
                break;

            case DMChallengeState.End:
                ongoingValueText.color = targetValueText.color = new Color( 1.0f, 1.0f, 1.0f );
                barImg.color = new Color( 0.0f, 160.0f/255.0f, 32.0f/255.0f );
                break;
        }        
    }

    public void SetChallengeOngoingValue( int ongoingValue, int goalValue ) {
        ongoingValueText.text = ongoingValue.ToString() + " / ";
        // The float cast avoids integer division, which would give 0 for any value below the goal;
        // 3 of 10 fills 0.3 of the bar.
        barImg.fillAmount = (float)ongoingValue / goalValue;
    }

    public void SetChallengeGoalValue( int value ) {
        targetValueText.text = value.ToString();
    }    
}
