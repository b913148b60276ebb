/*
 * Wraps one particle system's force-over-lifetime X multiplier; Create must run first to bind the
 * module and zero the force.
 */
using UnityEngine;

public class ALMENIXBgPS : MonoBehaviour
{
    private ParticleSystem ps;
    private ParticleSystem.ForceOverLifetimeModule forceOverLifetimeModule;

    public void Create() {
        ps = this.GetComponent<ParticleSystem>();
        forceOverLifetimeModule = ps.forceOverLifetime;
        forceOverLifetimeModule.xMultiplier = 0;
    }

    public void SetForceOverLifeTimeMultiplierX(float x) {
        forceOverLifetimeModule.xMultiplier = x;
    }
}
