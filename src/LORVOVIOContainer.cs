/*
 * Runs the UI panels from one place. Create builds each panel singleton in a fixed sequence. The
 * Start*State methods pass each game phase change to the panels that react to that phase. A linked
 * list acts as a stack of open scene panels: each panel adds itself when its fade-in ends and may
 * remove itself on Hide, so the last node is the topmost open panel. Create reaches every panel
 * through its Instance property, so it must run after their Awake calls have set those references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class LORVOVIOContainer : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to run Awake. Any later copy destroys its own GameObject, so only
    /// one instance stays reachable through Instance.
    /// </summary>
    protected static LORVOVIOContainer instance = null;
    public static LORVOVIOContainer Instance {
        get {
            return instance;
        }
    }

    /// <summary>
    /// Scratch value that both background getters overwrite on every call. Color is a struct, so
    /// each caller receives its own copy.
    /// </summary>
    private Color uiPanelBgColor;

    // ********* Persistent variables ********** //
    private LinkedList<LORVOVIOScenePanel> llShownScenePanel = new LinkedList<LORVOVIOScenePanel>();
    // ********* Persistent variables ********** //

    private void Awake() {
        if ( instance != null && instance != this ) {
            Destroy( gameObject );
            return;
        }
        instance = this;
    }

    private void OnApplicationQuit() {
        // Clearing the static reference on quit means the next Awake starts from an empty slot.
        instance = null;
    }

    public void Create() {
        float inch = 2.54f;
        float dragThresholdCM = 0.2f;
        // Converts a 0.2 cm drag threshold to pixels as 0.2 * dpi / 2.54, then truncates. At 326
        // dpi that is 25.67, so the threshold is 25 px. If Screen.dpi reports 0, the threshold
        // becomes 0.
        EventSystem.current.pixelDragThreshold = (int)( dragThresholdCM * Screen.dpi / inch );

        // The screen block button is created before the panels, because the scene panels use it
        // during their fade transitions.
        LORVOVIOScreenBlockBtn.Instance.Create();

        LORVOVIOHomePanel.Instance.Create();
        LORVOVIOPlayPanel.Instance.Create();
        LORVOVIOResultPanel.Instance.Create();

        LORVOVIONaviContainer.Instance.Create();
        LORVOVIOBtmMenuContainer.Instance.Create();

        LORVOVIOCharacterPanel.Instance.Create();
        LORVOVIOShopPanel.Instance.Create();
        LORVOVIOSettingsPanel.Instance.Create();

        LORVOVIODailyRewardPanel.Instance.Create();
        LORVOVIODailyChallengePanel.Instance.Create();

        LORVOVIOSuddenRewardAdPanel.Instance.Create();
    }

    public Color GetPanelBgColor() {
        // Lerp with t = 1 returns the skybox's current top color unchanged; only the alpha is then
        // forced to 0.9.
        uiPanelBgColor = Color.Lerp( Color.black, ALMENIXSkybox.Instance.currentTopColor, 1.0f );
        uiPanelBgColor.a = 0.9f;
        return uiPanelBgColor;
    }

    public Color GetSettingsBgColor() {
        uiPanelBgColor = Color.black;
        uiPanelBgColor.a = 0.9f;
        return uiPanelBgColor;
    }

    public void StartHomeBeginState() {
        LORVOVIOHomePanel.Instance.StartHomeBeginState();
        LORVOVIOBtmMenuContainer.Instance.StartHomeBeginState();
        LORVOVIODailyRewardPanel.Instance.StartHomeBeginState();
    }

    public void StartHomeEndState() {
        LORVOVIOHomePanel.Instance.StartHomeEndState();
        LORVOVIOBtmMenuContainer.Instance.StartHomeEndState();
    }

    public void StartPlayBeginState() {
        LORVOVIOPlayPanel.Instance.StartPlayBeginState();
        LORVOVIONaviContainer.Instance.StartPlayBeginState();
    }

    public void StartPlayEndState() {
        LORVOVIOPlayPanel.Instance.StartPlayEndState();
    }

    public void StartResultBeginState() {
        LORVOVIOResultPanel.Instance.StartResultBeginState();
        LORVOVIONaviContainer.Instance.StartResultBeginState();
        LORVOVIOBtmMenuContainer.Instance.StartResultBeginState();
    }

    public void StartResultEndState() {
        LORVOVIOResultPanel.Instance.StartResultEndState();
        LORVOVIONaviContainer.Instance.StartResultEndState();
        LORVOVIOBtmMenuContainer.Instance.StartResultEndState();
    }

    // For Shown Scene Panel
    public void AddShownScenePanel( LORVOVIOScenePanel scenePanel ) {
        // A duplicate is ignored, so a panel shown again keeps its earlier position instead of
        // moving to the top.
        if ( llShownScenePanel.Contains( scenePanel ) ) {
            return;
        }

        llShownScenePanel.AddLast( scenePanel );
    }

    public void RemoveShownScenePanel( LORVOVIOScenePanel scenePanel ) {
        // LinkedList.Remove drops the first matching node and does nothing if the panel is not in
        // the list.
        llShownScenePanel.Remove( scenePanel );
    }

    public LORVOVIOScenePanel GetLastShownScenePanel() {
        if ( llShownScenePanel.Count == 0 ) {
            // Returns null when no panel is open, so callers must check for it.
            return null;
        }

        return llShownScenePanel.Last.Value;
    }

    public bool ContainsShownScenePanel( LORVOVIOScenePanel scenePanel ) {
        return llShownScenePanel.Contains( scenePanel );
    }

    public void ShowLastShownScenePanel() {
        if ( llShownScenePanel.Count == 0 ) {
            return;
        }
        
        // The last node is the most recently added panel, which is the top of the stack.
        llShownScenePanel.Last.Value.Show();
    }

    public void HideLastShownScenePanel( bool removeShownScenePanelStack ) {          
        if ( llShownScenePanel.Count == 0 ) {
            return;
        }
        
        // Passing false hides the panel but leaves it on the stack, so ShowLastShownScenePanel can
        // bring it back later.
        llShownScenePanel.Last.Value.Hide( removeShownScenePanelStack );
    }

    public int GetShownScenePanelCount() {
        return llShownScenePanel.Count;
    }

    public void LogShownScenePanelStacks() {
        Debug.LogWarning( "********* APP - LogShownScenePanelStacks() Start ******" );
        Debug.LogWarning( "********* llShownScenePanel.Count : " + llShownScenePanel.Count + " ******" );

        int index = 0;
        // Logs from the oldest entry (index 0) to the topmost one.
        for ( LinkedListNode<LORVOVIOScenePanel> node = llShownScenePanel.First ; node != null ; node = node.Next ) {
            Debug.LogWarning( index + " : " + node.Value.name );
            index++;
        }

        Debug.LogWarning( "********* APP - LogShownScenePanelStacks() End ******" );
    }    
}
