/*
 * Builds the scene that Engine.Load wakes once Build has finished. Build first gives each public
 * GameManager field an object named after it, found through reflection. It then fills in the
 * numbers, levels, start and spawn points, and enemy prefabs, and adds the character buttons,
 * UIManager and the discount menu. Fields named in setByCode are skipped by the loop: bl_MiniMap
 * is set later in Build, and nothing in Build sets the other three.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene as the engine would load it: plain objects named after the fields they fill, the
/// values an inspector would hold, and blank placeholders for art and sound. The robot, main camera
/// and HUD start on; the other forms, models and panels start off.
/// </summary>
public static class Scene
{
    public static void Load() => Engine.Load(Build);

    /// <summary>
    /// Each object stands on the y = 0 plane at (x, 0, z). Its active state is set last, after it
    /// has been parented.
    /// </summary>
    static GameObject Make(string name, bool active = true, GameObject parent = null, float x = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.position = new Vector3(x, 0, z);
        go.SetActive(active);
        return go;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Build()
    {
        var gm = Make("GameManager").AddComponent<GameManager>();
        gm.gameObject.AddComponent<DisableMouseEditorRFPS>();

        // Every GameManager field that the scene fills gets an object of its name.
        string[] on = { "bars", "player_Canvas", "mainCamera", "robotPlayer", "Levels", "playerPosition", "levelbar", "miniMap" };
        // These fields are not set by the loop. Build sets bl_MiniMap further down, and it leaves
        // activeLevel, activePlayer and levelStats unset.
        string[] setByCode = { "activeLevel", "activePlayer", "levelStats", "bl_MiniMap" };
        // A GameObject field gets an object that is active only if its name is in "on". A
        // Transform field gets a new active object. A field of a Component type gets an object
        // with that component, active unless the field is "warning". Fields of any other type,
        // such as arrays or numbers, are skipped here.
        foreach (var f in typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !setByCode.Contains(f.Name)))
        {
            if (f.FieldType == typeof(GameObject))
            {
                var go = Make(f.Name, on.Contains(f.Name));
                // Fields whose names start with "RobotTo" in any letter case also get an Animator.
                if (f.Name.StartsWith("RobotTo", StringComparison.OrdinalIgnoreCase)) go.AddComponent<Animator>();
                f.SetValue(gm, go);
            }
            else if (f.FieldType == typeof(Transform)) f.SetValue(gm, Make(f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(gm, Make(f.Name, f.Name != "warning").AddComponent(f.FieldType));
        }
        gm.playerHealth = 100;
        gm.totalXP = 250;
        // The first wave spawns this many enemies. EnemyTests checks its count against this value.
        gm.alwaysActiveEnemies = 3;
        gm.enemyCounter = 3;
        gm.advancedCounter1 = gm.advancedCounter2 = gm.advancedCounter3 = 2;
        gm.bl_MiniMap = gm.miniMap.AddComponent<bl_MiniMap>();
        // Four placeholder clips are made, named transform0 to transform3.
        gm.transformAudio = Enumerable.Range(0, 4).Select(i => Clip("transform" + i)).ToArray();
        // The text is parented under its panel, so switching the panel on or off does the same to
        // the text.
        gm.Levelinfopaneltext.transform.SetParent(gm.Levelinfopanel.transform);
        gm.Levelinfopaneltext.gameObject.AddComponent<AudioSource>();
        gm.messagetext.transform.SetParent(gm.messageprompt.transform);
        // The level bar starts on, so its TimerUI runs from the first frame and writes into this
        // Text.
        gm.levelbar.AddComponent<TimerUI>().timeText = gm.levelbar.AddComponent<Text>();
        // The clip plays each time the object comes on. The DisableObject switches it off again
        // after 3 seconds.
        gm.levelfailedsound.AddComponent<AudioSource>().clip = Clip("levelfailed");
        gm.levelfailedsound.AddComponent<DisableObject>().time = 3;
        // The dragon and the lion each get a DragonSound holding all three clips.
        foreach (var creature in new[] { gm.dragonplayer, gm.lionPlayer })
        {
            creature.AddComponent<AudioSource>();
            var sound = creature.AddComponent<DragonSound>();
            sound.dragonfly = Clip("dragonfly");
            sound.dragonroar = Clip("dragonroar");
            sound.lionroar = Clip("lionroar");
        }

        // Six inactive levels are made. Their times are 120, 150, 180, 210, 240 and 270 seconds.
        for (int i = 0; i < 6; i++) Make("Level" + (i + 1), false, gm.Levels).AddComponent<LevelStats>().time = 120 + 30 * i;
        // Three start points are made at x = 0, 10 and 20, all with z = 5.
        for (int i = 0; i < 3; i++) Make("start" + i, true, gm.playerPosition, 10 * i, 5);
        // Six spawn points are made at x = 40 and z = 0 to 50. For example, point2 stands at (40,
        // 0, 20).
        for (int i = 0; i < 6; i++) Make("point" + i, true, gm.spawnPoints.gameObject, 40, 10 * i).AddComponent<DrawGizmos>();
        gm.CarSpawnAi = new[] { Make("CarSpawnAi0", true, null, -30, 60), Make("CarSpawnAi1", true, null, 30, 60) };

        // Prefabs stay idle under an inactive holder while their clones run.
        var prefabs = Make("Prefabs", false);
        // Makes one enemy prefab under the inactive holder, with a SpawnLocation for the spawn
        // code to fill in.
        Transform Enemy(string name)
        {
            var enemy = Make(name, true, prefabs);
            enemy.AddComponent<SpawnLocation>();
            return enemy.transform;
        }
        gm.enemies = new[] { Enemy("RobotEnemy"), Enemy("TankEnemy"), Enemy("GunnerEnemy") };
        gm.Advancedmode_enemies_1 = new[] { Enemy("Advanced1A"), Enemy("Advanced1B") };
        gm.Advancedmode_enemies_2 = new[] { Enemy("Advanced2A"), Enemy("Advanced2B") };
        gm.Advancedmode_enemies_3 = new[] { Enemy("Advanced3A"), Enemy("Advanced3B") };
        gm.FlyingEnemy = new[] { Make("DroneEnemy", true, prefabs), Make("JetEnemy", true, prefabs) };
        // The spawn effect starts inactive anyway, because it is not in "on". Here it only joins
        // the other prefabs under the holder.
        gm.enemyspawnparticle.transform.SetParent(prefabs.transform);
        // Each clone of the effect removes itself 2 seconds after it is made.
        gm.enemyspawnparticle.AddComponent<DestroyAfterSpecificTime>().time = 2;

        var buttons = gm.generalUI.gameObject.AddComponent<CharacterBtns>();
        gm.transformBtn = new[] { "robottotank_Car", "robottojet_Heli", "robottolion_Dragon" }.Select(name => Make(name, true, gm.generalUI.gameObject)).ToArray();
        foreach (var button in gm.transformBtn)
        {
            button.AddComponent<Image>();
            // The lookup uses each button's name, so CharacterBtns needs public fields with
            // exactly these three names. Otherwise GetField returns null and SetValue throws.
            typeof(CharacterBtns).GetField(button.name).SetValue(buttons, button);
        }
        // Each Sprite field of CharacterBtns gets a placeholder sprite named after the field.
        foreach (var f in typeof(CharacterBtns).GetFields().Where(f => f.FieldType == typeof(Sprite)))
            f.SetValue(buttons, new Sprite { name = f.Name });

        var ui = Make("UIManager").AddComponent<UIManager>();
        ui.missileLaunch = Make("missileLaunch");
        ui.levelFailedPanel = Make("levelFailedPanel", false);
        // The points text starts at "0". When the failed panel first appears, its counter
        // therefore counts up from 0.
        ui.pointsText = Make("points", true, ui.levelFailedPanel).AddComponent<Text>();
        ui.pointsText.text = "0";
        ui.pointsText.gameObject.AddComponent<AudioSource>();
        ui.pointsText.gameObject.AddComponent<CounnterEffect>();

        var menu = Make("discountMenu").AddComponent<DiscountpanelShow>();
        // The discount panel starts off, as a child of the menu object.
        menu.discountPanel = Make("discountPanel", false, menu.gameObject);
    }
}
