/*
 * Scene singleton that finds three child ALMENIXBgPS objects and drives their horizontal force
 * together from one tweened value. Create binds the children and must precede either state call.
 * The play tween ramps the force from 0 to -5 over five seconds, and the dead tween brings it back
 * to 0 within one second.
 */
using UnityEngine;

public class ALMENIXBgPSContainer : MonoBehaviour
{
    protected static ALMENIXBgPSContainer instance = null;

    public static ALMENIXBgPSContainer Instance { get { return instance; } }

    private ALMENIXBgPS bigPS;
    private ALMENIXBgPS middlePS;
    private ALMENIXBgPS smallPS;

    void Awake() {
        // Keeps the first instance; any later copy destroys its own GameObject.
        if (instance != null && instance != this) {
            Destroy(this.gameObject);

            return;
        }

        instance = this;
    }

    void OnApplicationQuit() {
        instance = null;
    }

    public void Create() {
        bigPS = this.transform.Find("Big PS").GetComponent<ALMENIXBgPS>();
        bigPS.Create();

        middlePS = this.transform.Find("Middle PS").GetComponent<ALMENIXBgPS>();
        middlePS.Create();

        smallPS = this.transform.Find("Small PS").GetComponent<ALMENIXBgPS>();
        smallPS.Create();
    }

    private const float MaxForceOverLifeTimeMultiplierX = -5;

    public void StartPlayBeginState() {
        // Cancelling first stops an unfinished ramp from writing the same multipliers alongside
        // the new one.
        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, 0, MaxForceOverLifeTimeMultiplierX, 5).
            setOnUpdate((float value) => {
                bigPS.SetForceOverLifeTimeMultiplierX(value);
                middlePS.SetForceOverLifeTimeMultiplierX(value);
                smallPS.SetForceOverLifeTimeMultiplierX(value);
            });
    }

    public void StartPlayDeadBeginState() {
        LeanTween.cancel(this.gameObject);
        // Starts from the full -5 rather than the current value, so a death two seconds into play
        // sets the force to -5 before it eases to 0.
        LeanTween.value(this.gameObject, MaxForceOverLifeTimeMultiplierX, 0, 1).
            setOnUpdate((float value) => {
                bigPS.SetForceOverLifeTimeMultiplierX(value);
                middlePS.SetForceOverLifeTimeMultiplierX(value);
                smallPS.SetForceOverLifeTimeMultiplierX(value);
            });
    }
}
