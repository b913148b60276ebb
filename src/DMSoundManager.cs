/*
 * Scene singleton that loads every effect and music clip in Create and plays them through one
 * AudioSource. Effects use PlayOneShot, so they layer over the music. Music changes go through
 * ReplaceBGM, which fades the current track out at a fixed rate before swapping clips, and the
 * state-start methods reset the volume from the stored sound setting first.
 */
using UnityEngine;

public class DMSoundManager : MonoBehaviour
{
    protected static DMSoundManager instance = null;

    public static DMSoundManager Instance { get { return instance; } }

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

    private AudioSource audioSource;
    private AudioClip uiClickWarningAudioClip;              //01
    private AudioClip uiClickNormalAudioClip;               //02
    private AudioClip tdStepAudioClip;                      //03
    private AudioClip tdLandAudioClip;                      //04
    private AudioClip tdCharacterDeadCollisionAudioClip;    //05
    private AudioClip tdCoinAudioClip;                      //06
    private AudioClip tdScoreAudioClip;                     //07
    /// <summary>
    /// Jump clips are picked by jump power in PlaySoundTDJump.
    /// </summary>
    private AudioClip[] arrTDJumpAudioClip;                 //08
    private AudioClip buyCoinAudioClip;                     //09
    private AudioClip characterUnlockAudioClip;             //10
    private AudioClip renewBestScoreAudioClip;              //11

    private AudioClip nextBGMAudioClip;
    private AudioClip homeBGMAudioClip;
    private AudioClip playBGMAudioClip;
    private float targetBGMVolume;
    /// <summary>
    /// Fade rate in volume per second, about 3.33, so a full-volume track fades out in 0.3 seconds.
    /// </summary>
    private float BGMVolumeDownSpeed = 1 / 0.3f;

    public void Create() {
        audioSource = GetComponent<AudioSource>();

        uiClickWarningAudioClip = Resources.Load("Audio/FX/Buttons_04") as AudioClip;
        uiClickNormalAudioClip = Resources.Load("Audio/FX/8BIT RETRO Beep Smooth Sine (mono)") as AudioClip;
        tdStepAudioClip = Resources.Load("Audio/FX/Walk 2 Foot 1") as AudioClip;
        tdLandAudioClip = Resources.Load("Audio/FX/Land 2") as AudioClip;
        tdCharacterDeadCollisionAudioClip = Resources.Load("Audio/FX/Ice Footstep 2") as AudioClip;
        tdCoinAudioClip = Resources.Load("Audio/FX/Tie game 3") as AudioClip;
        tdScoreAudioClip = Resources.Load("Audio/FX/DM-CGS-32") as AudioClip;

        arrTDJumpAudioClip = new AudioClip[4];
        arrTDJumpAudioClip[0] = Resources.Load("Audio/FX/Jump/Jump 9") as AudioClip;
        arrTDJumpAudioClip[1] = Resources.Load("Audio/FX/Jump/Arcade Game Jump 1") as AudioClip;
        arrTDJumpAudioClip[2] = Resources.Load("Audio/FX/Jump/Arcade Game Jump 10") as AudioClip;
        arrTDJumpAudioClip[3] = Resources.Load("Audio/FX/Jump/Arcade Game Jump 11") as AudioClip;

        buyCoinAudioClip = Resources.Load("Audio/FX/Coin 2") as AudioClip;
        characterUnlockAudioClip = Resources.Load("Audio/FX/MUSIC_EFFECT_Bell_Voice_Positive_06_stereo") as AudioClip;
        renewBestScoreAudioClip = Resources.Load("Audio/FX/MUSIC_EFFECT_Orchestral_Brass_Positive_09_stereo") as AudioClip;

        // Home and play share one clip, so ReplaceBGM finds it already on the source and the track
        // keeps playing across those state changes.
        homeBGMAudioClip = playBGMAudioClip = Resources.Load("Audio/BGM/Teddy SHORT") as AudioClip;
    }

    void Start() {
        if (homeBGMAudioClip != null) {
            audioSource.clip = homeBGMAudioClip;
            audioSource.Play();
            audioSource.volume = DMDataManager.Instance.soundVolume;
        }

        nextBGMAudioClip = null;
    }

    public void SetSoundVolume(float volume) {
        // Sets both the live volume and the target that is restored after a swap.
        audioSource.volume = targetBGMVolume = volume;
    }

    public void PlaySoundUIClickWarning() {
        audioSource.PlayOneShot(uiClickWarningAudioClip);
    }

    public void PlaySoundUIClickNormal() {
        audioSource.PlayOneShot(uiClickNormalAudioClip);
    }

    public void PlaySoundTDStep(float volume) {
        audioSource.PlayOneShot(tdStepAudioClip, volume);
    }

    public void PlaySoundTDLand() {
        audioSource.PlayOneShot(tdLandAudioClip);
    }

    public void PlaySoundTDCharacterDeadCollision() {
        audioSource.PlayOneShot(tdCharacterDeadCollisionAudioClip);
    }

    public void PlaySoundTDCoin() {
        audioSource.PlayOneShot(tdCoinAudioClip);
    }

    public void PlaySoundTDScore() {
        audioSource.PlayOneShot(tdScoreAudioClip);
    }

    public void PlaySoundTDJump(float powerPercent) {
        // Truncation maps power to a clip: 0.3 of 4 gives index 1, 0.6 gives 2, and 1.0 gives 4,
        // which is clamped to the last clip, 3.
        int index = (int)((float)arrTDJumpAudioClip.Length * powerPercent);
        if (index >= arrTDJumpAudioClip.Length) {
            index = arrTDJumpAudioClip.Length - 1;
        }

        audioSource.PlayOneShot(arrTDJumpAudioClip[index]);
    }

    public void PlaySoundBuyCoin() {
        audioSource.PlayOneShot(buyCoinAudioClip);
    }

    public void PlaySoundCharacterUnlock() {
        audioSource.PlayOneShot(characterUnlockAudioClip);
    }

    public void PlaySoundRenewBestScore() {
        audioSource.PlayOneShot(renewBestScoreAudioClip);
    }

    public void StopBGM() {
        audioSource.Pause();
    }

    public void PlayBGM() {
        audioSource.Play();
    }

    private void ReplaceBGM(AudioClip bgmAudioClip) {
        if (bgmAudioClip == null) {
            return;
        }

        // Stored before the same-clip check, so asking for the track already loaded replaces the
        // target of any fade in progress, and that fade will then restart the loaded track.
        nextBGMAudioClip = bgmAudioClip;

        if (audioSource.clip == bgmAudioClip) {
            return;
        }

        // At zero volume there is nothing to fade, so the clip switches at once.
        if (audioSource.volume == 0) {
            audioSource.clip = nextBGMAudioClip;
            nextBGMAudioClip = null;
            audioSource.Play();
            audioSource.volume = targetBGMVolume = DMDataManager.Instance.soundVolume;
        } else {
            // Cancelling drops any earlier fade, whose completion would otherwise also swap clips.
            LeanTween.cancel(this.gameObject);
            // Fade length scales with current volume: 1.0 takes 0.3 seconds and 0.5 takes 0.15.
            float duration = audioSource.volume / this.BGMVolumeDownSpeed;
            LeanTween.value(this.gameObject, audioSource.volume, 0, duration).
                setEase(LeanTweenType.linear).
                setOnUpdate((float volume) => {
                    audioSource.volume = volume;
                }).
                setOnComplete(() => {
                    // On completion the pending clip starts and the volume jumps back to the
                    // stored setting.
                    audioSource.clip = nextBGMAudioClip;
                    nextBGMAudioClip = null;
                    audioSource.Play();
                    audioSource.volume = targetBGMVolume = DMDataManager.Instance.soundVolume;
                });
        }
    }

    /// <summary>
    /// HomeタスクのBegin-State開始時に呼ばれる
    /// </summary>
    public void StartHomeBeginState() {
        // Resetting volume first means ReplaceBGM fades from the stored setting and takes the
        // immediate branch only when that setting is 0.
        audioSource.volume = targetBGMVolume = DMDataManager.Instance.soundVolume;
        ReplaceBGM(homeBGMAudioClip);
    }

    /// <summary>
    /// PlayタスクのBegin-State開始時に呼ばれる
    /// </summary>
    public void StartPlayBeginState() {
        audioSource.volume = targetBGMVolume = DMDataManager.Instance.soundVolume;
        ReplaceBGM(playBGMAudioClip);
    }

    public void StartResultBeginState() {
        // The fanfare plays only when the last play set a new best score.
        if (DMDataManager.Instance.isLastPlayScoreBest) {
            this.PlaySoundRenewBestScore();
        }
    }
}
