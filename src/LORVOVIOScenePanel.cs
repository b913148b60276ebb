/*
 * Base class for full-screen panels, with a fade-in and a fade-out on the CanvasGroup alpha. Show
 * activates the panel and blocks input with the transparent screen block. When the 0.3 s fade
 * ends, it unblocks input and pushes the panel onto LORVOVIOContainer's stack. Hide fades out, can
 * drop the panel from the stack at once, and deactivates it at the end. Create must run first so
 * canvasGroup is set.
 */
using UnityEngine;

public class LORVOVIOScenePanel : MonoBehaviour {

    public bool isShown { get; private set; }

    protected CanvasGroup canvasGroup;

    public virtual void Create() {
        canvasGroup = GetComponent<CanvasGroup>();
        // Panels start inactive after Create until Show is called.
        gameObject.SetActive( false );
    }

    public virtual void Show() {      
        gameObject.SetActive( true );
        isShown = true;

        LORVOVIOScreenBlockBtn.Instance.ShowTransparent();

        canvasGroup.alpha = 0.0f;

        // setIgnoreTimeScale lets the fade run even while Time.timeScale is 0.
        LeanTween.value( gameObject, 0.0f, 1.0f, 0.3f )
        .setIgnoreTimeScale( true )
        .setOnUpdate( (float value) => {
             canvasGroup.alpha = value;
        })
        .setOnComplete( () => {
            LORVOVIOScreenBlockBtn.Instance.Hide();

            OnFinishShow();
        });
    }

    protected virtual void OnFinishShow() {
        // The panel is pushed only after its fade-in finishes, so it is not on the stack while it
        // is still fading in.
        LORVOVIOContainer.Instance.AddShownScenePanel( this );
    }

    public virtual void Hide( bool removeShownScenePanelStack ) {
        isShown = false;

        // With false, the panel stays on the stack while it fades out.
        if ( removeShownScenePanelStack ) {
            LORVOVIOContainer.Instance.RemoveShownScenePanel( this );
        }        

        LeanTween.value( gameObject, 1.0f, 0.0f, 0.3f )
        .setIgnoreTimeScale(true)
        .setOnUpdate( (float value) => {
            canvasGroup.alpha = value;
        })
        .setOnComplete( ()=> {
            OnFinishHide();

            // Deactivation comes after OnFinishHide, so overrides run while the GameObject is
            // still active.
            gameObject.SetActive( false );
        });          
    }

    protected virtual void OnFinishHide() {
    }
}
