/*
 * Scene singleton that owns the current-score text and forwards the play and result state starts
 * to it; Create must run before either call because it resolves the child named Curr Score.
 */
using UnityEngine;

public class ALMENIXCanvas : MonoBehaviour
{
    protected static ALMENIXCanvas instance = null;

    public static ALMENIXCanvas Instance { get { return instance; } }

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(this.gameObject);

            return;
        }

        instance = this;
    }

    void OnApplicationQuit() {
        instance = null;
    }

    public ALMENIXCanvasPlayCurrScore currScore { get; private set; }

    public void Create() {
        currScore = this.transform.Find("Curr Score").GetComponent<ALMENIXCanvasPlayCurrScore>();
        currScore.Create();
    }

    public void StartPlayBeginState() {
        currScore.StartPlayBeginState();
    }

    public void StartResultBeginState() {
        currScore.StartResultBeginState();
    }
}
