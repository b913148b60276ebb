/*
 * Startup splash screen. In Awake it hides the logo and keeps the panel's image color. EnuStart
 * measures the frame rate over about half a second and passes it to DMGameManager. The panel then
 * fades to transparent over one second and destroys itself. The sampling fields are shared between
 * the coroutine and the tween callbacks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIOSplashPanel : MonoBehaviour {

    // For Fade
    private const float FadeDuration = 1.0f;
    // For Show
    private const float ShowDuration = 1.0f;
    // For Scene
    public const float SceneDuration = 3.0f;

    private Image panelImg;
    private Color panelColor = Color.white;

    private CanvasGroup logoCanvasGroup;

    // ********* Event Check ********** //
    private int startFrameCount;
    private float startTime;
    // ********* Event Check ********** //

    private void Awake() {
        panelImg = GetComponent<Image>();
        panelColor = panelImg.color;

        logoCanvasGroup = transform.Find( "Logo" ).GetComponent<CanvasGroup>();
        logoCanvasGroup.alpha = 0.0f;
    }

    private void Start() {
        StartCoroutine( EnuStart() );
    }

    private IEnumerator EnuStart() {
        // Waits one frame and then 0.2 s, so startup frames are left out of the sample.
        yield return null;
        yield return new WaitForSeconds( 0.2f );

        startFrameCount = Time.frameCount;
        startTime = Time.time;

        // The sample spans this wait. For example, 30 frames over 0.5 s gives 60.
        yield return new WaitForSeconds( 0.5f );

        OnFinishLogoFadeOut();
    }

    private void OnFinishLogoFadeIn() {
        // Fades the logo from 1 to 0 after a ShowDuration delay and restarts the frame sample when
        // the fade begins, then continues to OnFinishLogoFadeOut.
        LeanTween.value( gameObject, 1.0f, 0.0f, FadeDuration )
        .setEase( LeanTweenType.easeInCubic )
        .setDelay( ShowDuration )
        .setOnStart( () => {
            startFrameCount = Time.frameCount;
            startTime = Time.time;            
        })
        .setOnUpdate( (float alpha) => {
            logoCanvasGroup.alpha = alpha;
        })
        .setOnComplete( OnFinishLogoFadeOut );
    }

    private void OnFinishLogoFadeOut() {
        // Frames counted divided by seconds elapsed since the sample started.
        float frameRate = ( Time.frameCount - startFrameCount ) / ( Time.time - startTime );
        DMGameManager.Instance.FinishStartSplashPanel( frameRate );       

        LeanTween.value( gameObject, 1.0f, 0.0f, 1.0f )
        .setEase( LeanTweenType.easeInCubic )
        .setOnUpdate( (float alpha) => {
            // Only the alpha changes; the color read in Awake is kept.
            panelColor.a = alpha;
            panelImg.color = panelColor;
        })
        .setOnComplete( () => {
            // The splash destroys itself once the panel is fully transparent.
            Destroy( gameObject );
        });
    }
}
