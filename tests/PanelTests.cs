/*
 * The tests call GameManager's panel methods directly and step the clock with Engine.Run, counting
 * typing sounds in what Game.Output captures. They check the typed objective, the enemy delay
 * after the objective closes, and the prompt's timing.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PanelTests
{
    [Fact]
    public void ObjectiveIsTypedLetterByLetterWithASoundEach()
    {
        var gm = Game.Start();
        const string objective = "Reach the tower";

        string sounds = Game.Output(() =>
        {
            gm.ActivateObjectiveBox(objective);
            Engine.Run(0.3f);
        });
        string typed = gm.Levelinfopaneltext.text;
        Assert.True(gm.Levelinfopanel.activeSelf);
        // After 0.3 seconds typing is under way but unfinished, so at least one letter and fewer
        // than all have appeared.
        Assert.InRange(typed.Length, 1, objective.Length - 1);
        // xUnit takes the expected prefix first, so this checks that the objective begins with
        // what has been typed.
        Assert.StartsWith(typed, objective);
        // Each typed letter plays one sound.
        Assert.Equal(typed.Length, Regex.Matches(sounds, "AudioSource.Play Levelinfopaneltext").Count);
        Engine.Run(1);
        Assert.Equal(objective, gm.Levelinfopaneltext.text);
    }

    [Theory]
    [InlineData(0, "enemies")]
    [InlineData(2, "FlyingEnemy")]
    public void ClosingTheObjectiveBringsEnemiesTwoSecondsLater(int mode, string pool)
    {
        var gm = Game.Start(("mode", mode));
        gm.ActivateObjectiveBox("Go");

        gm.HideInfoPanel();
        Assert.False(gm.Levelinfopanel.activeSelf);
        Engine.Run(1.9f);
        Assert.Empty(Game.Clones());
        Engine.Run(0.2f);
        Game.AssertClonesOf(pool);
    }

    [Fact]
    public void PromptShowsItsMessageForTwoAndAHalfSeconds()
    {
        var gm = Game.Start();

        gm.Promptmessage("Ammo low");
        Assert.True(gm.messageprompt.activeSelf);
        Assert.Equal("Ammo low", gm.messagetext.text);
        Engine.Run(2.4f);
        Assert.True(gm.messageprompt.activeSelf);
        Engine.Run(0.2f);
        Assert.False(gm.messageprompt.activeSelf);
    }
}
