using UnityEngine;

public class TESTINGINACTIVE : MonoBehaviour {

	public TESTINGINACTIVE Other;

	// Use this for initialization
	void Start () {
	
	}

	public void Printsomt()
	{
		print ("ThisSHITWORKS");
	}
	
	// Update is called once per frame
	void Update () {
		// F4 calls Printsomt on Other, which must be assigned.
		if (Input.GetKeyDown (KeyCode.F4)) {
			Other.Printsomt ();
		}
	}
}
