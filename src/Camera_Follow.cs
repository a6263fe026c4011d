/*
 * Puts camera effects behind static members so other code can call them without a reference. Start
 * copies the inspector glitch effect and the components into static fields, so the static calls
 * work only after an instance has started. Glitch triggers a shake animation and enables the
 * effect, and the cursor calls go to the free-look controller.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using Cinemachine;

public class Camera_Follow : MonoBehaviour {

	static Animator ThisAnim;

	public GlitchEffect geffect;

	static GlitchEffect GEffect;

	static FreeLookCam CamLook;
	static CinemachineVirtualCamera Cam;

	public static Camera_Follow instance;

	Vector3 Shift = Vector3.zero;
	
	
	void Start () {
		instance = this;
		CamLook = GetComponent<FreeLookCam> ();
		GEffect = geffect;
		ThisAnim = GetComponent<Animator> ();
		NoGlitch ();
		Cam = GetComponentInChildren<CinemachineVirtualCamera> ();
	}

	public static void RunCamera()
	{


	}


	public static void StopRunCamera()
	{

	}

	public static void Glitch()
	{
		if (ThisAnim != null) {
			ThisAnim.SetTrigger ("Shake");
		}
		GEffect.enabled = true;
	}

	public static void NoGlitch()
	{
		if (GEffect != null) {
			GEffect.enabled = false;
		}
	}

	public static void ShowCursor()
	{
		CamLook.UnlockCursor ();
	}

	public static void CloseCursor()
	{
		CamLook.LockCursor ();
	}

	public void MainMenu()
	{
		GetComponent<FreeLookCam> ().m_MoveSpeed = 0;
		GetComponent<FreeLookCam> ().m_TurnSpeed = 0;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
	}

	public void ExitMainMenu()
	{
		// Turn speed is restored from saved preferences, while move speed is reset to a fixed 5.
		GetComponent<FreeLookCam> ().m_TurnSpeed = PlayerPrefs.GetFloat ("CamSpeed");
		GetComponent<FreeLookCam> ().m_MoveSpeed = 5;
	}

	public void Update () {

	}
}
