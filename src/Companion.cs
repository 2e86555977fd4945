/*
 * Turns comma-separated stimulus tags into changes to morale, affection and excitement, using the
 * Reaction entries that Start indexes by tag, so Start must run before Stimulus. Each Stimulus
 * call applies the matching reactions, adds the unscaled morale and affection to mood, decays
 * excitement and mood, then picks one comment and refreshes the labels.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class Reaction {
    public string tag;
    public int morale;
    public int affection;
    public int excitement;
}

public class Companion : MonoBehaviour {

    public Text t_morale;
    public Text t_affection;
    public Text t_excitement;
    public Text t_mood;
    public Text t_comment;

    private float morale;
    
    private float affection;
    private float excitement;
    private float mood;
	public float mood_multiplier = 1.0f;

    public List<Reaction> reactions_list;
    private Dictionary<string, Reaction> reactions;

    // Use this for initialization
    void Start () {
        reactions = new Dictionary<string, Reaction>();
        foreach(Reaction r in reactions_list) {
            // A later entry with the same tag replaces an earlier one.
            reactions[r.tag] = r;
        }
        UpdateUI();
	}
	void UpdateUI() {
        t_morale.text = "Morale: " + ( (int) morale).ToString();
        t_affection.text = "Affection: " + ((int)affection).ToString();
        t_excitement.text = "Excitement: " + ((int)excitement).ToString();
        t_mood.text = "Mood: " + ((int)mood).ToString();
	}
	
    void ChangeMoodOverTime() {
		excitement *= .75f;
		mood *= .75f;
    }

    void Comment() {
        t_comment.text = string.Empty;
        // The checks run in order and the first match wins; only the bored case costs morale, and
        // no match leaves the comment empty.
        if (excitement < 1) {
            t_comment.text = "I'm bored. Let's go adventuring.";
            morale--;
            return;
        }
        if (excitement > 5) {
            t_comment.text = "That's enough excitement for now. Let's take a break.";
            return;
        }
        if (affection >= 10) {
            t_comment.text = "I like you!";
            return;
        }
        if (affection <= -10) {
            t_comment.text = "I hate you!";
            return;
        }        
    }

	public void Stimulus(string tags) {
      int sum = 0;

      // "spaces are evil"
      tags = tags.Replace(" ", string.Empty);

      // Tags with no Reaction are logged and otherwise ignored.
      foreach (string tag in tags.Split(',')) {
        Debug.Log("Got tag: " + tag);
        if (reactions.ContainsKey(tag)) {
          Reaction r = reactions[tag];
          morale += r.morale * mood_multiplier;
          affection += r.affection * mood_multiplier;
          excitement += r.excitement * mood_multiplier;
          sum += r.morale + r.affection;
        }
      }
      // Integer division truncates toward zero, so a sum of 5 adds 2 to mood and a sum of -5 adds
      // -2.
      mood += (sum / 2);
      // Decay runs before Comment, so 8 excitement added to 0 becomes 6, which still triggers the
      // take-a-break line.
      ChangeMoodOverTime();
      Comment();
      UpdateUI();
	}
}
