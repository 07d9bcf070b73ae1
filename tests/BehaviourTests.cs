/*
 * Each fact starts the game again and runs the engine in steps. To check a timed change, it runs
 * to just before the deadline and then 0.2 seconds more, so the change must happen between the
 * two. The facts cover the discount panel, the creature sounds, objects that remove or hide
 * themselves, gizmo drawing and cursor handling. Printed engine output is captured where the facts
 * check what was played or drawn.
 */
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class BehaviourTests
{
    [Fact]
    public void DiscountOpensAfterFifteenSecondsAndClosingRestartsTheWait()
    {
        Game.Start();
        PlayerPrefs.SetInt("Unlockall", 0);
        var menu = Engine.Roots.Single(g => g.name == "discountMenu").GetComponent<DiscountpanelShow>();

        // Running 14.9 seconds and then 0.2 more places the panel's opening between 14.9 and 15.1
        // seconds.
        Engine.Run(14.9f);
        Assert.False(menu.discountPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(menu.discountPanel.activeSelf);
        // Closing the panel starts the 15 seconds again, so the second check is timed from this
        // call.
        menu.closepanel();
        Assert.False(menu.discountPanel.activeSelf);
        Engine.Run(14.9f);
        Assert.False(menu.discountPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.True(menu.discountPanel.activeSelf);
    }

    [Fact]
    public void DiscountNeverOpensWhenEverythingIsUnlocked()
    {
        Game.Start();
        PlayerPrefs.SetInt("Unlockall", 1);

        Engine.Run(16);
        Assert.False(Engine.Roots.Single(g => g.name == "discountMenu").GetComponent<DiscountpanelShow>().discountPanel.activeSelf);
    }

    [Fact]
    public void CreatureSoundsPlayTheirClips()
    {
        var gm = Game.Start();

        string sounds = Game.Output(() =>
        {
            gm.dragonplayer.GetComponent<DragonSound>().DragonFly();
            gm.dragonplayer.GetComponent<DragonSound>().DragonRoar();
            gm.lionPlayer.GetComponent<DragonSound>().LionRoar();
        });
        // Each printed line has the clip name as its second word. Both "AudioSource.Play
        // dragonfly" and "AudioSource.PlayOneShot dragonfly on ..." give "dragonfly".
        Assert.Equal("dragonfly,dragonroar,lionroar", string.Join(",", sounds.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(' ')[1])));
    }

    [Fact]
    public void SpawnEffectRemovesItselfAfterItsTime()
    {
        var gm = Game.Start();

        gm.SpawnRobotEnemy(new Vector3(1, 0, 1));
        Engine.Run(1.9f);
        Assert.Contains(Game.Clones(), c => c.name == "enemyspawnparticle(Clone)");
        // The prefab itself stays inactive; only its clone runs and then disappears after 2
        // seconds.
        Assert.False(gm.enemyspawnparticle.activeSelf);
        Engine.Run(0.2f);
        Assert.DoesNotContain(Game.Clones(), c => c.name == "enemyspawnparticle(Clone)");
    }

    [Fact]
    public void SoundObjectHidesItsTimeAfterEachShowing()
    {
        var gm = Game.Start();

        // The check runs twice to show that the object hides itself again each time it is switched
        // back on.
        for (int shown = 0; shown < 2; shown++)
        {
            gm.levelfailedsound.SetActive(true);
            Engine.Run(2.9f);
            Assert.True(gm.levelfailedsound.activeSelf);
            Engine.Run(0.2f);
            Assert.False(gm.levelfailedsound.activeSelf);
        }
    }

    [Fact]
    public void SpawnPointDrawsItsSphereWhereItStands()
    {
        Game.Start();

        // The call goes through the same command reader as standard input. Scene.Build places
        // point2 at (40, 0, 20).
        string drawn = Game.Output(() => Program.Execute("point2 OnDrawGizmos"));
        Assert.Equal("Gizmos.DrawSphere (40.0, 0.0, 20.0) radius 1 RGBA(0.000, 1.000, 0.000, 1.000)", drawn.Trim());
    }

    [Fact]
    public void CursorShowsOnlyWhileTheMouseIsOverTheFocusedWindow()
    {
        Game.Start();
        var focused = EditorWindow.focusedWindow;

        // When the mouse is over some other window, one frame is enough to hide the cursor. It
        // shows again once the mouse is back over the focused window.
        EditorWindow.mouseOverWindow = new EditorWindow();
        Engine.Run(Engine.Frame);
        Assert.False(focused.showCursor);
        EditorWindow.mouseOverWindow = focused;
        Engine.Run(Engine.Frame);
        Assert.True(focused.showCursor);
    }
}
