/*
 * An expanding sphere launched from the object pool. LaunchWave places it, resets its scale and
 * starts a coroutine that, every 0.01 s, grows the scale by 0.5 per axis while AwarePower drops
 * from 100 by PowerTick. When AwarePower reaches 0, the wave shrinks to zero and deactivates,
 * which returns it to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class SoundWave : MonoBehaviour
{
    public WaveType CurrentType;

    float MaxSize;
    SphereCollider Collider;
    public float AwarePower;

    float TimeTick = 0.01f;
    float ScaleTick = 0.5f;
    float PowerTick = 0.5f;

    private void Awake()
    {
        Collider = GetComponent<SphereCollider>();
    }

    /// <summary>
    /// Low spends 2 per tick, lasting 50 ticks and reaching scale 25; Middle spends 1, lasting 100
    /// ticks and reaching 50; High spends 0.5, lasting 200 ticks and reaching 100. Any other type
    /// keeps the PowerTick this object last had.
    /// </summary>
    public void DetermineMaxColliderSize()
    {
        if (CurrentType == WaveType.Low)
        {
            PowerTick = 2;
        }

        if (CurrentType == WaveType.Middle)
        {
            PowerTick = 1;
        }

        if (CurrentType == WaveType.High)
        {
            PowerTick = 0.5f;
        }

    }

    public void LaunchWave(Vector3 Position)
    {
        transform.position = Position;
        transform.localScale = Vector3.zero;

        StartCoroutine(Launch());

    }

    IEnumerator Launch()
    {
        AwarePower = 100;

        while (AwarePower>0)
        {
            yield return new WaitForSeconds(TimeTick);
            AwarePower -= PowerTick;
            transform.localScale += new Vector3(ScaleTick, ScaleTick, ScaleTick);
            
        }


        Diactivate();
       

    }

    void Diactivate()
    {
        transform.localScale = Vector3.zero;
        gameObject.SetActive(false);

    }



}
