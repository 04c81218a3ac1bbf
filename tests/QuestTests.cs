/*
 * Checks the first quest's progress as a whole, and John, the NPC who can be talked to, reacts to
 * the key and can turn into the boss. Quests advance only through finishedObjective. John's tests
 * talk with E and close with X, reading child 1 of the dialogue canvas as the dialogue currently
 * open.
 */
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
    [Fact]
    public void ObjectivesShowOneBannerTurnTheDoorsSolidAndFinishTheQuest()
    {
        var door = Solid("Door", "Door");
        door.GetComponent<BoxCollider2D>().isTrigger = true;
        var player = Spawn(new FirstQuest());
        var quest = player.GetComponent<QuestHolder>();
        var ui = player.transform.Find("UI");
        // Adding a quest while one is active keeps the current one.
        quest.addQuest(new Quest());
        Assert.Equal("Lost in the Dungeon", quest.activeQuest.questName);
        Assert.Equal("New Objective: Talk to the stranger at the door", ui.Find("NewObjective(Clone)").GetComponent<TextMeshProUGUI>().text);

        // Two objectives in a row still leave a single banner: the UI has three children, and the
        // last one is the newest banner.
        quest.finishedObjective();
        quest.finishedObjective();
        Host.Frame();
        Assert.Equal(3, ui.childCount);
        Assert.Equal("New Objective: Bring the Key back to John and escape the Dungeon with him", ui.GetChild(2).GetComponent<TextMeshProUGUI>().text);
        // Doors stay triggers until the third objective, which makes them solid.
        Assert.True(door.GetComponent<BoxCollider2D>().isTrigger);
        quest.finishedObjective();
        Assert.False(door.GetComponent<BoxCollider2D>().isTrigger);

        // After five objectives the quest ends, gives 150 experience and clears activeQuest.
        quest.finishedObjective();
        quest.finishedObjective();
        Assert.Equal(150, Protagonist.GetComponent<Manage_Experience>().experience);
        Assert.Null(quest.activeQuest);
    }
}

public class JohnTests : GameTest
{
    readonly GameObject canvas;
    readonly QuestHolder quest;

    public JohnTests()
    {
        quest = Spawn(new FirstQuest()).GetComponent<QuestHolder>();
        canvas = Prefabs.DialogueCanvas();
    }

    static GameObject John()
    {
        var prefab = Host.Prefab("John", typeof(BoxCollider2D), typeof(Animator), typeof(John_NPC_behavior));
        prefab.GetComponent<BoxCollider2D>().isTrigger = true;
        var john = prefab.GetComponent<John_NPC_behavior>();
        john.anim = prefab.GetComponent<Animator>();
        john.anim.runtimeAnimatorController = new RuntimeAnimatorController();
        john.anim.runtimeAnimatorController.lengths["fight"] = 0.5f;
        john.bossPrefab = Host.Prefab("Boss_John");
        // John's regular lines, his mad line and his key line are set by field name through
        // Prefabs.Set.
        Prefabs.Set(john, "dialogue", new[] { Prefabs.DialoguePrefab("Line0", false, 1, "Hi"), Prefabs.DialoguePrefab("Line1", false, 1, "Key?") });
        Prefabs.Set(john, "madDialogue", Prefabs.DialoguePrefab("Mad", false, 7, "Enough!"));
        Prefabs.Set(john, "keyDialogue", Prefabs.DialoguePrefab("KeyTalk", false, 9, "Thanks... fool."));
        var copy = Object.Instantiate(prefab);
        // The copy is touched by the protagonist so it starts in talking range.
        Host.Touch(Protagonist, copy);
        return copy;
    }

    /// <summary>
    /// Opens a talk with E, returns the name of the dialogue shown, or null if none opened, and
    /// then closes it with X.
    /// </summary>
    string Talk()
    {
        Tap(KeyCode.E);
        var said = canvas.transform.childCount > 1 ? canvas.transform.GetChild(1).name : null;
        Tap(KeyCode.X);
        Host.Frame();
        return said;
    }

    [Fact]
    public void EGivesTheNextLineInRangeAndTheLastOneRepeats()
    {
        var john = John();
        Assert.Equal("Line0(Clone)", Talk());
        // E while a dialogue is open opens nothing more, so the canvas keeps two children.
        Tap(KeyCode.E);
        Tap(KeyCode.E);
        Assert.Equal(2, canvas.transform.childCount);
        Tap(KeyCode.X);
        Host.Frame();
        Assert.Equal("Line1(Clone)", Talk());
        // Out of range, E opens nothing; back in range, three talks have been counted.
        Host.Part(Protagonist, john);
        Assert.Null(Talk());
        Host.Touch(Protagonist, john);
        Assert.Equal(3, john.GetComponent<John_NPC_behavior>().amountOfTalkes);
    }

    [Fact]
    public void AfterTenTalksWithoutTheKeyHeGoesMadAndBecomesTheBoss()
    {
        var john = John();
        var anim = john.GetComponent<Animator>();
        // After ten talks without the key, the eleventh E shows the mad line.
        for (int i = 0; i < 10; i++)
            Talk();
        Tap(KeyCode.E);
        Assert.Equal("Mad(Clone)", canvas.transform.GetChild(1).name);
        Frames(2);
        // isTransforming is set while the mad line shows, and the fight begins only once that line
        // is closed.
        Assert.True(anim.GetBool("isTransforming"));
        Assert.False(anim.GetBool("fightBegins"));
        Tap(KeyCode.X);
        Frames(2);
        Assert.True(anim.GetBool("fightBegins"));
        anim.Play("fight");
        // When the 0.5 s fight state ends, John is replaced by the boss.
        Host.Run(0.5f);
        Host.Frame();
        Assert.False(john);
        Assert.True(GameObject.Find("Boss_John(Clone)"));
    }

    [Fact]
    public void WithTheKeyHeSaysTheKeyDialogueAndHisProgressIsSaved()
    {
        var john = John();
        Talk();
        // Setting the milestones to 2, as picking up the key does, makes the next E show the key
        // line and set gotKey.
        quest.activeQuest.achievedMilestones = 2;
        Tap(KeyCode.E);
        Assert.Equal("KeyTalk(Clone)", canvas.transform.GetChild(1).name);
        Frames(2);
        Assert.True(john.GetComponent<John_NPC_behavior>().gotKey);
        Assert.True(john.GetComponent<Animator>().GetBool("isTransforming"));

        // No save exists until John is destroyed. His state is written then, and a new John loads
        // it back with the key and one talk.
        Assert.False(File.Exists(SavePath));
        Object.Destroy(john);
        Host.Frame();
        var saved = SaveSystem.LoadJohn();
        Assert.True(saved.key && !saved.mad && !saved.fightStarted);
        Assert.Equal(1, saved.timesTalked);
        Assert.Equal(1, saved.dialogueProgression);
        var back = John().GetComponent<John_NPC_behavior>();
        Assert.True(back.gotKey);
        Assert.Equal(1, back.amountOfTalkes);
    }
}
