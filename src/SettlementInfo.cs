/*
 * Shows the current settlement's name and counters, and hides its own panel when the hero is not
 * in a settlement.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettlementInfo : MonoBehaviour {
	
	GameObject panel_settlement;
	public Text t_name;
    public Text t_supplies;
	public Text t_comfort;
    public Text t_tech;
    Hero hero_script;

	// Use this for initialization
	void Awake () {
	    // The panel is this component's own GameObject, so it deactivates itself; Hero keeps a
	    // reference and can still call UpdateUI to reactivate it.
	    panel_settlement = this.transform.gameObject;
	    GameObject player = GameObject.FindGameObjectWithTag("Hero");
	    hero_script = player.GetComponent<Hero>();
	}
    
    public void UpdateUI() {
		Settlement settlement = hero_script.current_settlement;
		if (settlement == null) {
			panel_settlement.SetActive(false);
			return;
		}
		else {
			panel_settlement.SetActive(true);
		}
        
        t_name.text = settlement.name;
        t_supplies.text = "Supplies: " + settlement.supplies;
		t_comfort.text = "Comfort: " + settlement.comfort;
        t_tech.text = "Tech: " + settlement.tech;
    }
}
