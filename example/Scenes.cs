// The scenes, built in code as the Unity scenes would hold them (no .unity files or art: the map's
// texture is a blank placeholder made here).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene out of objects made in code. Shell registers MainScene as "Main" and
/// NpcTestScene as "NPC Test". Engine.Load clears the old scene, runs the builder, then starts the
/// new scripts.
/// </summary>
public static class Scenes {
    /// <summary>The hero, the map, the camera, the UI, the startup message, a site, a settlement, fog and a trail.</summary>
    public static void MainScene() {
        GameObject hero_object = Make(null, "Hero", new Vector3(0, 0, 0));
        // The tag lets a lookup by the "Hero" tag reach this object; new objects start as
        // "Untagged".
        hero_object.tag = "Hero";
        Hero hero = hero_object.AddComponent<Hero>();
        hero_object.AddComponent<Animator>();
        // The Collider2D keeps its default 1-by-1 size. It overlaps another box only while the
        // centres differ, on both axes, by less than half the two sizes added together.
        hero_object.AddComponent<Collider2D>();
        hero_object.AddComponent<DestroyFog>();
        // This controller has a name and nothing else, and it is held by the hero rather than put
        // on its Animator; the Ritual page's Transform event names the same "Fox".
        hero.controller_fox = new RuntimeAnimatorController { name = "Fox" };

        // The map lies behind the hero. Its pixels are a unit each, opaque but for the column from
        // x -1.875 to -0.875.
        GameObject map = Make(null, "Map", new Vector3(0.125f, 0.125f, 1));
        // The box is 40 by 40, one unit per texture pixel, and centred at x 0.125, so
        // Physics.Raycast turns world x into texture x as (x − 0.125) / 40 + 0.5.
        map.AddComponent<Collider>().size = new Vector3(40, 40, 0);
        Texture2D ground = new Texture2D(40, 40);
        for (int x = 0; x < 40; x++) {
            // Only column 18 gets alpha 0; it covers texture x from 18/40 = 0.45 to 19/40 = 0.475,
            // which by the mapping above is world x −1.875 to −0.875.
            for (int y = 0; y < 40; y++) { ground.SetPixel(x, y, new Color(1, 1, 1, x == 18 ? 0 : 1)); }
        }
        map.AddComponent<Renderer>().material = new Material { mainTexture = ground };

        // The camera starts 10 units back on z and is handed the hero's transform as its target.
        Make(null, "Main Camera", new Vector3(0, 0, -10)).AddComponent<CameraFollow>().target = hero_object.transform;

        GameObject canvas = Make(null, "Canvas");
        UIHolder ui = canvas.AddComponent<UIHolder>();
        ui.panel_story = Make(canvas, "Story Panel");
        // The panel starts inactive, so Shell's screen does not print the welcome text until the
        // panel is turned on.
        ui.panel_story.SetActive(false);
        ui.t_body = MakeText(ui.panel_story, "Story", "Welcome, traveller. Walk the map, mind your supplies, and press Return to begin.");
        // This is an empty holder inside the story panel, so it is hidden along with it.
        ui.panel_links = Make(ui.panel_story, "Links");
        GameObject prefabs = Make(canvas, "Prefabs");
        // Everything under the inactive Prefabs holder is inactive in the hierarchy: the engine
        // starts and updates none of its scripts, its colliders send no triggers, and Shell
        // neither prints nor clicks it. Instantiate places clones at the scene's root, so the
        // copies are active.
        prefabs.SetActive(false);
        // The template button's label is empty, and Shell's screen skips empty texts.
        ui.button = MakeButton(prefabs, string.Empty);

        GameObject stats = Make(canvas, "Stats Panel");
        // The stats texts start empty, so they reach the screen only once they are given text.
        HeroInfo info = stats.AddComponent<HeroInfo>();
        info.t_day = MakeText(stats, "Day");
        info.t_supplies = MakeText(stats, "Supplies");
        info.t_gold = MakeText(stats, "Gold");
        info.t_location = MakeText(stats, "Location");
        info.t_race = MakeText(stats, "Race");
        hero.stats_display_object = stats;

        GameObject panel_settlement = Make(canvas, "Settlement Panel");
        SettlementInfo settlement_info = panel_settlement.AddComponent<SettlementInfo>();
        settlement_info.t_name = MakeText(panel_settlement, "Settlement Name");
        settlement_info.t_supplies = MakeText(panel_settlement, "Settlement Supplies");
        settlement_info.t_comfort = MakeText(panel_settlement, "Comfort");
        settlement_info.t_tech = MakeText(panel_settlement, "Tech");
        // Each button calls a hero method directly; Shell's click finds it by the label on its
        // Text child while the panel is active.
        MakeButton(panel_settlement, "Upgrade comfort").onClick.AddListener(hero.SettlementUpgradeComfort);
        MakeButton(panel_settlement, "Bigger pack").onClick.AddListener(hero.IncreaseSupplyMeter);
        hero.settlement_display_object = panel_settlement;

        // The text is made hidden; once it is turned on, its message prints as [Game Over].
        hero.game_over = MakeText(canvas, "Game Over", "Out of supplies, the journey ends. Press R to start again.").gameObject;
        hero.game_over.SetActive(false);

        Make(null, "Startup Message").AddComponent<StartupMessage>();

        MakeSite();

        // The town's 2-by-2 box at (5, 5) overlaps the hero's 1-by-1 box while the hero's centre
        // is within 1.5 of it on both axes, for example at (4, 4) but not at (3.5, 5).
        GameObject town = Make(null, "Riverside", new Vector3(5, 5, 0));
        town.tag = "Settlement";
        Settlement settlement = town.AddComponent<Settlement>();
        settlement.supplies = 12;
        settlement.comfort = 3;
        settlement.tech = 1;
        town.AddComponent<Collider2D>().size = new Vector2(2, 2);

        // The fog piece is a template under Prefabs, so its own scripts never run. Its 5-by-5 box
        // touches the hero's while both centre differences are under 3.
        GameObject fog_piece = Make(prefabs, "Fog Piece");
        fog_piece.tag = "Fog";
        fog_piece.AddComponent<FogPiece>();
        fog_piece.AddComponent<Collider2D>().size = new Vector2(5, 5);
        Fog fog = Make(null, "Fog", new Vector3(-5, -10, 0)).AddComponent<Fog>();
        fog.fog_piece = fog_piece;
        fog.size_x = 3;
        fog.size_y = 2;

        Make(null, "Trail", new Vector3(0, -1, 0)).AddComponent<FadingTrail>().time_to_live = 1;
    }

    /// <summary>An old shrine whose pages together use every event that Site.HandleEvent reads.</summary>
    static void MakeSite() {
        // The shrine at (5, 0) takes the hero's triggers while the hero's centre lies within 1.5
        // of it on both axes, that is x strictly between 3.5 and 6.5.
        GameObject site = Make(null, "Old Shrine", new Vector3(5, 0, 0));
        site.tag = "Site";
        site.AddComponent<Site>();
        site.AddComponent<Collider2D>().size = new Vector2(2, 2);
        // Pages are child objects of Events, and a page's object name is the name that other pages
        // list in their links; "End" and "Destroy" name no page here.
        GameObject events = Make(site, "Events");
        // Start's events keep the order given: the gold first, then a DisableEvent that names
        // Start itself.
        MakePage(events, "Start", "", "Coins glint at the foot of an old shrine.", new[] { "Shrine", "Market" },
            new GameEvent { function = "GetGold", int1 = 3 },
            new GameEvent { function = "DisableEvent", link_name = "Start" });
        MakePage(events, "Market", "", "A peddler sells a fox charm for 2 gold.", new[] { "End" },
            new GameEvent { function = "Buy", int1 = 2, link_name = "Charm" });
        MakePage(events, "Charm", "Buy the charm", "You pay, and the peddler teaches you some fox lore.", new[] { "Shrine" },
            new GameEvent { function = "LoseGold", int1 = 2 },
            new GameEvent { function = "GainSkill", s1 = "Fox lore" });
        MakePage(events, "Shrine", "Approach the shrine", "The shrine hums softly.", new[] { "Market" },
            new GameEvent { function = "CheckSkill", s1 = "Fox lore", int1 = 1, int2 = 2, b1 = true, link_name = "Ritual" },
            new GameEvent { function = "CheckRace", s1 = "Human", link_name = "Rest|Den" });
        MakePage(events, "Ritual", "Perform the fox ritual", "Fur sprouts; the ritual leaves you tired.", new[] { "Shrine" },
            new GameEvent { function = "Transform", s1 = "Fox" },
            new GameEvent { function = "LoseSupplies", int1 = 3 });
        MakePage(events, "Rest", "Rest by the shrine", "You rest and forage a little.", new[] { "Shrine" },
            new GameEvent { function = "GetSupplies", int1 = 2 });
        MakePage(events, "Den", "Enter the fox den", "The foxes fill your pack, and the shrine fades away.", new[] { "Destroy" },
            new GameEvent { function = "RefillSupplies" });
        // Random Events is a second holder beside Events, with the single page Quiet, which has no
        // events.
        MakePage(Make(site, "Random Events"), "Quiet", "", "The shrine is quiet now.", new[] { "Shrine" });
    }

    /// <summary>Two companions, their party, and a button for each party event.</summary>
    public static void NpcTestScene() {
        GameObject canvas = Make(null, "Canvas");
        // Ayla and Bram have mood multipliers 1 and 2, and their gift reactions run in opposite
        // directions.
        Companion ayla = MakeCompanion(canvas, "Ayla", 1,
            new Reaction { tag = "gift", morale = 2, affection = 4, excitement = 1 },
            new Reaction { tag = "joke", morale = 1, affection = 6, excitement = 8 });
        Companion bram = MakeCompanion(canvas, "Bram", 2,
            new Reaction { tag = "gift", morale = -1, affection = -2, excitement = 0 },
            new Reaction { tag = "joke", morale = 3, affection = 2, excitement = 4 });
        Party party = Make(null, "Party").AddComponent<Party>();
        // The party holds the companions' objects, Ayla first, not their Companion components.
        party.companions = new[] { ayla.gameObject, bram.gameObject };
        // Each button's label is the tag string itself. "gift, joke" carries two tags in one
        // string, and "storm" matches no reaction of either companion.
        foreach (string tags in new[] { "gift", "joke", "gift, joke", "storm" }) {
            // Since C# 5 each foreach pass has its own tags variable, so every delegate passes its
            // own button's string rather than the last one.
            MakeButton(canvas, tags).onClick.AddListener(delegate { party.EventHappens(tags); });
        }
    }

    /// <summary>
    /// The texts are named after the companion, so Shell prints them as [Ayla Morale] and so on.
    /// They all start empty and stay off screen until filled. The reactions array is copied into a
    /// new list.
    /// </summary>
    public static Companion MakeCompanion(GameObject canvas, string name, float mood_multiplier, params Reaction[] reactions) {
        GameObject holder = Make(canvas, name);
        Companion companion = holder.AddComponent<Companion>();
        companion.mood_multiplier = mood_multiplier;
        companion.reactions_list = new List<Reaction>(reactions);
        companion.t_morale = MakeText(holder, name + " Morale");
        companion.t_affection = MakeText(holder, name + " Affection");
        companion.t_excitement = MakeText(holder, name + " Excitement");
        companion.t_mood = MakeText(holder, name + " Mood");
        companion.t_comment = MakeText(holder, name + " Comment");
        return companion;
    }

    /// <summary>
    /// The text becomes a one-line list, and the links and events are copied into new lists. A page
    /// with no events, like Quiet, gets an empty list of its own rather than sharing the params
    /// array.
    /// </summary>
    static void MakePage(GameObject events, string name, string display_name, string text, string[] links, params GameEvent[] page_events) {
        Page page = Make(events, name).AddComponent<Page>();
        page.display_name = display_name;
        page.text = new List<string> { text };
        page.links = new List<string>(links);
        page.events = new List<GameEvent>(page_events);
    }

    /// <summary>
    /// The position is set before parenting, and SetParent with false keeps it as local, so it is
    /// an offset from the parent. Every child made in this file uses the default zero and so sits
    /// on its parent, as Events does at (5, 0, 0). With no parent, the object stays at the scene's
    /// root.
    /// </summary>
    static GameObject Make(GameObject parent, string name, Vector3 position = default(Vector3)) {
        GameObject made = new GameObject(name);
        made.transform.localPosition = position;
        if (parent != null) { made.transform.SetParent(parent.transform, false); }
        return made;
    }

    /// <summary>
    /// The text defaults to empty, which Shell's screen skips.
    /// </summary>
    static Text MakeText(GameObject parent, string name, string text = "") {
        Text made = Make(parent, name).AddComponent<Text>();
        made.text = text;
        return made;
    }

    /// <summary>A button with its label on a Text child.</summary>
    static Button MakeButton(GameObject parent, string label) {
        // The object is named "Button " plus the label, but Shell's click matches the label on the
        // Text child. GetComponentInChildren reaches that child because the button's own object
        // has no Text.
        Button made = Make(parent, "Button " + label).AddComponent<Button>();
        MakeText(made.gameObject, "Text", label);
        return made;
    }
}
