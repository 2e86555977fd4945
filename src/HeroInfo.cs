/*
 * Writes the hero's day, supplies, gold, location and race into UI text fields. Hero calls
 * UpdateUI after each change, and this class finds the hero by its Hero tag in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroInfo : MonoBehaviour {
	
	public Text t_day;
	public Text t_supplies;
    public Text t_gold;
    public Text t_location;
    public Text t_race;
    Hero hero_script;

	// Use this for initialization
	void Awake () {
	    GameObject player = GameObject.FindGameObjectWithTag("Hero");
	    hero_script = player.GetComponent<Hero>();
        Debug.Log("Hero: " + player.name);
	}
    
    public void UpdateUI() {
        string s = "Day: " + (int)hero_script.clock;
        t_day.text = s;
        // Supplies round to the nearest whole number, so 3.6 shows as 4 and 3.4 as 3; the maximum
        // is shown unrounded.
        s = "Supplies: " + (int)(hero_script.supplies + .5f) + "/" + hero_script.supplies_max;
        t_supplies.text = s;
        t_gold.text = "Gold: " + hero_script.gold;
        Debug.Log("Gold is now:" + hero_script.gold);
        s = "Location: ";
        // A settlement's name is shown before a site's, and with neither the location reads
        // Wilderness.
        if (hero_script.current_settlement) {
            s += hero_script.current_settlement.name;
        }
        else if (hero_script.current_site) {
            s += hero_script.current_site.name;
        }
        else {
            s += "Wilderness";
        }
        t_location.text = s;
        s = "Race: " + hero_script.race;
        t_race.text = s;
    }
}
