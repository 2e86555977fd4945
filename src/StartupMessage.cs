/*
 * Opens the shared story panel at scene start. On Return it hides the panel, clears the hero's
 * busy flag so play can begin, and destroys its own GameObject so this happens once.
 */
using UnityEngine;

public class StartupMessage : MonoBehaviour {
	
	void Start() {
		UIHolder ui_holder = GameObject.Find("Canvas").GetComponent<UIHolder>();
        GameObject panel_story = ui_holder.panel_story;
		panel_story.SetActive(true);
	}
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.Return) == true) {
			//Close the dialog box.
			UIHolder ui_holder = GameObject.Find("Canvas").GetComponent<UIHolder>();
            GameObject panel_story = ui_holder.panel_story;
			panel_story.SetActive(false);
			//Ready the hero for action.
			GameObject hero = GameObject.FindGameObjectWithTag("Hero");
			Hero script = hero.GetComponent<Hero>();
			script.EventHasEnded();
			//Destroy self.
			Destroy(gameObject);
		}
	}
}
