/*
 * Calls Hero and Companion members directly instead of through shell commands. It checks the
 * hero's skill bounds and gold spending, and how a companion turns stimulus tags into morale, mood
 * and comments. Each companion case builds a one-companion scene of its own.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests {
    [Fact]
    public void CheckSkillBoundsAndSpendGoldWhenShort() {
        JobTests.Started();
        Hero hero = JobTests.TheHero();
        // Two gains put Fox lore at 2. The bounds 1..0 and 2..2 pass, 1..1 fails because 2 is
        // above it, and 3 fails; an unknown skill fails too.
        hero.GainSkill("Fox lore");
        hero.GainSkill("Fox lore");
        Assert.True(hero.CheckSkill("Fox lore", 1, 0));
        Assert.True(hero.CheckSkill("Fox lore", 2, 2));
        Assert.False(hero.CheckSkill("Fox lore", 1, 1));
        Assert.False(hero.CheckSkill("Fox lore", 3));
        Assert.False(hero.CheckSkill("Swimming", 1));
        // With 1 gold, spending 2 fails and leaves the gold untouched.
        hero.GetGold(1);
        Assert.False(hero.SpendGold(2));
        Assert.Equal(1, hero.gold);
    }

    static Companion Loaded(params Reaction[] reactions) {
        // Registers a scene named Rules that builds one companion, Cai, under a new Canvas with
        // the given reactions. It then loads that scene, so each call returns a companion with
        // fresh values.
        Engine.RegisterScene("Rules", delegate { Scenes.MakeCompanion(new GameObject("Canvas"), "Cai", 1, reactions); });
        Engine.Load("Rules");
        return GameObject.Find("Cai").GetComponent<Companion>();
    }

    [Fact]
    public void CompanionRules() {
        // A sum of -3 adds -1 to mood, not -2: decayed, -0.75 shows as 0.
        Companion companion = Loaded(new Reaction { tag = "insult", morale = -1, affection = -2, excitement = 4 });
        companion.Stimulus("insult");
        Assert.Equal("Mood: 0", companion.t_mood.text);

        // Boredom comes first and costs one morale; then too much excitement; then affection.
        companion = Loaded(new Reaction { tag = "hug", affection = 12 }, new Reaction { tag = "dance", excitement = 4 });
        companion.Stimulus("hug");
        Assert.Equal("I'm bored. Let's go adventuring.", companion.t_comment.text);
        Assert.Equal("Morale: -1", companion.t_morale.text);
        companion.Stimulus("dance");
        Assert.Equal("I like you!", companion.t_comment.text);
        // One stimulus can repeat a tag: dance twice adds 8 more excitement at once. The
        // excitement comment costs no morale, which stays at -1.
        companion.Stimulus("dance,dance");
        Assert.Equal("That's enough excitement for now. Let's take a break.", companion.t_comment.text);
        Assert.Equal("Morale: -1", companion.t_morale.text);

        // Of two reactions with one tag, the later wins.
        companion = Loaded(new Reaction { tag = "joke", morale = 5, excitement = 4 }, new Reaction { tag = "joke", morale = -2, excitement = 4 });
        companion.Stimulus("joke");
        Assert.Equal("Morale: -2", companion.t_morale.text);
    }
}
