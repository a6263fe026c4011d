/*
 * Exposes the virtual camera's position and noise settings through a static instance. RunCamera
 * and IdleCamera set the Perlin noise frequency to 10 or 5. HornCamera sets Horn for good, and
 * after that those calls no longer change the frequency. Its trigger calls FadeOut on the player's
 * CutoutManager on entry and FadeIn on exit.
 */
using UnityEngine;
using Cinemachine;

public class StaticVirtualCameraPosition : MonoBehaviour {

	public static StaticVirtualCameraPosition instance;

	public CinemachineVirtualCamera Cam;

	public bool Horn;

	void Awake () {
		instance = this;
		Cam = GetComponent<CinemachineVirtualCamera> ();
	}

	public Vector3 ReturnCurrentPos()
	{
		return transform.position;
	}

	public void RunCamera()
	{
		if (Horn == false)
			Cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin> ().m_FrequencyGain = 10.0f;
	}

	public void IdleCamera()
	{
		if (Horn == false)
			Cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin> ().m_FrequencyGain = 5.0f;
	}

	public void HornCamera(){
		Horn = true;
		Cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin> ().m_FrequencyGain = 1000.0f;
		Cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin> ().m_AmplitudeGain = 2.0f;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player")) {
			other.GetComponent<CutoutManager> ().FadeOut ();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag ("Player")) {
			other.GetComponent<CutoutManager> ().FadeIn ();
		}
	}
}
