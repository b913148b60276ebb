/*
 * Full-screen scene panel for the daily challenges. Create builds the base panel, the challenge
 * rows and the next-challenge countdown. Show and Hide add the countdown and the back button to
 * the base fade behavior. While the panel is active, Update keeps its background in step with the
 * skybox color.
 */
using UnityEngine;
using UnityEngine.UI;

public class LORVOVIODailyChallengePanel : LORVOVIOScenePanel {

    protected static LORVOVIODailyChallengePanel instance = null;
    public static LORVOVIODailyChallengePanel Instance {
        get {
            return instance;
        }
    }

    // ********* Layout ********** //
    private Image bgImg;
    private LORVOVIODailyChallengeNextContainer nextContainer;
    // ********* Layout ********** //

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

    public override void Create() {
        base.Create();

        bgImg = transform.Find( "Bg" ).GetComponent<Image>();

        // The content container is a separate singleton, built here together with this panel.
        LORVOVIODailyChallengeContentContainer.Instance.Create();

        nextContainer = transform.Find( "Next Challenge" ).GetComponent<LORVOVIODailyChallengeNextContainer>();
        nextContainer.Create();
    }

    public override void Show() {
        base.Show();

        nextContainer.Show();

        LORVOVIONaviContainer.Instance.ShowBackBtn();
    }

    public override void Hide( bool removeShownScenePanelStack ) {
        base.Hide( removeShownScenePanelStack );

        nextContainer.Hide();
    }

    private void Update() {
        // Recomputed every frame so the background follows skybox color changes while the panel is
        // active.
        bgImg.color = LORVOVIOContainer.Instance.GetPanelBgColor();
    }
}
