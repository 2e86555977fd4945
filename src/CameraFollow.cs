using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;  
	private Vector3 rel_position;
	// Use this for initialization
	void Start () {
		// The offset is captured once, so the camera keeps its starting distance, including depth,
		// from the target.
		rel_position = transform.position - target.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = target.position + rel_position;
	}
}
