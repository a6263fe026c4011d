/*
 * While the right mouse button is held, orbits this object around Target horizontally, scaled by
 * mouse movement and sensitivity.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour {

	public GameObject Target;

	public float sensitivity;
	
	
	void Start () {
		
	}

	void FixedUpdate() {
		if(Input.GetMouseButton(1)) {
			float h = Input.GetAxis("Mouse X");
			transform.RotateAround(Target.transform.position, Vector3.up, Time.deltaTime * h * sensitivity);
		}	
	}
}
