/*
 * A card-lock quest object. After the base effect, activation turns off the power field and stops
 * both particle emitters, and deactivation turns all three back on.
 */
using UnityEngine;

public class ID_CardLock : Quest_Object
{
    public GameObject PowerField;
    public ParticleSystem LParticle;
    public ParticleSystem RParticle;

    protected override void ShowEffectOfActivation()
    {
        base.ShowEffectOfActivation();
        PowerField.SetActive(false);
        // EmissionModule is a struct that acts on the particle system, so setting enabled on this
        // local copy still changes the emitter.
        ParticleSystem.EmissionModule LP = LParticle.emission;
        LP.enabled = false;
        ParticleSystem.EmissionModule RP = RParticle.emission;
        RP.enabled = false;
    }

    protected override void ShowEffectOfDeActivation()
    {
        base.ShowEffectOfDeActivation();
        PowerField.SetActive(true);
        ParticleSystem.EmissionModule LP = LParticle.emission;
        LP.enabled = true;
        ParticleSystem.EmissionModule RP = RParticle.emission;
        RP.enabled = true;
    }
}
