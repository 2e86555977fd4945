using UnityEngine;

public class FogPiece : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns about its own centre on the z axis at 10 degrees per second, whatever the frame
        // rate.
        transform.RotateAround(transform.position, new Vector3(0, 0, 1), 10 * Time.deltaTime);   
	}
}
