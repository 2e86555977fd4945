using UnityEngine;

public class FadingTrail : MonoBehaviour {

	public float time_to_live = 5.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		time_to_live -= Time.deltaTime;
		// Frame time is counted down, and the object is removed on the first frame past its
		// lifetime.
		if (time_to_live < 0) {
			Destroy (this.gameObject);
		}
	}
}
