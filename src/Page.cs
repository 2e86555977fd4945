/*
 * Data for story pages, edited in the Inspector. A Page holds text paragraphs, the names of linked
 * pages and a list of GameEvents that Site runs when the page is shown.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameEvent {
    /// <summary>
    /// Each field is read differently depending on the function name; Site.HandleEvent decides
    /// which ones apply.
    /// </summary>
    public string function = string.Empty;
    public string s1 = string.Empty;
    public int int1;
    public int int2;
    public bool b1;
    public string link_name = string.Empty;
}

public class Page : MonoBehaviour {
	
	public string display_name;
	public bool back_link;
	public List<string> text;
	public List<string> links = new List<string>();
    public List<GameEvent> events = new List<GameEvent>();
}
