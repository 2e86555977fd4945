// The start's command handling, which the tests drive too: each command runs frames of the
// stand-in engine, then what the screen would show is returned as text.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Shell {
    readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

    /// <summary>Registers the scenes and loads "Main".</summary>
    public Shell() {
        Engine.RegisterScene("Main", Scenes.MainScene);
        Engine.RegisterScene("NPC Test", Scenes.NpcTestScene);
        Engine.Load("Main");
    }

    /// <summary>Runs one command and returns what it prints: its own answer, then every visible text
    /// that is new or changed since the last print.</summary>
    public string Run(string line) {
        string[] words = line.Trim().Split(' ');
        string rest = line.Trim().Substring(words[0].Length).Trim();
        KeyCode key;
        float x, y;
        int frames;
        if (words[0] == "press" && words.Length == 2 && Enum.TryParse(rest, out key)) {
            Input.key_down = key;
            Engine.Frame();
            Input.key_down = null;
        }
        else if (words[0] == "move" && words.Length == 4 && float.TryParse(words[1], out x)
                 && float.TryParse(words[2], out y) && int.TryParse(words[3], out frames)) {
            Input.horizontal = x;
            Input.vertical = y;
            Frames(frames);
            Input.horizontal = Input.vertical = 0;
        }
        else if (words[0] == "wait" && words.Length == 2 && int.TryParse(rest, out frames)) {
            Frames(frames);
        }
        else if (words[0] == "click") {
            Button button = VisibleButton(rest);
            if (button == null) { return "No visible button is labelled \"" + rest + "\".\n"; }
            button.onClick.Invoke();
            Engine.Frame();
        }
        else if (words[0] == "look") {
            shown.Clear();
            return Screen() + Objects();
        }
        else {
            return "Unknown command: " + line + "\n";
        }
        return Screen();
    }

    static void Frames(int count) {
        for (int i = 0; i < count; i++) { Engine.Frame(); }
    }

    static Button VisibleButton(string label) {
        foreach (GameObject o in Engine.Objects) {
            Button button = o.GetComponent<Button>();
            if (button != null && o.activeInHierarchy && button.GetComponentInChildren<Text>().text == label) { return button; }
        }
        return null;
    }

    /// <summary>Each visible text that is new or changed since the last print, a line each, with its object's name.</summary>
    public string Screen() {
        StringBuilder screen = new StringBuilder();
        HashSet<Text> visible = new HashSet<Text>();
        foreach (GameObject o in Engine.Objects) {
            Text text = o.GetComponent<Text>();
            if (text == null || !o.activeInHierarchy || text.text == string.Empty) { continue; }
            visible.Add(text);
            string last;
            if (!shown.TryGetValue(text, out last) || last != text.text) {
                screen.Append("[" + o.name + "] " + string.Join(" / ", text.text.Split('\n', StringSplitOptions.RemoveEmptyEntries)) + "\n");
                shown[text] = text.text;
            }
        }
        foreach (Text text in new List<Text>(shown.Keys)) {
            if (!visible.Contains(text)) { shown.Remove(text); }
        }
        return screen.ToString();
    }

    /// <summary>Every active object with its position, its turn about z, and its animator's state.</summary>
    static string Objects() {
        StringBuilder list = new StringBuilder();
        foreach (GameObject o in Engine.Objects) {
            if (!o.activeInHierarchy) { continue; }
            Quaternion turn = o.transform.rotation;
            double degrees = Math.Atan2(turn.z, turn.w) * 360 / Math.PI;
            list.Append(FormattableString.Invariant($"{o.name} at {o.transform.position}, turned {degrees:0.#}°"));
            Animator animator = o.GetComponent<Animator>();
            if (animator != null) {
                list.Append(", animator");
                foreach (KeyValuePair<string, int> parameter in animator.integers) { list.Append(" " + parameter.Key + "=" + parameter.Value); }
                foreach (string trigger in animator.triggers) { list.Append(" " + trigger); }
                if (animator.runtimeAnimatorController) { list.Append(" controller " + animator.runtimeAnimatorController.name); }
            }
            list.Append("\n");
        }
        return list.ToString();
    }
}
