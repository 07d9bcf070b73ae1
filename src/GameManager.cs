/*
 * Runs one play session in which a robot player can turn into other forms while enemies spawn
 * around it. Awake reads the mode, level and vehicle choice from PlayerPrefs and shows the robot.
 * Start sizes the spawn arrays and calls StartLevel, which activates the level child, places the
 * player and, depending on the mode, switches into a fixed form or schedules enemy spawning.
 * Transformation hides the current form and shows an intermediate object for a few seconds; the
 * Conversion coroutine then moves the target form to that object's pose and turns on its camera
 * and canvas. Health, the objective typer and short prompts drive the shared UI fields, and
 * everything is exposed through the static instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so it stays null until a GameManager has woken, and each Awake overwrites
    /// it with its own object.
    /// </summary>
    public static GameManager instance;

    public GameObject bars;

    public Transform generalUI;
    [Space(5)]
    [Header("Canvas")]
    public GameObject player_Canvas;
    public GameObject tank_Canvas;
    public GameObject jet_Canvas;
    public GameObject lion_canvas;
    public GameObject rcc_Canvas;
    public GameObject heli_canvas;
    public GameObject dragon_canvas;
    public GameObject MacRobotCanvas;
    public GameObject spaceshipCanvas;
    public GameObject rhinoCanvas;


    [Space(5)]
    [Header("Camera")]
    public GameObject mainCamera;
    public GameObject jetCamera;
    public GameObject lion_Camera;
    public GameObject rcc_Camera;
    public GameObject heliCamera;
    public GameObject dragonCamera;
    public GameObject spaceshipcamera;
    public GameObject rhinocamera;
    [Space(5)]
    [Header("Player")]

    public GameObject robotPlayer;
    public GameObject jetPlayer;
    public GameObject lionPlayer;
    public GameObject tankRobotPlayer;
    public GameObject tankRobotController;
    public GameObject carPlayer;
    public GameObject heliplayer;
    public GameObject dragonplayer;
    public GameObject spaceshipPlayer;
    public GameObject rhinoPlayer;



    [Space(5)]
    [Header("Transformation")]
    public GameObject robotTotank;
    public GameObject RobotToJet;
    public GameObject RobotToLion;
    public GameObject RobotToRhino;
    public GameObject RobotToCar;
    public GameObject RobotToHeli;
    public GameObject RobotToDragon;
    public GameObject RobotTospaceship;

    public GameObject Levels;
    /// <summary>
    /// SpawnEnemyOnce compares this against alwaysActiveEnemies, and no method in this class
    /// changes it.
    /// </summary>
    [HideInInspector] public int num = 0;
    public GameObject activeLevel;
    public GameObject activePlayer;
    public GameObject playerPosition;
    /// <summary>
    /// Taken from the active level in StartLevel; only its time field is read here, as the
    /// countdown length.
    /// </summary>
    public LevelStats levelStats;
    public int totalXP=0;

    [Space(5)]
    [Header("Complete/Failed Sound")]
    [SerializeField]
    public GameObject levelcompletesound;
    public GameObject levelfailedsound;

    [Space(5)]
    [Header("Info Panel")]
    [SerializeField]
    public GameObject Levelinfopanel;
    public Text Levelinfopaneltext;


    [HideInInspector] public int player_num;
    /// <summary>
    /// mode is the saved "mode" value. Values 0 to 3 pick which saved level key Awake reads; 1
    /// starts as the tank, 2 starts in an air form, 3 uses the advanced enemy arrays, and 4 is free
    /// mode on the first level child.
    /// </summary>
    int mode;
    /// <summary>
    /// Zero-based index of a child of Levels; the label shows it plus one. In mode 4 Awake never
    /// loads it, so it keeps its Inspector value.
    /// </summary>
    public int levelNo;
    /// <summary>
    /// advanced selects one of the three advanced enemy arrays in mode 3. airmode selects heli (0),
    /// jet (1) or spaceship (2) when mode 2 starts.
    /// </summary>
    int advanced, airmode;
    public Slider HealthSlider;
    public Image healthbar;
    /// <summary>
    /// Health runs on a 0-to-100 scale, because the bar fill is playerHealth / 100.
    /// </summary>
    public float playerHealth;
    public bool gameOver = false;
    /// <summary>
    /// True from the start of Transformation until Conversion finishes its wait and steps.
    /// </summary>
    public bool isTransforming;
    public bool isDragonFly;
    public GameObject levelbar;
    public GameObject freemodebar;
    public GameObject[] transformBtn;
    public GameObject enemyspawnparticle;
    /// <summary>
    /// True while the player is in the jet, heli, spaceship or dragon form, and it makes
    /// SpawnRobotEnemy return without spawning.
    /// </summary>
    bool isFlying;

    //Spawn System

    public float targetTime;
    /// <summary>
    /// Spawn point indices held by SpawnEnemy, one per slot, with -1 marking a free slot.
    /// </summary>
    public int[] randomPoints;
    /// <summary>
    /// How many enemies the first SpawnEnemy call places; every later call sets it to 1.
    /// </summary>
    public int alwaysActiveEnemies;
    /// <summary>
    /// Exclusive upper bound for picking an index into enemies, so it must lie between 1 and
    /// enemies.Length. The three advanced counters below bound the three advanced arrays the same
    /// way.
    /// </summary>
    public int enemyCounter;
    public int advancedCounter1, advancedCounter2, advancedCounter3;
    int randomEnemy, advancedEnemy, advancedEnemy2, advancedEnemy3;
    int spawnCounter;
    [HideInInspector] public bool spOnce;
    public Transform spawnPoints;
    /// <summary>
    /// Filled by SpawnEnemy at the same slot as randomPoints, and by SpawnEnemyOnce at the slot of
    /// the enemy type index.
    /// </summary>
    public Transform[] spawnedEnemy;
    public Transform[] enemies;
    public Transform[] Advancedmode_enemies_1;
    public Transform[] Advancedmode_enemies_2;
    public Transform[] Advancedmode_enemies_3;

    public GameObject[] FlyingEnemy;
    public GameObject[] CarSpawnAi;

    public GameObject miniMap;
    public bl_MiniMap bl_MiniMap;
    public Text messagetext;
    public GameObject messageprompt;
    public Text levelnotext;

    public AudioClip[] transformAudio;
    public AudioSource myAudio;

    /// <summary>
    /// Saved "VehicleIndex": 0 gives the tank, jet and lion routes, 1 gives car, heli and dragon,
    /// and any other value gives tank, spaceship and rhino.
    /// </summary>
    int robotselection;
    private void Awake()
    {
        instance = this;
        mode = PlayerPrefs.GetInt("mode");
        robotselection = PlayerPrefs.GetInt("VehicleIndex");



        // Each mode reads its own saved level key, so progress in one mode doesn't move another.
        // Mode 4 matches none of these branches.
        if (mode == 0)
        {
            levelNo = PlayerPrefs.GetInt("CurrentLevel");
        }
        if (mode == 1)
        {
            levelNo = PlayerPrefs.GetInt("CurrentLevel_tankMode");
        }
        if (mode == 2)
        {
            levelNo = PlayerPrefs.GetInt("CurrentLevel_Air");
            airmode = PlayerPrefs.GetInt("air");
        }
        else if (mode == 3)
        {
            levelNo = PlayerPrefs.GetInt("CurrentLevel_Advanced");
            advanced = PlayerPrefs.GetInt("advanced");
        }
        // Level index 1 forces the tank, spaceship and rhino set whatever vehicle was saved; for
        // example, a saved 1 becomes 2 for this session.
        if (levelNo == 1)
        {
            robotselection = 2;
        }
        // Every session starts as the robot with the main camera. The robot is turned off with the
        // other three and then back on, which leaves it as the only one of the four active.
        robotPlayer.SetActive(false);
        dragonplayer.SetActive(false);
        carPlayer.SetActive(false);
        lionPlayer.SetActive(false);
        activePlayer = robotPlayer;
        robotPlayer.SetActive(true);
        mainCamera.SetActive(true);
        AudioListener.volume = 1;
        int Removeads = PlayerPrefs.GetInt("RemoveAds");
    }
    void Start()
    {
        // Both arrays are sized once from the Inspector value. Later code that shrinks
        // alwaysActiveEnemies to 1 leaves their length unchanged. randomPoints starts at -1, a
        // point that does not exist, so every spawn point is free at first.
        randomPoints = new int[alwaysActiveEnemies];
        System.Array.Fill(randomPoints, -1);
        spawnedEnemy = new Transform[alwaysActiveEnemies];

        // These are switched on before StartLevel, which hides player_Canvas again when mode 1 or
        // 2 jumps straight into a fixed form.
        generalUI.gameObject.SetActive(true);
        player_Canvas.SetActive(true);
        bars.SetActive(true);
        StartLevel();

    }
    public void StartLevel()
    {
        // For example, levelNo 0 shows "LEVEL: 1".
        if (mode != 4)
        {
            levelnotext.text = "LEVEL: " + (levelNo + 1);
        }
        else
        {
            levelnotext.text = "FREE MODE ";
        }
        // Free mode always uses the first child of Levels. Other modes use child levelNo, so
        // Levels needs more than levelNo children.
        if (mode == 4)
        {
            activeLevel = Levels.transform.GetChild(0).gameObject;
            activeLevel.SetActive(true);
        }
        else
        {
            activeLevel = Levels.transform.GetChild(levelNo).gameObject;
            activeLevel.SetActive(true);
        }
        activeLevel.SetActive(true);
        // The level object must carry a LevelStats; its time becomes the countdown handed to
        // TimerUI below.
        levelStats = activeLevel.GetComponent<LevelStats>();
        targetTime = levelStats.time;

        // Runs while activePlayer is still the robot from Awake. The later switch to a fixed form
        // for modes 1 and 2 places neither the tank nor the air form at the chosen point.
        SP_Player();
        UIManager.instance.ShowLevelPoints();
        // For example, 100 health fills the bar and 40 gives a fill of 0.4.
        healthbar.fillAmount = playerHealth / 100;
        TimerUI.instance.myTime = targetTime;

        // From level index 5 onward, enemies spawn 2 seconds after start without waiting for
        // HideInfoPanel. Lower levels rely on HideInfoPanel to start spawning. As there, mode 2
        // gets flying enemies at CarSpawnAi points and all other modes ground enemies.
        if (levelNo >= 5)
        {
            UIManager.instance.MissileLaunch(false);
            AudioListener.volume = 1f;
            Invoke(mode != 2 ? "SpawnEnemy" : "SpawnEnemyCarAi", 2f);
        }
        // Modes 1 and 2 switch straight into a fixed form with the transform buttons hidden; modes
        // 0 and 3 stay as the robot and rely on the spawn paths above.
        switch (mode)
        {
            case 0:


                break;

            case 1:
                TankMode();
                break;

            case 2:
                // Any airmode other than 0, 1 or 2 leaves mode 2 as the robot.
                if (airmode == 0)
                {
                    HeliMode();
                }
                if (airmode == 1)
                {
                    JetMode();
                }
                if (airmode == 2)
                {
                    SpaceShuttleMode();
                }

                break;

            case 3:
                break;

            // Free mode spawns 2 seconds in without waiting for the info panel, and it shows the
            // free-mode bar in place of the level bar.
            case 4:
                levelbar.SetActive(false);
                freemodebar.SetActive(true);
                Invoke("SpawnEnemy", 2f);
                break;
        }

    }
    /// <summary>
    /// Picks a random child of playerPosition and copies its position and rotation to activePlayer.
    /// The int overload excludes the max, so every child can be picked. playerPosition needs at
    /// least one child, because GetChild(0) on an empty transform fails.
    /// </summary>
    public void SP_Player()
    {
        int randmPointNum = UnityEngine.Random.Range(0, playerPosition.transform.childCount);
        activePlayer.transform.position = playerPosition.transform.GetChild(randmPointNum).position;
        activePlayer.transform.rotation = playerPosition.transform.GetChild(randmPointNum).rotation;
    }
    /// <summary>
    /// Keeps the lose path in ReducePlayerHealth from running more than once.
    /// </summary>
    bool deadOnce = true;
    /// <summary>
    /// True until the first SpawnEnemy call, which alone uses the full Inspector count.
    /// </summary>
    bool spawnOnce = true;
    /// <summary>
    /// Scheduled 2 seconds after each hit by ReducePlayerHealth.
    /// </summary>
    void StopWarning()
    {
        warning.gameObject.SetActive(false);
    }
    /// <summary>
    /// Places alwaysActiveEnemies enemies at distinct free spawn points, choosing the enemy array
    /// by mode and, in mode 3, by advanced.
    /// </summary>
    public void SpawnEnemy()
    {
        if (spawnOnce)
        {
            spawnOnce = false;
        }
        else
        {
            // Every later call places one enemy, which only fits if the Start length is at least
            // 1. For example, with 3 the first call records points 4, 1 and 7. The next call draws
            // until it finds a point outside {4, 1, 7}, say 2, and writes it into slot 0. The held
            // set becomes {2, 1, 7}, so point 4 can be drawn again.
            alwaysActiveEnemies = 1;
        }
        int Count = 0;
        while (Count < alwaysActiveEnemies)
        {
            // Random.Range with int arguments excludes the upper bound, so every child of
            // spawnPoints can be chosen as a spawn point.
            int spawnRand = UnityEngine.Random.Range(0, spawnPoints.childCount);

            // A point already recorded in randomPoints is rejected and the loop draws again. The
            // loop only ends once alwaysActiveEnemies distinct points are found, so spawnPoints
            // needs at least alwaysActiveEnemies children or this never returns.
            if (CheckSpawnRand(spawnRand))
            {
                // The type is rolled after each spawn, so the first enemy of a call uses the type
                // left from the previous roll: 0 at the very first call, or whatever
                // SpawnEnemyOnce last rolled.
                if (mode == 0 || mode == 1 || mode == 4)
                {
                    // Recording the point before spawning lets CheckSpawnRand reject it for the
                    // rest of this call.
                    randomPoints[Count] = spawnRand;
                    spawnedEnemy[Count] = Instantiate(enemies[randomEnemy], spawnPoints.GetChild(spawnRand).position, spawnPoints.GetChild(spawnRand).rotation);
                    // Passes the occupied point index to the enemy's SpawnLocation, so every
                    // prefab in these arrays needs that component.
                    spawnedEnemy[Count].GetComponent<SpawnLocation>().SetIndex(spawnRand);
                    Count += 1;
                    // Range(0, enemyCounter) yields 0 to enemyCounter - 1 for the next spawn.
                    randomEnemy = UnityEngine.Random.Range(0, enemyCounter);
                }
                else if (mode == 3)
                {
                    // advanced values 0, 1 and 2 map to the three advanced arrays, each with its
                    // own counter for the next roll. Only one branch can match in a pass.
                    if (advanced == 0)
                    {
                        randomPoints[Count] = spawnRand;
                        spawnedEnemy[Count] = Instantiate(Advancedmode_enemies_1[randomEnemy], spawnPoints.GetChild(spawnRand).position, spawnPoints.GetChild(spawnRand).rotation);
                        spawnedEnemy[Count].GetComponent<SpawnLocation>().SetIndex(spawnRand);
                        Count += 1;
                        randomEnemy = UnityEngine.Random.Range(0, advancedCounter1);
                    }
                    if (advanced == 1)
                    {
                        randomPoints[Count] = spawnRand;
                        spawnedEnemy[Count] = Instantiate(Advancedmode_enemies_2[randomEnemy], spawnPoints.GetChild(spawnRand).position, spawnPoints.GetChild(spawnRand).rotation);
                        spawnedEnemy[Count].GetComponent<SpawnLocation>().SetIndex(spawnRand);
                        Count += 1;
                        randomEnemy = UnityEngine.Random.Range(0, advancedCounter2);
                    }
                    if (advanced == 2)
                    {
                        randomPoints[Count] = spawnRand;
                        spawnedEnemy[Count] = Instantiate(Advancedmode_enemies_3[randomEnemy], spawnPoints.GetChild(spawnRand).position, spawnPoints.GetChild(spawnRand).rotation);
                        spawnedEnemy[Count].GetComponent<SpawnLocation>().SetIndex(spawnRand);
                        Count += 1;
                        randomEnemy = UnityEngine.Random.Range(0, advancedCounter3);
                    }
                }
            }
        }
    }
    public void SpawnEnemyOnce(int spawnValue)
    {
        // spOnce shuts this method after its first call. It is public, so only a caller that
        // resets it can get another spawn here.
        if (!spOnce)
        {
            // spawnCounter picks one point for this call, from every child of spawnPoints.
            spawnCounter = UnityEngine.Random.Range(0, spawnPoints.childCount);
            // All four type indices are rolled on each call, but only the one that matches the
            // mode and advanced is used.
            randomEnemy = UnityEngine.Random.Range(0, enemyCounter);
            advancedEnemy = UnityEngine.Random.Range(0, advancedCounter1);
            advancedEnemy2 = UnityEngine.Random.Range(0, advancedCounter2);
            advancedEnemy3 = UnityEngine.Random.Range(0, advancedCounter3);

            // Spawns at most one enemy, and only while num is below alwaysActiveEnemies. It
            // neither checks nor records randomPoints, so its point can be one that SpawnEnemy
            // holds. The instance is stored at the slot of its type index, so that index must be
            // below spawnedEnemy's length.
            if (mode == 0 || mode == 1 || mode == 4)
            {
                if (num < alwaysActiveEnemies)
                {
                    spawnedEnemy[randomEnemy] = Instantiate(enemies[randomEnemy], spawnPoints.GetChild(spawnCounter).position, spawnPoints.GetChild(spawnCounter).rotation);
                    spawnedEnemy[randomEnemy].GetComponent<SpawnLocation>().SetIndex(spawnCounter);
                    spawnCounter += 1;
                }
            }
            else if (mode == 3)
            {
                if (num < alwaysActiveEnemies)
                {
                    if (advanced == 0)
                    {
                        spawnedEnemy[advancedEnemy] = Instantiate(Advancedmode_enemies_1[advancedEnemy], spawnPoints.GetChild(spawnCounter).position, spawnPoints.GetChild(spawnCounter).rotation);
                        spawnedEnemy[advancedEnemy].GetComponent<SpawnLocation>().SetIndex(spawnCounter);
                    }
                    if (advanced == 1)
                    {
                        spawnedEnemy[advancedEnemy2] = Instantiate(Advancedmode_enemies_2[advancedEnemy2], spawnPoints.GetChild(spawnCounter).position, spawnPoints.GetChild(spawnCounter).rotation);
                        spawnedEnemy[advancedEnemy2].GetComponent<SpawnLocation>().SetIndex(spawnCounter);
                    }
                    if (advanced == 2)
                    {
                        spawnedEnemy[advancedEnemy3] = Instantiate(Advancedmode_enemies_3[advancedEnemy3], spawnPoints.GetChild(spawnCounter).position, spawnPoints.GetChild(spawnCounter).rotation);
                        spawnedEnemy[advancedEnemy3].GetComponent<SpawnLocation>().SetIndex(spawnCounter);
                    }
                    spawnCounter += 1;
                }
            }
        }
        // Set even when nothing spawned, for example when num had already reached
        // alwaysActiveEnemies.
        spOnce = true;
    }

    /// <summary>
    /// Returns true only when randspawn is in no slot of randomPoints. The scan covers the whole
    /// array, so slots past the current alwaysActiveEnemies still block their points. A free slot
    /// holds -1, which never equals a child index.
    /// </summary>
    public bool CheckSpawnRand(int randspawn)
    {
        for (int i = 0; i < randomPoints.Length; i++)
        {
            if (randspawn == randomPoints[i])
            {
                return false;
            }
        }
        return true;
    }

    public void ReducePlayerHealth(float damage)
    {
        // Each hit schedules its own StopWarning and earlier ones are not cancelled. Under
        // repeated hits the warning can therefore hide 2 seconds after an earlier hit while damage
        // keeps arriving.
        Invoke("StopWarning", 2f);
        // For example, 100 health and 30 damage give 70 and a fill of 0.7. Health can drop below
        // zero, while Unity clamps fillAmount to the range 0 to 1.
        playerHealth -= damage;
        warning.gameObject.SetActive(true);
        healthbar.fillAmount = playerHealth / 100;
        // deadOnce makes this run once even as later hits keep health at or below zero;
        // UIManager's LoseDelay runs 2.5 seconds later.
        if (playerHealth <= 0 && deadOnce)
        {
            deadOnce = false;
            gameOver = true;
            UIManager.instance.Invoke("LoseDelay", 2.5f);
        }
    }


    public Image warning;

    public void Transformation(int player)
    {
        // Codes: 0 turns the robot into its vehicle form and 1 turns it back, 2 gives the air form
        // and 3 turns back, 4 gives the animal form and 5 turns back; robotselection picks the
        // actual form. Conversion reads player_num after its wait, so a second call during the
        // wait changes which finishing steps run.
        player_num = player;

        // Kept hidden until Conversion ends, which keeps the buttons out of reach during the wait.
        generalUI.gameObject.SetActive(false);
        if (player == 0) //player selection
        {
            if (robotselection != 1)
            {
                isTransforming = true;
                // Each forward route places the intermediate object at the current form's pose and
                // hides that form with its camera and canvas. It then points activePlayer and the
                // minimap at the target form before that form is active.
                robotTotank.transform.position = robotPlayer.transform.position;
                robotTotank.transform.rotation = robotPlayer.transform.rotation;
                robotPlayer.SetActive(false);
                player_Canvas.SetActive(false);
                mainCamera.SetActive(false);
                robotTotank.SetActive(true);
                // "Fwd" plays the change; the matching return route triggers "Rev" on the same
                // Animator.
                robotTotank.GetComponent<Animator>().SetTrigger("Fwd");
                activePlayer = tankRobotPlayer;
                bl_MiniMap.m_Target = activePlayer;
                // Wait lengths differ by route: tank 3 s, jet 2.5 s, lion 3.5 s forward and 2.5 s
                // back, and every other route 1.5 s.
                StartCoroutine(Conversion(3f));

            }
            else
            {
                isTransforming = true;
                RobotToCar.transform.position = robotPlayer.transform.position;
                RobotToCar.transform.rotation = robotPlayer.transform.rotation;
                robotPlayer.SetActive(false);
                player_Canvas.SetActive(false);
                mainCamera.SetActive(false);
                RobotToCar.SetActive(true);
                activePlayer = carPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));

            }

        }

        if (player == 1)
        {
            if (robotselection != 1)
            {
                isTransforming = true;
                robotTotank.transform.position = tankRobotPlayer.transform.position;
                robotTotank.transform.rotation = tankRobotPlayer.transform.rotation;
                tankRobotPlayer.SetActive(false);
                // The tank has a separate controller object that is turned off and on together
                // with it.
                tankRobotController.SetActive(false);
                tank_Canvas.SetActive(false);
                robotTotank.SetActive(true);
                robotTotank.GetComponent<Animator>().SetTrigger("Rev");
                activePlayer = robotPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(3f));

            }
            else
            {
                isTransforming = true;
                RobotToCar.transform.position = carPlayer.transform.position;
                RobotToCar.transform.rotation = carPlayer.transform.rotation;
                carPlayer.SetActive(false);
                rcc_Camera.SetActive(false);
                rcc_Canvas.SetActive(false);
                RobotToCar.SetActive(true);
                activePlayer = robotPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));

            }
        }
        if (player == 2)
        {
            // isFlying set to true makes SpawnRobotEnemy skip its spawns while the player is in a
            // flying form.
            isFlying = true;
            if (robotselection == 0)
            {
                // transformAudio entries 0 to 3 go with jet forward, jet back, lion forward and
                // lion back. Only robotselection 0 plays any of them, and that route needs all
                // four entries.
                myAudio.PlayOneShot(transformAudio[0]);

                isTransforming = true;
                RobotToJet.transform.position = robotPlayer.transform.position;
                RobotToJet.transform.rotation = robotPlayer.transform.rotation;
                robotPlayer.SetActive(false);
                player_Canvas.SetActive(false);
                mainCamera.SetActive(false);
                RobotToJet.SetActive(true);
                RobotToJet.GetComponent<Animator>().SetTrigger("Fwd");
                activePlayer = jetPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(2.5f));

            }
            else if (robotselection == 1)
            {

                isTransforming = true;
                RobotToHeli.transform.position = robotPlayer.transform.position;
                RobotToHeli.transform.rotation = robotPlayer.transform.rotation;
                robotPlayer.SetActive(false);
                player_Canvas.SetActive(false);
                mainCamera.SetActive(false);
                RobotToHeli.SetActive(true);
                activePlayer = heliplayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));

            }
            else
            {
                isTransforming = true;

                RobotTospaceship.transform.position = robotPlayer.transform.position;
                RobotTospaceship.transform.rotation = robotPlayer.transform.rotation;
                robotPlayer.SetActive(false);
                player_Canvas.SetActive(false);
                mainCamera.SetActive(false);
                RobotTospaceship.SetActive(true);
                activePlayer = spaceshipPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));

            }
        }
        if (player == 3)
        {
            // Every return route from an air form clears isFlying.
            isFlying = false;
            if (robotselection == 0)
            {
                myAudio.PlayOneShot(transformAudio[1]);

                isTransforming = true;
                // Return routes start the intermediate object at the vehicle's pose, so the robot
                // reappears where the vehicle was.
                RobotToJet.transform.position = jetPlayer.transform.position;
                RobotToJet.transform.rotation = jetPlayer.transform.rotation;
                jetPlayer.SetActive(false);

                RobotToJet.SetActive(true);
                RobotToJet.GetComponent<Animator>().SetTrigger("Rev");
                activePlayer = robotPlayer;
                jetCamera.SetActive(false);
                jet_Canvas.SetActive(false);
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(2.5f));

            }
            else if (robotselection == 1)
            {

                isTransforming = true;
                RobotToHeli.transform.position = heliplayer.transform.position;
                RobotToHeli.transform.rotation = heliplayer.transform.rotation;
                heliplayer.SetActive(false);

                RobotToHeli.SetActive(true);
                activePlayer = robotPlayer;
                heliCamera.SetActive(false);
                heli_canvas.SetActive(false);
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));

            }
            else
            {
                isTransforming = true;

                RobotTospaceship.transform.position = spaceshipPlayer.transform.position;
                RobotTospaceship.transform.rotation = spaceshipPlayer.transform.rotation;
                spaceshipPlayer.SetActive(false);

                RobotTospaceship.SetActive(true);
                activePlayer = robotPlayer;
                spaceshipcamera.SetActive(false);
                spaceshipCanvas.SetActive(false);
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));

            }
        }
        if (player == 4)
        {
            if (robotselection == 0)
            {
                myAudio.PlayOneShot(transformAudio[2]);

                isTransforming = true;
                RobotToLion.transform.position = robotPlayer.transform.position;
                RobotToLion.transform.rotation = robotPlayer.transform.rotation;
                robotPlayer.SetActive(false);
                player_Canvas.SetActive(false);
                mainCamera.SetActive(false);
                RobotToLion.SetActive(true);
                RobotToLion.GetComponent<Animator>().SetTrigger("Fwd");
                activePlayer = lionPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(3.5f));

            }
            else if (robotselection == 1)
            {
              
                // The dragon is the only ground-pair form that sets isFlying.
                isFlying = true;
                isTransforming = true;
                RobotToDragon.transform.position = robotPlayer.transform.position;
                RobotToDragon.transform.rotation = robotPlayer.transform.rotation;
                robotPlayer.SetActive(false);
                player_Canvas.SetActive(false);
                mainCamera.SetActive(false);
                RobotToDragon.SetActive(true);
                activePlayer = dragonplayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));

            }
            else
            {
                isTransforming = true;
                RobotToRhino.transform.position = robotPlayer.transform.position;
                RobotToRhino.transform.rotation = robotPlayer.transform.rotation;
                robotPlayer.SetActive(false);
                player_Canvas.SetActive(false);
                mainCamera.SetActive(false);
                RobotToRhino.SetActive(true);
                activePlayer = rhinoPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));

            }
        }
        if (player == 5)
        {
            if (robotselection == 0)
            {
                myAudio.PlayOneShot(transformAudio[3]);

                isTransforming = true;
                RobotToLion.transform.position = lionPlayer.transform.position;
                RobotToLion.transform.rotation = lionPlayer.transform.rotation;
                lionPlayer.SetActive(false);
                lion_canvas.SetActive(false);
                lion_Camera.SetActive(false);

                RobotToLion.SetActive(true);
                RobotToLion.GetComponent<Animator>().SetTrigger("Rev");

                activePlayer = robotPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(2.5f));

            }
            else if (robotselection == 1)
            {
                isTransforming = true;
                // Leaving the dragon clears both isDragonFly and isFlying; the rhino return below
                // clears isDragonFly only.
                isDragonFly = false;
                isFlying = false;
                RobotToDragon.transform.position = dragonplayer.transform.position;
                RobotToDragon.transform.rotation = dragonplayer.transform.rotation;
                dragonplayer.SetActive(false);
                dragonCamera.SetActive(false);
                dragon_canvas.SetActive(false);
                RobotToDragon.SetActive(true);
                activePlayer = robotPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));
             
            }
            else
            {
                isTransforming = true;
                isDragonFly = false;
                RobotToRhino.transform.position = rhinoPlayer.transform.position;
                RobotToRhino.transform.rotation = rhinoPlayer.transform.rotation;
                rhinoPlayer.SetActive(false);
                rhinocamera.SetActive(false);
                rhinoCanvas.SetActive(false);
                RobotToRhino.SetActive(true);
                activePlayer = robotPlayer;
                bl_MiniMap.m_Target = activePlayer;
                StartCoroutine(Conversion(1.5f));

            }
        }


    }
    /// <summary>
    /// After the wait, moves the target form to the intermediate object's pose at that moment,
    /// hides the intermediate and turns on the target with its camera and canvas where it has them.
    /// The branches mirror Transformation's choice by player_num and robotselection.
    /// </summary>
    IEnumerator Conversion(float time)
    {
        yield return new WaitForSeconds(time);
        if (player_num == 0) //player selection
        {
            if (robotselection != 1)
            {
                tankRobotPlayer.transform.position = robotTotank.transform.position;
                tankRobotPlayer.transform.rotation = robotTotank.transform.rotation;
                robotTotank.gameObject.SetActive(false);
                tankRobotPlayer.SetActive(true);
                tankRobotController.SetActive(true);
                tank_Canvas.SetActive(true);

            }
            else
            {
                carPlayer.transform.position = RobotToCar.transform.position;
                carPlayer.transform.rotation = RobotToCar.transform.rotation;
                RobotToCar.gameObject.SetActive(false);
                carPlayer.SetActive(true);
                rcc_Camera.SetActive(true);
                rcc_Canvas.SetActive(true);
            }

        }

        if (player_num == 1) //player selection
        {
            if (robotselection != 1)
            {
                robotPlayer.transform.position = robotTotank.transform.position;
                robotPlayer.transform.rotation = robotTotank.transform.rotation;
                robotTotank.gameObject.SetActive(false);
                mainCamera.SetActive(true);
                robotPlayer.gameObject.SetActive(true);
                player_Canvas.SetActive(true);

            }
            else
            {
                robotPlayer.transform.position = RobotToCar.transform.position;
                robotPlayer.transform.rotation = RobotToCar.transform.rotation;
                RobotToCar.gameObject.SetActive(false);
                mainCamera.SetActive(true);
                robotPlayer.gameObject.SetActive(true);
                player_Canvas.SetActive(true);
            }



        }
        if (player_num == 2)
        {
            if (robotselection == 0)
            {
                jetPlayer.transform.position = RobotToJet.transform.position;
                jetPlayer.transform.rotation = RobotToJet.transform.rotation;
                RobotToJet.gameObject.SetActive(false);
                jetPlayer.gameObject.SetActive(true);
                jet_Canvas.SetActive(true);
                jetCamera.SetActive(true);

            }
            else if (robotselection == 1)
            {
                heliplayer.transform.position = RobotToHeli.transform.position;
                heliplayer.transform.rotation = RobotToHeli.transform.rotation;
                RobotToHeli.gameObject.SetActive(false);
                heliplayer.gameObject.SetActive(true);
                heli_canvas.SetActive(true);
                heliCamera.SetActive(true);

            }
            else
            {
                spaceshipPlayer.transform.position = RobotTospaceship.transform.position;
                spaceshipPlayer.transform.rotation = RobotTospaceship.transform.rotation;
                RobotTospaceship.gameObject.SetActive(false);
                spaceshipPlayer.gameObject.SetActive(true);
                spaceshipCanvas.SetActive(true);
                spaceshipcamera.SetActive(true);
            }


        }
        if (player_num == 3)
        {
            if (robotselection == 0)
            {
                robotPlayer.transform.position = RobotToJet.transform.position;
                robotPlayer.transform.rotation = RobotToJet.transform.rotation;
                RobotToJet.gameObject.SetActive(false);
                robotPlayer.SetActive(true);
                player_Canvas.SetActive(true);
                mainCamera.SetActive(true);
                player_Canvas.SetActive(true);
            }
            else if (robotselection == 1)
            {
                robotPlayer.transform.position = RobotToHeli.transform.position;
                robotPlayer.transform.rotation = RobotToHeli.transform.rotation;
                RobotToHeli.gameObject.SetActive(false);
                robotPlayer.SetActive(true);
                player_Canvas.SetActive(true);
                mainCamera.SetActive(true);
                player_Canvas.SetActive(true);
            }
            else
            {
                robotPlayer.transform.position = RobotTospaceship.transform.position;
                robotPlayer.transform.rotation = RobotTospaceship.transform.rotation;
                RobotTospaceship.gameObject.SetActive(false);
                robotPlayer.SetActive(true);
                player_Canvas.SetActive(true);
                mainCamera.SetActive(true);
                player_Canvas.SetActive(true);
            }
        }
        if (player_num == 4)
        {
            if (robotselection == 0)
            {
                lionPlayer.transform.position = RobotToLion.transform.position;
                lionPlayer.transform.rotation = RobotToLion.transform.rotation;
                RobotToLion.SetActive(false);
                lion_Camera.SetActive(true);
                lionPlayer.SetActive(true);
                lion_canvas.SetActive(true);

            }
            else if (robotselection == 1)
            {
                dragonplayer.transform.position = RobotToDragon.transform.position;
                dragonplayer.transform.rotation = RobotToDragon.transform.rotation;
                RobotToDragon.SetActive(false);
                dragonCamera.SetActive(true);
                dragonplayer.SetActive(true);
                dragon_canvas.SetActive(true);

            }
            else
            {
                rhinoPlayer.transform.position = RobotToRhino.transform.position;
                rhinoPlayer.transform.rotation = RobotToRhino.transform.rotation;
                RobotToRhino.SetActive(false);
                rhinoPlayer.SetActive(true);
                rhinocamera.SetActive(true);
                rhinoCanvas.SetActive(true);
            }

        }
        if (player_num == 5)
        {
            if (robotselection == 0)
            {
                robotPlayer.transform.position = RobotToLion.transform.position;
                robotPlayer.transform.rotation = RobotToLion.transform.rotation;
                RobotToLion.SetActive(false);
                robotPlayer.gameObject.SetActive(true);
                mainCamera.SetActive(true);
                player_Canvas.SetActive(true);

            }
            else if (robotselection == 1)
            {
                robotPlayer.transform.position = RobotToDragon.transform.position;
                robotPlayer.transform.rotation = RobotToDragon.transform.rotation;
                RobotToDragon.SetActive(false);
                robotPlayer.gameObject.SetActive(true);
                mainCamera.SetActive(true);
                player_Canvas.SetActive(true);

            }
            else
            {
                robotPlayer.transform.position = RobotToRhino.transform.position;
                robotPlayer.transform.rotation = RobotToRhino.transform.rotation;
                RobotToRhino.SetActive(false);
                robotPlayer.gameObject.SetActive(true);
                mainCamera.SetActive(true);
                player_Canvas.SetActive(true);
            }

        }
        // Only here does the general UI come back and isTransforming clear, so both hold their
        // transforming state for the whole wait.
        generalUI.gameObject.SetActive(true);
        isTransforming = false;
    }


    public void SpawnEnemyCarAi()
    {

        // The integer upper bound is exclusive, so every entry of CarSpawnAi can be picked.
        int rand = UnityEngine.Random.Range(0, CarSpawnAi.Length);
        // randtype is 0 or 1 because the max is exclusive, so only the first two FlyingEnemy
        // entries are used and at least two are needed.
        int randtype = UnityEngine.Random.Range(0, 2);
        // Places one enemy per call at the chosen point's pose. Nothing is recorded, so repeated
        // calls can reuse a point.
        Instantiate(FlyingEnemy[randtype], CarSpawnAi[rand].transform.position, CarSpawnAi[rand].transform.rotation);
    }
    
    public void ActivateObjectiveBox(string message)
    {

        // Clearing first lets Typer build the message from empty. A call made while an earlier
        // Typer runs leaves both coroutines appending letters.
        Levelinfopaneltext.text = "";
        Levelinfopanel.SetActive(true);
        StartCoroutine(Typer(message));
    }
    IEnumerator Typer(string instruction)
    {
        yield return new WaitForSeconds(0.04f);

        // For example, a 50-letter message takes about 51 × 0.04 = 2.04 s. Each letter plays the
        // text's AudioSource, so Levelinfopaneltext needs one.
        foreach (char letter in instruction)
        {
            Levelinfopaneltext.GetComponent<AudioSource>().Play();
            Levelinfopaneltext.text += letter;
            yield return new WaitForSeconds(0.04f);
        }
    }
    public void Promptmessage(string message)
    {
        messagetext.text = message;
        messageprompt.SetActive(true);
        // Each call schedules its own hide, so a second message shown 2 s after the first
        // disappears at 2.5 s, only 0.5 s after it appeared.
        Invoke("Hidepromptmessage", 2.5f);
    }
    void Hidepromptmessage()
    {
        messageprompt.SetActive(false);
    }

    public void HideInfoPanel()
    {
        Levelinfopanel.SetActive(false);
        // For levels from index 5, StartLevel has already scheduled a spawn. Outside mode 2,
        // calling this too makes a second SpawnEnemy call, which places one enemy.
        if (mode != 2)
        {
            Invoke("SpawnEnemy", 2f);
        }
        else
        {
            Invoke("SpawnEnemyCarAi", 2f);
        }
        AudioListener.volume = 1;
    }
    public void JetMode()
    {
        // Starts the session in the jet without the transformation sequence, and hides every
        // transform button so no change can be started from them. isFlying keeps SpawnRobotEnemy
        // from spawning.
        isFlying = true;
        robotPlayer.SetActive(false);
        mainCamera.SetActive(false);
        player_Canvas.SetActive(false);
        activePlayer = jetPlayer;
        bl_MiniMap.m_Target = activePlayer;
        jetPlayer.SetActive(true);
        jetCamera.SetActive(true);
        jet_Canvas.SetActive(true);
        foreach (GameObject i in transformBtn)
        {
            i.SetActive(false);
        }
    }
    public void HeliMode()
    {
        // Same as JetMode, but for the heli form.
        isFlying = true;
        robotPlayer.SetActive(false);
        mainCamera.SetActive(false);
        player_Canvas.SetActive(false);
        activePlayer = heliplayer;
        bl_MiniMap.m_Target = activePlayer;
        heliplayer.gameObject.SetActive(true);
        heli_canvas.SetActive(true);
        heliCamera.SetActive(true);
        foreach (GameObject i in transformBtn)
        {
            i.SetActive(false);
        }
    }
    public void SpaceShuttleMode()
    {
        // Same as JetMode, but for the spaceship form.
        isFlying = true;
        robotPlayer.SetActive(false);
        mainCamera.SetActive(false);
        player_Canvas.SetActive(false);
        activePlayer = spaceshipPlayer;
        bl_MiniMap.m_Target = activePlayer;
        spaceshipPlayer.SetActive(true);
        spaceshipCanvas.SetActive(true);
        spaceshipcamera.SetActive(true);
        foreach (GameObject i in transformBtn)
        {
            i.SetActive(false);
        }
    }
    void TankMode()
    {
        // Works like the air modes but shows MacRobotCanvas instead of tank_Canvas, and leaves
        // isFlying as it is, so SpawnRobotEnemy still spawns.
        robotPlayer.SetActive(false);
        player_Canvas.SetActive(false);
        mainCamera.SetActive(false);
        activePlayer = tankRobotPlayer;
        bl_MiniMap.m_Target = activePlayer;
        tankRobotController.SetActive(true);
        MacRobotCanvas.SetActive(true);
        tankRobotPlayer.gameObject.SetActive(true);
        foreach (GameObject i in transformBtn)
        {
            i.SetActive(false);
        }
    }

    public void SpawnRobotEnemy(Vector3 pos)
    {
        if (isFlying)
        {
            return;
        }
        int randmEnemy = UnityEngine.Random.Range(0, enemyCounter);
        // The template is switched on before copying so the copy starts active; hide turns the
        // template off 1 s later, and each call schedules its own hide.
        enemyspawnparticle.SetActive(true);
        Instantiate(enemyspawnparticle, pos, transform.rotation);
        // The type comes from enemies[0] to enemies[enemyCounter - 1], and the rotation is this
        // manager's, not a spawn point's.
        Instantiate(enemies[randmEnemy], pos, transform.rotation);
        Invoke("hide", 1);
    }
    void hide()
    {
        // Hides only the template; copies made by SpawnRobotEnemy stay as they are.
        enemyspawnparticle.SetActive(false);
    }
}
