/*
 * Drives one spawned dialogue box through typing, paging with E and skipping with X. While it is
 * open it must block walking and sword attacks, and closing it must advance the active quest by
 * one milestone.
 */
using DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : GameTest
{
    readonly GameObject dialogue;
    readonly Walking walking;
    readonly SwordAttack attack;
    readonly QuestHolder quest;

    public DialogueTests()
    {
        quest = Spawn(new FirstQuest()).GetComponent<QuestHolder>();
        walking = Protagonist.GetComponent<Walking>();
        attack = Protagonist.GetComponent<SwordAttack>();
        dialogue = Object.Instantiate(Prefabs.DialoguePrefab("Talk", true, 1, "Hello", "Bye"));
    }

    Text Line(int n) => dialogue.transform.Find("DialogueLine" + n).GetComponent<Text>();

    /// <summary>
    /// Closing must destroy the dialogue object, lift both blocks and leave the quest at exactly
    /// one achieved milestone, whichever key closed it.
    /// </summary>
    void AssertClosed()
    {
        Assert.False(dialogue);
        Assert.False(walking.dialogue_block);
        Assert.False(attack.dialogue_block);
        Assert.Equal(1, quest.activeQuest.achievedMilestones);
    }

    [Fact]
    public void LinesAreTypedAndEGoesOn()
    {
        // Both blocks are already on before the first frame runs, so opening the dialogue sets
        // them at once.
        Assert.True(walking.dialogue_block && attack.dialogue_block);
        Host.Frame();
        Assert.Equal("H", Line(1).text);
        Frames(3);
        Assert.Equal("He", Line(1).text);
        Host.Run(1);
        Assert.Equal("Hello", Line(1).text);
        Assert.False(Line(2).gameObject.activeSelf);

        // E hides the finished first line and starts typing the second one.
        Tap(KeyCode.E);
        Frames(2);
        Assert.False(Line(1).gameObject.activeSelf);
        Assert.True(Line(2).gameObject.activeSelf);
        Host.Run(1);
        Assert.Equal("Bye", Line(2).text);
        Assert.True(walking.dialogue_block);

        Tap(KeyCode.E);
        Host.Frame();
        AssertClosed();
    }

    [Fact]
    public void XSkipsTheRest()
    {
        Frames(3);
        Tap(KeyCode.X);
        AssertClosed();
    }
}
