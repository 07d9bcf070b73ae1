/*
 * For each saved vehicle set, the robot changes into every form of the set and back, and the test
 * checks the active objects, the minimap target, the end positions, and the animator triggers and
 * one-shot sounds printed along the way. A second test checks the transform buttons' sprites for
 * the same sets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TransformTests
{
    // Each form with the model that plays its animation, its camera and its HUD.
    static readonly string[][] Forms =
    {
        new[] { "tankRobotPlayer", "robotTotank", "tankRobotController", "tank_Canvas" },
        new[] { "carPlayer", "RobotToCar", "rcc_Camera", "rcc_Canvas" },
        new[] { "jetPlayer", "RobotToJet", "jetCamera", "jet_Canvas" },
        new[] { "heliplayer", "RobotToHeli", "heliCamera", "heli_canvas" },
        new[] { "spaceshipPlayer", "RobotTospaceship", "spaceshipcamera", "spaceshipCanvas" },
        new[] { "lionPlayer", "RobotToLion", "lion_Camera", "lion_canvas" },
        new[] { "dragonplayer", "RobotToDragon", "dragonCamera", "dragon_canvas" },
        new[] { "rhinoPlayer", "RobotToRhino", "rhinocamera", "rhinoCanvas" },
    };

    [Theory]
    [InlineData(0, 0, "tankRobotPlayer jetPlayer lionPlayer", "robotTotank Fwd,robotTotank Rev,transform0,RobotToJet Fwd,transform1,RobotToJet Rev,transform2,RobotToLion Fwd,transform3,RobotToLion Rev")]
    [InlineData(1, 0, "carPlayer heliplayer dragonplayer", "")]
    [InlineData(2, 0, "tankRobotPlayer spaceshipPlayer rhinoPlayer", "robotTotank Fwd,robotTotank Rev")]
    [InlineData(0, 1, "tankRobotPlayer spaceshipPlayer rhinoPlayer", "robotTotank Fwd,robotTotank Rev")]
    public void RobotTurnsIntoEachFormOfItsSetAndBack(int vehicle, int level, string formNames, string played)
    {
        var gm = Game.Start(("VehicleIndex", vehicle), ("CurrentLevel", level));
        var log = "";
        // Form i of the set goes with button 2*i to change into it and 2*i+1 to change back.
        foreach (var (name, i) in formNames.Split(' ').Select((name, i) => (name, i)))
        {
            var parts = Forms.First(f => f[0] == name).Select(Game.Field).ToArray();
            var (form, model) = (parts[0], parts[1]);

            // The model moves while its animation plays; the form takes its final pose.
            log += Game.Output(() =>
            {
                gm.Transformation(2 * i);
                Engine.Run(1);
                Assert.True(gm.isTransforming);
                // Moving the model one second into the run lets the check below show that the form
                // takes the model's final position.
                model.transform.position = new Vector3(3, 0, 9 + i);
                // Four seconds in all is enough for isTransforming to clear.
                Engine.Run(3);
            });
            Assert.False(gm.isTransforming);
            // The parts other than the model are the form, its camera and its HUD.
            Assert.All(parts.Where(p => p != model), p => Assert.True(p.activeSelf));
            Assert.False(model.activeSelf);
            Assert.False(gm.robotPlayer.activeSelf);
            Assert.Same(form, gm.activePlayer);
            Assert.Same(form, gm.bl_MiniMap.m_Target);
            Assert.Equal(model.transform.position, form.transform.position);

            log += Game.Output(() =>
            {
                gm.Transformation(2 * i + 1);
                Engine.Run(1);
                // A different position on the way back shows that the robot likewise takes the
                // model's final pose.
                model.transform.position = new Vector3(-3, 0, i);
                Engine.Run(3);
            });
            Assert.False(gm.isTransforming);
            Assert.False(form.activeSelf);
            Assert.True(gm.robotPlayer.activeSelf && gm.mainCamera.activeSelf && gm.player_Canvas.activeSelf && gm.generalUI.gameObject.activeSelf);
            Assert.Same(gm.robotPlayer, gm.bl_MiniMap.m_Target);
            Assert.Equal(model.transform.position, gm.robotPlayer.transform.position);
        }
        // Animator lines keep the text after "Animator.SetTrigger " and sound lines keep their
        // second word, so "Animator.SetTrigger robotTotank Fwd" gives "robotTotank Fwd" and
        // "AudioSource.PlayOneShot transform0" gives "transform0"; the second data row expects
        // nothing at all.
        var heard = log.Split('\n').Where(l => l.StartsWith("Animator") || l.StartsWith("AudioSource.PlayOneShot"))
            .Select(l => l.StartsWith("Animator") ? l.Substring("Animator.SetTrigger ".Length) : l.Split(' ')[1]);
        Assert.Equal(played, string.Join(",", heard));
    }

    [Theory]
    [InlineData(0, 0, "tanktransform jetransform liontransform")]
    [InlineData(1, 0, "cartransform helitransform dragontransform")]
    [InlineData(2, 0, "tanktransform spacetransform rhinotransform")]
    [InlineData(1, 1, "tanktransform spacetransform rhinotransform")]
    public void TransformButtonsShowTheSpritesOfTheSavedSet(int vehicle, int level, string sprites)
    {
        var gm = Game.Start(("VehicleIndex", vehicle), ("CurrentLevel", level));

        // Sprite names are joined in button order; vehicle 1 at level 1 yields the same set as
        // vehicle 2 at level 0.
        Assert.Equal(sprites, string.Join(" ", gm.transformBtn.Select(b => b.GetComponent<Image>().sprite.name)));
    }
}
