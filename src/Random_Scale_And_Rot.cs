using UnityEngine;

public class Random_Scale_And_Rot : MonoBehaviour {

	public Vector2 MinMaxScale;

	// Use this for initialization
	void Start () {
		float Scale = Random.Range (MinMaxScale.x, MinMaxScale.y);
		transform.localScale = new Vector3 (Scale, Scale, Scale);
		// Integer Range excludes 360, so yaw is a whole degree from 0 to 359.
		transform.eulerAngles = new Vector3 (0.0f, Random.Range (0, 360), 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
