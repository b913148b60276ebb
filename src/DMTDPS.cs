/*
 * Plays a one-shot particle effect at a position and hides it after the main module's duration.
 * The colour and particle-cap overloads set the main module first, then funnel into Play(Vector3),
 * which restarts the system cleanly and arms the EnuStop timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class DMTDPS : MonoBehaviour
{
    public ParticleSystem ps { get; private set; }
    /// <summary>
    /// The main module is a handle into the particle system, so property writes on it change the
    /// system itself.
    /// </summary>
    private ParticleSystem.MainModule mainModule;
    /// <summary>
    /// Reused gradient whose mode switches between one colour and a random pick between two.
    /// </summary>
    private ParticleSystem.MinMaxGradient startColor;

    void Awake() {
        ps = this.GetComponent<ParticleSystem>();
        mainModule = ps.main;
    }

    public void Play(Vector3 vec3Pos) {
        this.gameObject.SetActive(true);

        // Stopping the pending timer first means a replay gets a full new duration instead of
        // being cut short by the previous one.
        this.StopCoroutine("EnuStop");
        ps.Stop();
        ps.Clear();

        this.transform.position = vec3Pos;
        ps.Play();

        this.StartCoroutine("EnuStop");
    }

    public void Play(Vector3 vec3Pos, Color color) {
        startColor.mode = ParticleSystemGradientMode.Color;
        startColor.color = color;

        mainModule.startColor = startColor;

        this.Play(vec3Pos);
    }

    public void Play(Vector3 vec3Pos, Color minColor, Color maxColor) {
        startColor.mode = ParticleSystemGradientMode.TwoColors;
        startColor.colorMin = minColor;
        startColor.colorMax = maxColor;

        mainModule.startColor = startColor;

        this.Play(vec3Pos);
    }

    public void Play(Vector3 vec3Pos, Color minColor, Color maxColor, int maxParticles) {
        mainModule.maxParticles = maxParticles;
        this.Play(vec3Pos, minColor, maxColor);
    }

    public void Stop() {
        this.StopCoroutine("EnuStop");
        ps.Stop();
        ps.Clear();

        this.gameObject.SetActive(false);
    }

    private IEnumerator EnuStop() {
        yield return new WaitForSeconds(mainModule.duration);

        this.OnFinished();
    }

    /// <summary>
    /// Virtual so subclasses can react when the timer expires; the base version stops, clears and
    /// deactivates.
    /// </summary>
    protected virtual void OnFinished() {
        ps.Stop();
        ps.Clear();

        this.gameObject.SetActive(false);
    }

    public void SetColor(Color color) {
        startColor.mode = ParticleSystemGradientMode.Color;
        startColor.color = color;

        mainModule.startColor = startColor;
    }

    public void SetColor(Color minColor, Color maxColor) {
        startColor.mode = ParticleSystemGradientMode.TwoColors;
        startColor.colorMin = minColor;
        startColor.colorMax = maxColor;

        mainModule.startColor = startColor;
    }
}
