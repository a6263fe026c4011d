/*
 * A chest quest object. Activation plays a sound and sets the animator's Activate flag.
 * LiftUpperPlate then reveals the loot, starts the particles and knocks the lid off with physics.
 */
using UnityEngine;

public class Chest_Object : Quest_Object
{
    [Header("Chest Properties")]
    public string LootInsideObjName;
    private Rigidbody TopPart;
    private ParticleSystem PSys;
    private ParticleSystem.EmissionModule PsysEmis;
    public GameObject LootInside;


    void Start()
    {
        base.Start();
        // Particles stay off until the lid lifts. The first child Rigidbody found is used as the
        // lid.
        PSys = GetComponentInChildren<ParticleSystem>();
        PsysEmis = PSys.emission;
        PsysEmis.enabled = false;
        TopPart = GetComponentInChildren<Rigidbody>();
    }

    public  void SearchForLoot()
    {

    }

    protected override void ShowEffectOfActivation()
    {
        GetComponent<AudioSource>().Play();
        base.ShowEffectOfActivation();
        GetComponent<Animator>().SetBool("Activate", true);
    }

    public void LiftUpperPlate()
    {
        LootInside.SetActive(true);
        PsysEmis.enabled = true;
        TopPart.isKinematic = false;
        TopPart.useGravity = true;
        TopPart.GetComponent<AudioSource>().Play();
        // The impulse is (forward + 0.2 × up) × 20, so the lid flies mostly forward with a slight
        // lift.
        TopPart.AddForce((TopPart.transform.forward + TopPart.transform.up * 0.2f) * 20, ForceMode.Impulse);
    }
}
