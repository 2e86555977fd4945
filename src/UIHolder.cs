/*
 * Holds the Canvas UI references (story panel, link panel, body text and button prefab) that Site
 * and StartupMessage fetch.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHolder : MonoBehaviour {

    public GameObject panel_story;
    public GameObject panel_links;
    public Text t_body;
    public Button button;
	
	void Start() {
		
	}
	
	void Update() {
		
	}
}
