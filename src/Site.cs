/*
 * Runs the branching story pages of one map location. Hero calls ShowPage when Return is pressed
 * on the site, and the page comes from the named child of Events, else the Start child, else a
 * random child of Random Events. Showing a page clears the old buttons and fills the shared story
 * panel with the Page's text. It then runs the page's GameEvents, which may change the hero and
 * add buttons, and adds one button per link. Each button either shows another page or calls
 * EndPage, which hides the panel and lets the hero move again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Site : MonoBehaviour {
	
	private UIHolder ui_holder;
	private GameObject panel_story;
	private GameObject panel_links;
	private Text t_body;
    private Transform events;
	private Transform random_events;
	public bool have_start_page;
	/// <summary>
	/// Set by CheckSkill or CheckRace events whose b1 is true, forcing an OK button alongside any
	/// other links.
	/// </summary>
	private bool request_default_button;
	/// <summary>
	/// Set by MakeButton; if it is still false after a page is built, an OK button is added so the
	/// panel can always be closed.
	/// </summary>
	private bool any_links_exist;
    private Hero hero;
	
	// /(!!!No persistent variables after this line!!!)\

	private static Dictionary<string, int> bp; //presets

    void Start() {
        ui_holder = GameObject.Find("Canvas").GetComponent<UIHolder>();
        panel_story = ui_holder.panel_story;
        t_body = ui_holder.t_body;
        panel_links = ui_holder.panel_links;
        // ShowPage searches these containers without null checks, so the site needs an Events
        // child, and a Random Events child if it has no Start page.
        events = transform.FindChild("Events");
		random_events = transform.FindChild("Random Events");
		Transform start_trans = events.FindChild("Start");
		if (start_trans != null) {
			have_start_page = true;
		}
        hero = GameObject.FindGameObjectWithTag("Hero").GetComponent<Hero>();
        Debug.Log("Hero: " + hero.name);
    }

	// Top-level method to show the page needed by this Site.
	public void ShowPage(string page_name = "") {
		//Destroy all previous buttons.
		Debug.Log("Starting the destruction process (top of ShowPage).");
		// Old link buttons are gathered into a list first and destroyed afterwards, rather than
		// while enumerating the panel's children.
		List<GameObject> buttons = new List<GameObject>();
		foreach (Transform child in panel_links.transform) {
			buttons.Add(child.gameObject);
		}
		Debug.Log("There are " + buttons.Count + " buttons to destroy.");
		foreach (GameObject button in buttons) {
			Destroy(button);
		}
        Debug.Log("# children left: " + panel_links.transform.childCount);
		Debug.Log("**This value should NEVER be >0: " + panel_links.transform.childCount);
		Debug.Log("Selected page:" + page_name);
		
		Transform trans;
		
		// An explicit name is looked up only under Events; an empty name falls back to Start, then
		// to a random page.
		if (page_name != string.Empty) {
			trans = events.FindChild(page_name);
		}
		else if (have_start_page) {
			trans = events.FindChild("Start");
			Debug.Log("trying to load start page");
			Debug.Log(trans);
		}
        else {
			Debug.Log("Tring to find a random page.");
			if (random_events.childCount == 0) {
				Debug.Log("Error: No page specified, no Start page exists, and no random pages exist. Bailing.");
				return;
			}
			Debug.Log(random_events.childCount);
			// The integer overload of Random.Range excludes its upper bound, so with three random
			// pages the index is 0, 1 or 2.
			int random_child_index = Random.Range(0, random_events.childCount);
			page_name = random_events.GetChild(random_child_index).name;
			trans = random_events.FindChild(page_name);
		}
        Debug.Log("Showing page:" + page_name);
		panel_story.SetActive(true);
		
		Page page = trans.GetComponent<Page>();
		//Make story text.
		string[] story_lines = new string[page.text.Count];
		page.text.CopyTo(story_lines);
		// Paragraphs are separated by a blank line.
		string story = string.Join("\n\n", story_lines);
		t_body.text = story;

        request_default_button = false; //i.e. the first OK button at the bottom of the window info panel.
        any_links_exist = false;
        //Do events.
        for (int i=0; i<page.events.Count; i++) {
            HandleEvent(page.events[i]);
        }
        
		//Make buttons.
		if (page.links.Count != 0) {
			for (int i=0; i<page.links.Count; i++) {
				MakeButton(page.links[i]);
			}
		}
        // An OK button is added when nothing else could close the panel, or when an event asked
        // for one.
        if (any_links_exist == false || request_default_button == true) {
            Debug.Log("Creating a default button.");
            MakeButton("End");
        }
    }

    /// <summary>
    /// Fields mean different things per function: int1 is an amount or a minimum, int2 a maximum,
    /// s1 a skill or race name, link_name a target page, and b1 a per-function flag.
    /// </summary>
    void HandleEvent(GameEvent e) {
        switch (e.function) {
            case "DisableEvent":
				if (e.b1 == true) { //Disable children of "Random Pages" container.
					Transform target_page = random_events.FindChild(e.link_name);
					if (target_page != null) {
						Destroy(target_page.gameObject);
					}
				}
				else { //Disable children of "Events" container.
					Debug.Log("Trying to disable: " + e.link_name);
					Transform target_page = events.FindChild(e.link_name);
					Debug.Log(target_page);
					if (target_page != null) {
						Destroy(target_page.gameObject);
					}
					// Removing Start makes later ShowPage calls without a name fall through to
					// random pages.
					if (e.link_name == "Start") {
						have_start_page = false;
					}
				}
				break;
            case "GetGold":
                hero.GetGold(e.int1);
                break;
			case "GainSkill":
				hero.GainSkill(e.s1);
				break;
			case "CheckSkill":
				bool passed_check = hero.CheckSkill(e.s1, e.int1, e.int2);
				if (passed_check == true) {
					MakeButton(e.link_name);
				}
				if (e.b1 == true) {
					request_default_button = true;
				}
				break;
            case "Buy":
                // Buy only shows the link when the hero can afford it; no gold is spent here.
                if (hero.gold >= e.int1) {
                    MakeButton(e.link_name);
                }
                break;
			case "LoseGold":
                // If gold is short, SpendGold returns false and gold stays unchanged.
                hero.SpendGold(e.int1);
                break;
			case "CheckRace":
				//Link has possible names of "race1|race2", which it tries to split in a hacky way.
				string link1 = e.link_name;
				string link2 = string.Empty;
				// With link_name "A|B" and s1 "Fox", a Fox hero gets link A and any other race
				// gets B. Segments after the second are ignored, and without a bar other races get
				// no link.
				if (e.link_name.Contains("|")) {
					string[] racial_links =  e.link_name.Split('|');
					link1 = racial_links[0];
					link2 = racial_links[1];
				}
				if (hero.race == e.s1) {
					MakeButton(link1);
				}
				else if (link2 != string.Empty) {
					MakeButton(link2);
				}
				//Show any generic link no matter what race the hero is.
				if (e.b1 == true) {
					request_default_button = true;
				}
				break;
			case "GetSupplies":
				// Adds int1 up to the maximum, whereas RefillSupplies fills completely.
				hero.RefillSupplies(e.int1);
				break;
			case "RefillSupplies":
				hero.RefillSupplies();
				break;
			case "LoseSupplies":
				hero.UseUpSupplies(e.int1);
				break;
			case "Transform":
				hero.Transform(e.s1);
				break;
            default:
                break;
        }
    }

	/// <summary>
	/// Targets other than End and Destroy must be pages under Events, not Random Events. Unknown
	/// targets are logged and skipped, leaving any_links_exist unchanged.
	/// </summary>
	private void MakeButton(string target) {
		//Find the target child page for the new button.
		Transform trans = events.FindChild(target);
		if (trans == null && target != "End" && target != "Destroy") {
			Debug.Log("Error: Couldn't find a link target called\"" + target + "\".");
			return;
		}
		//Instantiate a button prefab.
		Button button = (Button)Instantiate(ui_holder.button, transform.position, transform.rotation);
		button.name = "button " + target;
		// Passing false keeps the prefab's local layout instead of its world position.
		button.transform.SetParent(panel_links.transform, false);
		//Give it a click event.
		if (target == "End") {
			//We can't just pass in the target anymore (for some reason), so just make a new handler just in case.
			button.onClick.AddListener(delegate { this.EndPage(); });
			button.GetComponentInChildren<Text>().text = "OK";
			Debug.Log("Made a new button: " + button.name + ", OK.");
		}
		else if (target == "Destroy") {
			button.onClick.AddListener(delegate { this.DestroyThisSite(); });
			button.GetComponentInChildren<Text>().text = "OK";
			Debug.Log("Made a new button: " + button.name + ", Destroy.");;
		}
		else {
			string link_name = target;
			button.name = "button " + target;
			//Set the link name to the actual name of the page if it has one.
			string page_name = trans.GetComponent<Page>().display_name;
			if (page_name.Length > 0) {
				link_name = page_name;
			}
			button.GetComponentInChildren<Text>().text = link_name;
			// The delegate captures target, so a click shows that page through ShowPage, which
			// clears these buttons first.
			button.onClick.AddListener(delegate { this.ShowPage(target); });
			Debug.Log("Made a new button: " + button.name + ", text: " + link_name);
		}

		any_links_exist = true;
	}
	
    public void EndPage() {
        panel_story.SetActive(false);
		hero.EventHasEnded();
    }

	/// <summary>
	/// Only this Site component is removed; its GameObject and collider remain.
	/// </summary>
	public void DestroyThisSite() {
		EndPage();
		Destroy(this);
	}
}
