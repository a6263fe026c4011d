/*
 * Runs a TV trap that grabs the player. On trigger entry it slows time to 0.4, plays the grip
 * animation and starts cycling random channels. Meanwhile a coroutine waits for a time that
 * shrinks as Robot_Flegm grows, then switches to its camera and spawns the labyrinth. An
 * ElectroCharge hit while the Razor channel shows, or an empty grip after two seconds, ends the
 * trap through DropRobot, which restores the time scale and hides the TV a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class TVGRIPPER : MonoBehaviour
{
    Animator ThisAnim;
    public Transform Channels;
    Coroutine Cora;
    List <Transform>AllChannels = new List<Transform>();
    bool CanBeHitted;
    AudioSource[] ASources;
    Light TvLight;
    public GameObject LabyrinthSpawner;
    CinemachineVirtualCamera Cam;

    public GameObject GripHands;
    void Start()
    {
        ThisAnim = GetComponent<Animator>();
        ThisAnim.SetBool("Prepared", true);
        ASources = GetComponents<AudioSource>();
        foreach (Transform tr in Channels)
        {
            AllChannels.Add(tr);
        }
        TvLight = GetComponentInChildren<Light>();
        Cam = GetComponentInChildren<CinemachineVirtualCamera>();
        TvLight.intensity = 0;
    }
    public void PlayMusic()
    {
        ASources[3].Play();
    }
    public void ChangeChannel()
    {
        TvLight.intensity = 3.5f;
        foreach (Transform tr in AllChannels)
        {
            tr.gameObject.SetActive(false);
        }
        ASources[1].Play();
        CanBeHitted = false;
        // Invoke runs on scaled time, so multiplying by timeScale keeps the real-time gap. At 0.4,
        // a delay of 0.3 to 0.5 becomes 0.12 to 0.2 game seconds, which take 0.3 to 0.5 real
        // seconds.
        Invoke("ChangeImageNow", Random.Range(0.3f, 0.5f) * Time.timeScale);
    }
    public void ChangeImageNow()
    {
        TvLight.intensity = 2;
        ASources[1].Stop();
        int ChannelIndex = Random.Range(0, AllChannels.Count);
        AllChannels[ChannelIndex].gameObject.SetActive(true);
        // Only a channel object named Razor opens the window for an ElectroCharge hit.
        if (AllChannels[ChannelIndex].name == "Razor")
        {
            CanBeHitted = true;
        }
        else
        {
            CanBeHitted = false;
        }
        Invoke("ChangeChannel", Random.Range(0.5f, 0.8f) * Time.timeScale);
    }
    public void DropRobot()
    {
        GetComponent<SphereCollider>().enabled = false;
        Time.timeScale = 1;
        ASources[3].Stop();
        StopCoroutine(Cora);
        Player_Movement.instance.DropRobot();
        Invoke("DisableTV", 1);
    }
    public void DisableTV()
    {
        Player_Movement.instance.DropRobot();
        this.gameObject.SetActive(false);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayMusic();
            ASources[0].Play();
            ASources[2].Play();
            Time.timeScale = 0.4f;
            ThisAnim.SetBool("Grip", true);
            ChangeChannel();
            Cora = StartCoroutine(WaitBeforeLoadLabyrinth()) ;
        }
        else if (other.CompareTag("ElectroCharge") && CanBeHitted)
        {
            StopCoroutine(Cora);
            DropRobot();
            ASources[4].Play();
        }
    }
    public void CancelGrip()
    {
        if (GripHands.transform.childCount == 0)
        {
            if (Cora!=null)
            {
                StopCoroutine(Cora);
            }
            DropRobot();
        }
    }
    IEnumerator WaitBeforeLoadLabyrinth()
    {
        Invoke("CancelGrip", 2 * Time.timeScale);
        // For example, Robot_Flegm 3 gives 9 - 2 = 7 real seconds, which is 2.8 game seconds at a
        // time scale of 0.4.
        yield return new WaitForSeconds((9- GameData_Saver.Instance.LocalProgressData.Robot_Flegm/1.5f)*Time.timeScale);
        Cam.m_Priority = 15;
        Time.timeScale = 1;
        Player_Movement.instance.LoadingLabyrinthTakenByTV();
        // timeScale is back to 1 here, so Spawn comes after a plain 2 seconds.
        Invoke("Spawn", 2f * Time.timeScale);
    }
    void Spawn()
    {
        Instantiate(LabyrinthSpawner, Player_Movement.instance.transform.position, Quaternion.identity);
    }
}
