/*
 * Passes one tag string to the Companion component on every object in companions, in array order.
 */
using UnityEngine;

public class Party : MonoBehaviour {
	
	public GameObject[] companions;
	
	void Start() {
		
	}
	
	public void EventHappens(string tags) {
		foreach (GameObject companion in companions) {
			Companion script = companion.GetComponent<Companion>();
			script.Stimulus(tags);
		}
	}
}
