/*
 * Animates the camera between a zoomed battle view and a default view. ZoomCamera and
 * ZoomOutCamera only flip two opposing flags. Update then eases position, rotation and
 * orthographic size toward the chosen target each frame. ChangeColor separately fades the
 * background color in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Camera_Director : MonoBehaviour {

	public float smooth;
	public float DefaultY_Pos;
	/// <summary>
	/// The zoom-in target is the position at the time ZoomCamera is called plus this offset, so y
	/// 20 becomes 11.9.
	/// </summary>
	Vector3 ZoomShift = new Vector3 (0.0f,-8.1f,0.0f);
	Vector3 ZoomPosition;

	Vector3 DefaultPosition;

	Quaternion BattleRotation;
	Quaternion DefaultRotation;

	Camera CameraComponent;

	bool ZoomIn;
	bool ZoomOut;

	// Use this for initialization
	void Start () {
		CameraComponent = GetComponent<Camera> ();
		BattleRotation = Quaternion.Euler (new Vector3 (20.0f, 0.0f, 0.0f));
		DefaultRotation = Quaternion.Euler (new Vector3 (30.0f, 0.0f, 0.0f));
	}

	public void ChangeColor(Color color)
	{
		StartCoroutine (ChangeColorCora (color));
	}

	IEnumerator ChangeColorCora(Color color)
	{
		while (CameraComponent.backgroundColor != color) {
			yield return new WaitForSeconds(0.01f);
			CameraComponent.backgroundColor = Color.Lerp (CameraComponent.backgroundColor, color, 1.0f * Time.deltaTime);
		}
	}
	
	public void ZoomCamera()
	{
		if(ZoomIn == false)
		{
		    // Captured once per zoom-in, so repeated calls while already zoomed in keep the first
		    // target.
		    ZoomPosition = transform.position + ZoomShift;
			ZoomOut = false;
			ZoomIn = true;
		}
	}

	public void ZoomOutCamera()
	{
		if (ZoomOut == false) {
			ZoomIn = false;
			ZoomOut = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if (ZoomIn == true) {
			transform.position = Vector3.Lerp (transform.position, ZoomPosition, smooth * Time.deltaTime);
			transform.rotation = Quaternion.Lerp (transform.rotation, BattleRotation, smooth * Time.deltaTime);
			CameraComponent.orthographicSize = Mathf.Lerp (CameraComponent.orthographicSize, 9.0f, smooth * Time.deltaTime);
			}

		if (ZoomOut == true) {
			// Only Y eases back to DefaultY_Pos; X and Z keep their current values.
			transform.position = Vector3.Lerp (transform.position,new Vector3(transform.position.x,DefaultY_Pos,transform.position.z ) , smooth * Time.deltaTime);
			transform.rotation = Quaternion.Lerp (transform.rotation, DefaultRotation, smooth * Time.deltaTime);

			// Size eases back to 14 at 1.7 times the zoom-in rate, versus 9 when zooming in.
			CameraComponent.orthographicSize = Mathf.Lerp (CameraComponent.orthographicSize, 14.0f, smooth * 1.7f * Time.deltaTime);
		}
	}
}
