/*
 * Bottom-menu button that opens the daily challenge panel and pulses a notification icon while
 * rewards are waiting. The challenge rows raise rewardNotiCount when a challenge succeeds and
 * lower it when its reward is claimed. Show displays the icon and focus effect only while the
 * count is positive, and Hide cancels their tweens.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIODailyChallengeBtn : MonoBehaviour {

    // For FocusEffect
    private float hidePosX;
    private float showPosX;
    private Vector3 vec3Pos;
    // For FocusEffect

    // For Noti
    private GameObject notiIconObj;
    private LORVOVIOFocusEffectBg notiFocusEffectBg;
    private int rewardNotiCount;
    // For Noti

    public void Create() {
        vec3Pos = transform.position;
        showPosX = vec3Pos.x;
        // Places the hidden position past the right edge. For example, with a screen width of
        // 1080, showPosX of 900 and a button 200 wide, this gives 2160 - 900 + 100 = 1360.
        hidePosX = Screen.width * 2 - showPosX + GetComponent<RectTransform>().rect.width * 0.5f;

        notiIconObj = transform.Find( "Noti Icon" ).gameObject;
        notiFocusEffectBg = transform.Find( "Noti Focus Effect Bg" ).GetComponent<LORVOVIOFocusEffectBg>();

        notiFocusEffectBg.Hide();
    }

    public void Show() {
        // The icon is turned off first and turned back on only when at least one reward is
        // pending.
        notiIconObj.SetActive( false );

        if ( rewardNotiCount > 0 ) {
            ShowRewardNotiEffects();
        }
    }

    public void Hide() {
        LeanTween.cancel( gameObject );
        LeanTween.cancel( notiIconObj );

        notiFocusEffectBg.Hide();
    }

    public void AddRewardNotiCount() {
        rewardNotiCount++;
    }

    private void ShowRewardNotiEffects() {
        notiIconObj.SetActive( true );

        notiIconObj.transform.localScale = new Vector3( 0.7f, 0.7f, 0.7f );
        // Scales the icon between 0.7 and 1.0 every second, back and forth, until Hide cancels
        // tweens on notiIconObj.
        LeanTween.scale( notiIconObj, Vector3.one, 1.0f )
        .setLoopPingPong()
        .setEase( LeanTweenType.easeInOutBack );

        notiFocusEffectBg.Show();
    }

    public void SubtractRewardNotiCount() {
        rewardNotiCount--;
    }


    public void OnClick() {
        DMSoundManager.Instance.PlaySoundUIClickNormal();

        // Hides the top panel but keeps it on the stack, then opens the challenge panel above it.
        LORVOVIOContainer.Instance.HideLastShownScenePanel( false );
        LORVOVIODailyChallengePanel.Instance.Show();
    }
}
