/*
 * A single pickup coin. Show places it at a height and grows it in, Update spins it while the game
 * is in Play, and touching the character credits one coin, updates the challenge, counter, sound
 * and particle effect, then hides it.
 */
using UnityEngine;

public class ALMENIXCoin : MonoBehaviour
{
    private const float EulerAngleSpeed = 180;
    private Vector3 vec3ShowScale = Vector3.one;
    private Vector3 vec3HideScale = Vector3.zero;
    private Vector3 vec3LocalPos = Vector3.zero;
    private Vector3 vec3EulerAngles = Vector3.zero;

    public void Create() {
        // Remembers the authored scale so Show can grow back to it from zero.
        this.vec3ShowScale = this.transform.localScale;
    }

    public void Show(float localPosY) {
        this.gameObject.SetActive(true);

        LeanTween.cancel(this.gameObject);

        // Captures the current rotation so the spin continues from where it was.
        this.vec3EulerAngles = this.transform.eulerAngles;

        float aniDuration = 0.7f;

        vec3LocalPos.y = localPosY;
        this.transform.localPosition = vec3LocalPos;
        this.transform.localScale = vec3HideScale;

        // The coin stays at zero scale during the 0.5 second delay, then grows over 0.7 seconds.
        LeanTween.scale(this.gameObject, vec3ShowScale, aniDuration).
            setEase(LeanTweenType.easeOutBack).
            setDelay(0.5f);
    }

    public void Hide() {
        LeanTween.cancel(this.gameObject);

        this.gameObject.SetActive(false);
    }

    void Update() {
        switch (DMGameManager.Instance.currGameState) {
            case DMGameState.Play:
                // Zero scale during the delay keeps the coin from spinning before it appears; at
                // 180 degrees per second it makes half a turn each second.
                if (this.transform.localScale.x > 0) {
                    vec3EulerAngles.y += Time.deltaTime * EulerAngleSpeed;
                    this.transform.eulerAngles = vec3EulerAngles;
                }
                break;
        }
    }

    void OnTriggerEnter(Collider other) {
        // Only the character layer collects; Hide deactivates the object, so no second trigger
        // fires until the next Show.
        if (other.gameObject.layer == DMGameManager.LayerCharacter) {
            DMDataManager.Instance.AddCoin(1);
            DMDailyChallengeManager.Instance.UpdatePlayCoin(1);
            LORVOVIONaviCoinContainer.Instance.SetCoinCount(DMDataManager.Instance.GetCurrCoin(), 1);
            DMSoundManager.Instance.PlaySoundTDCoin();
            ALMENIXPlatformContainer.Instance.coinAddPS.Play(this.transform.position);

            //  코인을 숨김
            this.Hide();
        }
    }
}
