/*
 * Runs one round of the game: it sets up pooled enemies and collectables, spawns them, keeps score
 * and the best score, and moves through a list of gates whose settings control how many jellies
 * are on screen and how fast they go. StartGame copies the gate list from ReleaseManager and takes
 * the first gate. After that, Update launches jellies until the current gate's count is reached,
 * adding a boss on the fifth launch once every jelly has been eaten. Pickups call
 * SpawnCollectibles, AddScore and DestroyMushroom, which refill the launch queue and move to the
 * next gate when its score is reached. EndGame stores the scores and resets the round state.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;
using QUADETRA;
using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using QUADETRA.QUADETRAUtils;
using Prime31;

using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// The values are used as indexes into the Collectables array, so the inspector must list its
    /// prefabs in this order: orb at 0, diamond at 1, cherry at 2, ice at 3.
    /// </summary>
    private enum COLLECTABLES
    {
        ORB,
        DIAMOND,
        CHERRY,
        ICE
    }

    /// <summary>
    /// Used as indexes into the Enemies array, with the regular jelly at 0 and the boss at 1; they
    /// are also the values placed in EnemiesLaunchQueue.
    /// </summary>
    private enum ENEMIES
    {
        REGULAR,
        BOSS
    }

    public GameObject[] Enemies;
    public GameObject[] Collectables;
    public GameObject EnterMainMenu;
    public GameObject ScoreFloater;
    public GameObject EnemyScoreFloater;
    public GameObject Tutorial;
    public Text ScoreGameOver;
    public Text goBestScoreGamePlay;
    public Text goBestScoreGameOver;
    public Text GameScore;
    public Text tDiamondsScore;
    public GameObject BackParticles;
    public GameObject BGBlur;
    public GameObject ShareBtn;

    public Sprite[] sBullSprites;

    /// <summary>
    /// Start replaces the starting value of fTimeSinceLastLaunch with minus SpawnInterval, and
    /// StartGame replaces it again with Time.time.
    /// </summary>
    float fLaunchInterval = 2f;
    float fTimeSinceLastLaunch = -1.5f;
    float fTimeGameStarted = 1f;

    /// <summary>
    /// The vertical floor for random placement: GetRandomLocation only picks y values from
    /// ScreenCenter + OrbBuffer upwards, which is 420 with these defaults.
    /// </summary>
    public float ScreenCenter = 320f;
    float OrbBuffer = 100f;

    float DiamondIndex = 1;
    float SwitchIndex = 2;

    int MushroomJellyIndex = 1;
    int FatJellyIndex = 2;
    int LongJellyIndex = 3;

    int nNumberOfOrbs = 1;

    int iCoinDouble = 1;

    /// <summary>
    /// BossSpawnChance is compared with a Random.Range(0f, 1f) draw, which includes 1, so at 1 the
    /// chance test always passes and a boss depends only on the other conditions in Update.
    /// </summary>
    float RandomiseBetweenBossesChance = .33f;
    float BossSpawnChance = 1;
    float RegOrbChance = 1;

    string[] Fields = new string[] { "GateNumber", "GateScore", "JellyFish", "Two", "PacMan", "Diamond", "MinSpeed", "MaxSpeed" };

    /// <summary>
    /// BossRandomNumber is drawn from MIN_ORB_BOSS_CHANCE to MAX_ORB_BOSS_CHANCE inclusive (8 to
    /// 10), and MAX_NUM_OF_JELLIES is the launch count at which bosses and dances are considered.
    /// </summary>
    const int MAX_ORB_BOSS_CHANCE = 10;
    const int MIN_ORB_BOSS_CHANCE = 8;
    const int MAX_NUM_OF_JELLIES = 5;
    public int NextActiveSkinIndex;

    private int BossRelease = 0;
    private int BossOrbCounter = 0;
    private int BossRandomNumber;

    private bool bPacManLaunchMode = false;

    private Color32 CollectablesColor;

    private int DiamondRaise = 1;
    private int OrbRaise = 1;

    private static int nTutorialCounter = 0;
    public static int FIRST_DIAMOND_PURCHASE_CHARACTER_INDEX = 16;

    private float SpawnInterval = 5f;
    private float SpawnIntervalAfterPacMan = 1.0f;
    private float AddedEnemySpeed = .1f;
    private float AddSpeedPrecentage = .2f;
    private float AddTimeInterval = 3f;
    private float GrowJelliesInterval = 10f;

    private GameObject Player;

    float fScoreRaiseFactor = 1;

    float MaxHighBuffer = 1.85f;
    float MaxMinBuffer = 1.85f;

    int MaxNumberOfOrbs = 2;

    int nNumberOfSpawnPositions = 4;
    static int numberOfGamesPlayed = 0;

    /// <summary>
    /// Set once the boss has started a dance, so MakeJelliesRedance does not start another one
    /// until StopJelliesDance clears it.
    /// </summary>
    private bool JelliesDance { get; set; }

    /// <summary>
    /// DefaultValueAttribute does not initialise the property, so it starts false; StartGame sets
    /// it to false as well.
    /// </summary>
    [System.ComponentModel.DefaultValue(true)]
    public bool BossSpawned { get; set; }

    public List<DG.Tweening.Sequence> Dance(PiruetManager.DANCE_TYPES Dance)
    {
        List<DG.Tweening.Sequence> sequences = new List<Sequence>();

        // Returns an empty list unless exactly MAX_NUM_OF_JELLIES jellies are launched; the boss
        // passed on is the first active object tagged EnemyBoss, or null if there is none.
        if(NumberOfEnemiesLaunched == MAX_NUM_OF_JELLIES)
        {
            sequences = PiruetManager.DanceMonkeyDance(
                ActiveGameObjects.FindAll(delegate(GameObject goItem) { return goItem.tag == "Enemy"; }),
                ActiveGameObjects.Find(delegate(GameObject goItem) { return string.Equals(goItem.tag, "EnemyBoss"); }),
                Dance);
        }

        return sequences;
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
	public static GameManager instance {get; private set;}

    #region UNITY

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake() 
    {
        // Sets the static instance in Awake so other components can reach it from their Start
        // methods; a later GameManager would replace it.
        instance = this;

        // Creates the queue in Awake because Update reads EnemiesLaunchQueue.Count, and this makes
        // sure the queue exists before the first frame.
        InitializeEnemiesQueue();
    }

    // Use this for initialization
    void Start()
    {
        JelliesDance = false;
        // Random.Range with ints leaves out the upper bound, so the spawn corner starts at a
        // random value from 0 to 3.
        SpawnPosition = UnityEngine.Random.Range(0, nNumberOfSpawnPositions);
        ShareBtn.GetComponent<Image>().color = ColorManager.Teal;
        fTimeSinceLastLaunch = -1f * SpawnInterval;
        Player = GameObject.FindGameObjectWithTag("Player");
        // The world position of the top-right screen corner; GetRandomLocation uses its x as a
        // left and right bound of equal size and its y as the top.
        ScreenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
        LastThreeLocations = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero };
        // ActiveGameObjects is created here, so Spawn and the other list users would throw if they
        // ran before Start.
        ActiveGameObjects = new List<GameObject>();
        goCustomActionButton = GameObject.FindGameObjectWithTag("ActionButton").GetComponent<SSCustomActionButton>();
        sBullSprites = Resources.LoadAll<Sprite>("SpriteSheets/EnemyBull");
    }

    #endregion UNITY

    /// <summary>
    /// Skins are only unlocked when no round is in progress, but the counters and the best score
    /// below are written in either case.
    /// </summary>
    public void UnlockAllSkins() 
    {
        if(!this.IsGamePlaying())
        {
            for (int i = 0; i < SSManager.Instance.skinsArr.Count; i++ )
            {
                SSManager.Instance.UnlockSkin(i);
            }
        }

        PL_Prefs.OrbsEaten = 50000;
        PL_Prefs.CherriesEaten = 100;
        PL_Prefs.EnemyBlueJellyEaten = 200;
        PL_Prefs.FurrBallsEaten = 1000;
        PL_Prefs.IsWingmanAwake = true;

        GameManager.SetCurrentBestScore(150);
    }

    /// <summary>
    /// The best score is kept under the HighScore key, and 0 is returned when nothing has been
    /// saved yet.
    /// </summary>
    public static int GetCurrentBestScore() 
    {
        return ExtendedPlayerPrefs.GetInt("HighScore", 0);
    }

    public static void SetCurrentBestScore(int best) {
        ExtendedPlayerPrefs.SetInt("HighScore", best);
    }

    /// <summary>
    /// Takes gates in list order and removes each one it uses; with an empty list gCurrGate keeps
    /// its last value. At most one jelly is queued per call, even when the new gate wants several
    /// more than are launched plus queued.
    /// </summary>
    private void GetNextGate()
    {
        if (lstGates.Count > 0)
        {
            gCurrGate = lstGates[0];
            lstGates.RemoveAt(0);
            if (gCurrGate.JellyFishNum > NumberOfEnemiesLaunched + EnemiesLaunchQueue.Count)
            {
                EnqueueJelly((int)ENEMIES.REGULAR);
            }
            // Fires ChangeSpeedEventer after gCurrGate has changed, so anything reading
            // GetMinSpeed or GetMaxSpeed sees the new gate's speeds.
            EventerBus.Instance.FireEventer(new ChangeSpeedEventer());
        }
    }

    public void EnqueueJelly(int jelly)
    {
        EnemiesLaunchQueue.Enqueue(jelly);
    }

    public bool GetPacManMode()
    {
        return PacManModeOn;
    }

    /// <summary>
    /// Leaves exactly one regular jelly in the queue, which Update needs before it launches
    /// anything.
    /// </summary>
    private void InitializeEnemiesQueue() 
    {
        if (EnemiesLaunchQueue == null)
        {
            EnemiesLaunchQueue = new Queue();
        }
        EnemiesLaunchQueue.Clear();
        EnqueueJelly((int)ENEMIES.REGULAR);
    }

    public void StartGame()
    {
        
        BossOrbCounter = 0;
        BossRelease = 0;

        // GetRange makes a new list, so removing gates with RemoveAt during a round leaves
        // ReleaseManager's list unchanged for the next round; it has to be set before GetNextGate,
        // which reads lstGates.
        SetReleaseManager(ReleaseManager.instance.lstGates.GetRange(0, ReleaseManager.instance.lstGates.Count));
        GetNextGate();
        CheckCoinDoubler();

        // These three skins use white collectables; all other skins take the colour of the active
        // skin's title text.
        if (SSManager.Instance.GetActiveSkinName().Equals("Morgan Plankton") || SSManager.Instance.GetActiveSkinName().Equals("Planktons vs Zombies") || SSManager.Instance.GetActiveSkinName().Equals("Stephan Plankton"))
        {
            CollectablesColor = ColorManager.White;
        }
        else
        {
            CollectablesColor = SSManager.Instance.skinsArr[SSManager.Instance.GetActiveSkinIndex()].skinInfo.title.color;
        }
        ColorManager.CollectableColor = CollectablesColor;

        ColorManager.InitQueue();
        InitializeEnemiesQueue();
        PacManModeEnd();
        NumberOfEnemiesLaunched = 0;
        fTimeGameStarted = Time.time;
        GameScore.enabled = true;
        GameScore.text = "0";
        GamePlaying = true;
        numberOfGamesPlayed++;
        // Spawns the first orb with no position, so it goes to a random free spot; nNumberOfOrbs
        // is expected to be 1 from EndGame or the field default.
        Spawn(Collectables[(int)COLLECTABLES.ORB]);
        fTimeSinceLastLaunch = Time.time;

        BossSpawned = false;
        bSpecialCollectableLaunched = false;
        bAllJelliesKilled = false;
    }

    /// <summary>
    /// The doubler is on only when the stored value is exactly 1; every other value, including a
    /// missing key, leaves the multiplier at 1.
    /// </summary>
    private void CheckCoinDoubler()
    {
        iCoinDouble = 1;
        int nDoubleCheck = SecurePlayerPrefs.GetInt("CoinDoubler", 0, "PREFS_PASSWORD_PLACEHOLDER");
        if (nDoubleCheck == 1)
            iCoinDouble = 2;
    }

    public void SetGameEnd()
    {
        GamePlaying = false;
    }

    public bool IsGamePlaying()
    {
        return GamePlaying;
    }

    /// <summary>
    /// The current score is read back from the GameScore text, so int.Parse throws if that text is
    /// not a plain integer.
    /// </summary>
    public void EndGame()
    {
        nNumberOfOrbs = 0;
        DestroyCollectables();
        bSpecialCollectableLaunched = false;
        NumberOfEnemiesLaunched = 0;
        nNumberOfOrbs = 1;
        SpawnedOrb = 0;

        PacManModeEnd();
        int iCurrentScore = int.Parse(GameScore.text);
        goBestScoreGameOver.GetComponent<Text>().color = ColorManager.Teal;
        // Stops any share-button shake from the previous round and straightens the button before a
        // new shake can start.
        tNewRecordShareShake.Kill();
        ShareBtn.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        if (bHighScoreReached)
        {
            // bFirstTimer is set by AddScore when the first new best is a score of 1; that case
            // shows a plain "Best:" line with no shake.
            if (bFirstTimer)
            {
                goBestScoreGameOver.gameObject.SetActive(true);
                goBestScoreGameOver.text = "Best: " + iCurrentScore;
                goBestScoreGamePlay.text = iCurrentScore.ToString();
            }
            else 
            {
                // Punches the share button's z rotation by 15 degrees, repeating forever as a
                // yoyo, until the next EndGame kills it.
                tNewRecordShareShake = ShareBtn.transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 15.0f), 0.5f, 10, 45f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InQuint);
                goBestScoreGameOver.gameObject.SetActive(true);
                goBestScoreGameOver.text = "New Record!";
                goBestScoreGameOver.GetComponent<Text>().color = ColorManager.MonsterColor;
            }
            goBestScoreGamePlay.text = iCurrentScore.ToString();
            SetCurrentBestScore(iCurrentScore);
            bHighScoreReached = false;
        }
        else
        {
            // Without a new record, both labels show the saved best score again.
            string BestHighScore = GameManager.GetCurrentBestScore().ToString();
            goBestScoreGameOver.gameObject.SetActive(true);
            goBestScoreGameOver.text = "Best: " + BestHighScore;
            goBestScoreGamePlay.text = BestHighScore;
        }

        EnterMainMenu.GetComponent<MenuManager>().GameScore = iCurrentScore;

        // Saves the diamond total shown on screen, so AddDiamondScore's text is the only record of
        // diamonds earned during the round.
        ExtendedPlayerPrefs.SetInt("Diamond", int.Parse(tDiamondsScore.GetComponent<Text>().text));
        bFirstTimer = false;

        bPacManLaunchMode = false;
        GamePlaying = false;
        SSCharacterUnlock.instance.CheckIfCharactersReadyToUnlock();
    }

    // Update is called once per frame
    void Update()
    {
        // Launching stops while PacMan mode is on, while the queue is empty, or when the launched
        // count equals the gate's JellyFishNum.
        if (GamePlaying == true && EnemiesLaunchQueue.Count > 0 && NumberOfEnemiesLaunched != gCurrGate.JellyFishNum && PacManModeOn == false)
        {
            // Outside PacMan launch mode a jelly may launch every frame; in that mode, once three
            // are out, each launch waits SpawnInterval seconds after the last one.
            if (bPacManLaunchMode == false || Time.time - fTimeSinceLastLaunch > SpawnInterval || NumberOfEnemiesLaunched < 3)
            {
                fTimeSinceLastLaunch = Time.time;
                NumberOfEnemiesLaunched++;

                // The fifth launch is a boss only if no boss is on screen and all five jellies
                // have been eaten since the last boss, which DestroyMushroom records in
                // bAllJelliesKilled.
                if (NumberOfEnemiesLaunched == MAX_NUM_OF_JELLIES)                //jelly bosses        
                {
                    if (UnityEngine.Random.Range(0f, 1f) <= BossSpawnChance && (BossSpawned == false) && bAllJelliesKilled)
                    {
                        bAllJelliesKilled = false;
                        Spawn(Enemies[(int)ENEMIES.BOSS], new Vector3(0f, 900f, 0f));
                        BossSpawned = true;
                        SetBossOrbCounter();
                    }
                    else
                    {
                        // When the fifth launch is a regular jelly but a boss is already active,
                        // the boss is asked to start the jelly dance first.
                        if (BossSpawned)
                        {
                            MakeJelliesRedance();
                        }
                        Spawn(Enemies[(int)ENEMIES.REGULAR]);
                    }
                }
                else
                {
                    Spawn(Enemies[(int)ENEMIES.REGULAR]);
                }
                bFoundEnemyToLaunch = false;
            }
        }
    }

    public void StopJelliesDance()
    {
        JelliesDance = false;
    }

    /// <summary>
    /// Needs five jellies launched, a boss present, no dance running and a round in progress; it
    /// marks the dance as running so it starts only once.
    /// </summary>
    public void MakeJelliesRedance()
    {
        if (NumberOfEnemiesLaunched == MAX_NUM_OF_JELLIES && BossSpawned == true && JelliesDance == false)
        {
            GameObject gBoss = ActiveGameObjects.Find(delegate(GameObject goItem) { return string.Equals(goItem.tag, "EnemyBoss"); });
            if (gBoss != null)
            {
                if (instance.IsGamePlaying())
                {
                    gBoss.GetComponent<EnemyBossController>().MakeJelliesDance();
                    JelliesDance = true;
                }
            }
        }
    }

    public void SetReleaseManager(List<Gate> dRelease)
    {
        lstGates = dRelease;
    }

    public void PacManModeStart()
    {
        PacManModeOn = true;
    }

    public void PacManModeEnd()
    {
        PacManModeOn = false;
    }

    /// <summary>
    /// Only objects not tagged Enemy or EnemyBoss are recycled, yet the whole list is cleared
    /// afterwards, so enemies are no longer tracked in it.
    /// </summary>
    private void DestroyCollectables()
    {
        foreach (GameObject go in ActiveGameObjects)
        {
            if (go.tag != "Enemy" && go.tag != "EnemyBoss")
            {
                go.Recycle();
            }
        }
        ActiveGameObjects.Clear();
    }

    public void PacManLaunchMode()
    {
        bPacManLaunchMode = true;
    }

    public void SpecialCollectableCollected()
    {
        bSpecialCollectableLaunched = false;
    }

    public void SpawnCollectibles()
    {
        // Called for each orb eaten: a new drop happens only when the orb count reaches zero, and
        // every call also moves the boss cherry counter forward.
        nNumberOfOrbs--;
        BossOrbCounter++;

        if (nNumberOfOrbs <= 0 && GamePlaying)
        {
            // Example with TwoOrbsChance 0.1, CherryChance 0.2 and DiamondChance 0.1, no boss and
            // the gate's jellies all launched: a draw of 0.05 gives two orbs, 0.25 a cherry plus
            // an orb, 0.35 a diamond plus an orb, and 0.6 a single orb.
            float randomDrop = UnityEngine.Random.Range(0f, 1f);

            // Only one special pickup may be out at a time. While a boss is active, a cherry comes
            // once BossOrbCounter reaches BossRandomNumber, so after 8 to 10 orbs, whatever the
            // draw.
            if (gCurrGate.TwoOrbsChance >= randomDrop && !bSpecialCollectableLaunched)
            {
                nNumberOfOrbs = 2;
                Spawn(Collectables[(int)COLLECTABLES.ORB]);
                Spawn(Collectables[(int)COLLECTABLES.ORB]);
            }
            else if (((BossRandomNumber <= BossOrbCounter && BossSpawned && !bSpecialCollectableLaunched && !PacManModeOn)
                || (!BossSpawned && NumberOfEnemiesLaunched >= gCurrGate.JellyFishNum && !PacManModeOn && 
                gCurrGate.TwoOrbsChance + gCurrGate.CherryChance >= randomDrop && !bSpecialCollectableLaunched)))
            {
                bSpecialCollectableLaunched = true;
                BossOrbCounter = 0;
                Spawn(Collectables[(int)COLLECTABLES.CHERRY]);
            }
            else if (gCurrGate.TwoOrbsChance + gCurrGate.CherryChance + gCurrGate.DiamondChance >= randomDrop && !bSpecialCollectableLaunched)
            {
                bSpecialCollectableLaunched = true;
                Spawn(Collectables[(int)COLLECTABLES.DIAMOND]);
            }

            // Unless the two-orb branch ran, one orb is always added, and nNumberOfOrbs stays at
            // or below zero so the next eaten orb triggers another drop.
            if (nNumberOfOrbs != 2)
            {
                SpawnedOrb = 1;
                Spawn(Collectables[(int)COLLECTABLES.ORB]);
            }
        }
    }

    public float GetMaxSpeed()
    {
        return gCurrGate.MaxSpeed;
    }

    public float GetMinSpeed()
    {
        return gCurrGate.MinSpeed;
    }

    /// <summary>
    /// Draws random points until one is at least 100 units from every active object and 300 from
    /// the player; there is no limit on retries.
    /// </summary>
    Vector3 GetRandomLocation()
    {
        bool bIsLocationFound = false;
        Vector3 vecLocation = Vector3.zero;

        while (!bIsLocationFound)
        {
            // x stays OrbBuffer*2 inside each side edge, and y runs from ScreenCenter + OrbBuffer
            // to OrbBuffer below the top.
            vecLocation = new Vector3(UnityEngine.Random.Range(-1 * ScreenSize.x + OrbBuffer * 2, ScreenSize.x - OrbBuffer * 2), UnityEngine.Random.Range(ScreenCenter + OrbBuffer, ScreenSize.y - OrbBuffer));
            bIsLocationFound = true;

            foreach (GameObject go in ActiveGameObjects)
            {
                if (Vector3.Distance(vecLocation, go.transform.position) < 100f)
                {
                    bIsLocationFound = false;
                    break;
                }
            }

            if (Vector3.Distance(vecLocation, Player.transform.position) < 300f)
            {
                bIsLocationFound = false;
            }
        }

        return vecLocation;
    }

    /// <summary>
    /// Takes the object from the pool and tracks it in ActiveGameObjects before placing it, then
    /// calls InitiateGamePawn, so every spawned prefab needs a GamePawn component.
    /// </summary>
    public GameObject Spawn(GameObject goObjectToSpawn, Vector3 position = new Vector3())
    {
        GameObject go = ObjectPool.Spawn(goObjectToSpawn);
        ActiveGameObjects.Add(go);
       
        // A zero position means no position was given, so an object can never be placed exactly at
        // the origin this way.
        if (position == Vector3.zero)
        {
            go.transform.position = GetRandomLocation();
        }
        else
        {
            go.transform.position = position;
        }
     
        go.GetComponent<GamePawn>().InitiateGamePawn();
        return go;
    }

    public void DestroyCollectable(GameObject Collectable)
    {
        ActiveGameObjects.Remove(Collectable);
        Collectable.Recycle();
    }

    public void AddOrbScore() 
    {
        GameScore.text = (int.Parse(GameScore.text) + 1).ToString();
    }

    /// <summary>
    /// Adds DiamondRaise times the doubler, so each diamond counts 1, or 2 when the coin doubler is
    /// on.
    /// </summary>
    public void AddDiamondScore()
    {
        tDiamondsScore.text = (int.Parse(tDiamondsScore.text) + DiamondRaise * iCoinDouble).ToString();
    }

    void ResetColor()
    {
        ColorManager.ChangeColor(ColorManager.GetColor());
    }

    Vector3 GetRandomSpawnPosition(GameObject Enemy)
    {
        Bounds CharBound = Enemy.GetComponent<Collider2D>().bounds;
        Vector3 vecSpawnPoint = Vector3.zero;

        // The static SpawnPosition moves through four points in turn: top right, top left, right
        // at y 0 and left at y 0; the top two are raised by the centre of the enemy's collider
        // bounds.
        switch (SpawnPosition % nNumberOfSpawnPositions)
        {
            case 0: vecSpawnPoint = new Vector3(ScreenSize.x , ScreenSize.y + CharBound.center.y); break;
            case 1: vecSpawnPoint = new Vector3(-ScreenSize.x, ScreenSize.y + CharBound.center.y); break;
            case 2: vecSpawnPoint = new Vector3(ScreenSize.x , 0); break;
            case 3: vecSpawnPoint = new Vector3(-ScreenSize.x, 0); break;
        }

        SpawnPosition++;
        return vecSpawnPoint;
    }

    /// <summary>
    /// Adds the score.
    /// </summary>
    /// <param name="position">Position.</param>
    /// <param name="score">Score.</param>
    public void AddScore(Vector3 position, int score, bool jellyEaten = false) 
    {
        int iScore = 0;

        GameObject goScoreFloaterObject;
        // Score floaters come from the pool at the given position, with a separate prefab for
        // points from eaten jellies.
        if (jellyEaten)
        {
            goScoreFloaterObject = EnemyScoreFloater.Spawn(position);
        }
        else
        {
            goScoreFloaterObject = ScoreFloater.Spawn(position);
        }        

        goScoreFloaterObject.GetComponent<FloaterScript>().SetFloaterScore(score);

        // The running score is kept only in the GameScore text and is parsed again here.
        GameScore.text = (int.Parse(GameScore.text) + score).ToString();
        iScore = int.Parse(GameScore.text);

        // Compared with the best score shown during play, and only the first time in a round,
        // because bHighScoreReached stays set until EndGame.
        if (int.Parse(goBestScoreGamePlay.text) < iScore && !bHighScoreReached)
        {
            bHighScoreReached = true;

            // A new best of 1 means the previous best was 0, so no event is fired and EndGame
            // treats it as a first play.
            if (iScore > 1)
            {
                EventerBus.Instance.FireEventer(new NewHighScoreEventer());
            }
            else
            {
                bFirstTimer = true;
            }
        }
        // At most one gate is taken per call, even if the score passes several GateScore values at
        // once.
        if (iScore >= gCurrGate.GateScore)
        {
            GetNextGate();
        }
    }

    /// <summary>
    /// Eaten jellies score NumberJellyKilled points, so the fifth jelly in a chain is worth 5;
    /// jellies that are removed without being eaten score nothing.
    /// </summary>
    public void DestroyMushroom(GameObject DestroyedJelly, int NumberJellyKilled = 0, bool jellyEaten = false)
    {
        if (jellyEaten)
        {
            AddScore(DestroyedJelly.transform.position, NumberJellyKilled, jellyEaten);

            // Eating the fifth jelly lets Update spawn a boss at the next fifth launch and moves
            // the boss-release sequence forward.
            if (NumberJellyKilled == MAX_NUM_OF_JELLIES)
            {
                bAllJelliesKilled = true;
                CheckBossRelease();
                GameObject.FindGameObjectWithTag("AteAllJellies").GetComponent<AudioSource>().Play();
            }
        }
        // The launched count and ActiveGameObjects are both reduced here, so these must only be
        // called once for each jelly.
        NumberOfEnemiesLaunched--;
        ColorManager.JellyDestroyed(DestroyedJelly.GetComponent<EnemyController>().EnemyColorId);
        DestroyedJelly.GetComponent<Respawn>().CancelInvoke("CheckOutOfBounds");
        ActiveGameObjects.Remove(DestroyedJelly);
        DestroyedJelly.Recycle();

        // Queues one new jelly whenever launched plus queued falls below the current gate's
        // target.
        if (NumberOfEnemiesLaunched + EnemiesLaunchQueue.Count < gCurrGate.JellyFishNum)
        {
            EnqueueJelly((int)ENEMIES.REGULAR);
        }
    }

    private void SetBossOrbCounter()
    {
        BossOrbCounter = 0;
        // Int Random.Range leaves out the upper bound, so adding 1 gives 8, 9 or 10 orbs until a
        // boss cherry.
        BossRandomNumber = UnityEngine.Random.Range(MIN_ORB_BOSS_CHANCE, MAX_ORB_BOSS_CHANCE + 1);
    }

    /// <summary>
    /// Counts full clears and logs a boss name to FlurryAnalytics, then fires
    /// AllEnemiesKilledEventer with a number that depends on the earlier picks in LastAdder.
    /// </summary>
    private void CheckBossRelease()
    {
        BossRelease++;

        if (BossRelease == 1)
        {
            // Random.Range(1, 3) gives 1 or 2: 1 sends 1 and sets LastAdder to 1, while 2 sends 3
            // and sets LastAdder to 3.
            RandomBossOffset = UnityEngine.Random.Range(1, 3);
            if (RandomBossOffset == 1)
            {
                Prime31.FlurryAnalytics.logEvent("Boss Snake Appeared");
                EventerBus.Instance.FireEventer(new AllEnemiesKilledEventer(1));
                LastAdder = 1;
            }
            else if (RandomBossOffset == 2)
            {
                Prime31.FlurryAnalytics.logEvent("Boss Stripes Appeared");
                EventerBus.Instance.FireEventer(new AllEnemiesKilledEventer(3));
                LastAdder = 3;
            }
        }
        else if (BossRelease == 2)
        {
            // Example: after a first pick of 1 the offset is 5 - 1 = 4, so this sends 6 or 8;
            // after 3 it is 2, so it sends 4 or 6.
            RandomBossOffset = MAX_NUM_OF_JELLIES - LastAdder;
            if (UnityEngine.Random.Range(1, 3) == 1)
            {
                Prime31.FlurryAnalytics.logEvent("Boss Circle Appeared");
                EventerBus.Instance.FireEventer(new AllEnemiesKilledEventer(RandomBossOffset + 2));
                LastAdder = 2;
            }
            else
            {
                Prime31.FlurryAnalytics.logEvent("Boss Edges Appeared");
                EventerBus.Instance.FireEventer(new AllEnemiesKilledEventer(RandomBossOffset + 4));
                LastAdder = 4;
            }
        }
        else if (BossRelease == 3)
        {
            Prime31.FlurryAnalytics.logEvent("Boss Square Appeared");
            // With LastAdder 2 this sends 5 - 2 + 5 = 8; with LastAdder 4 it sends 6.
            RandomBossOffset = MAX_NUM_OF_JELLIES - LastAdder;
            EventerBus.Instance.FireEventer(new AllEnemiesKilledEventer(RandomBossOffset + 5));
        }
        else if (BossRelease >= 4)
        {
            // From the fourth clear on, a random value from 1 to 4 is sent and LastAdder is no
            // longer changed.
            RandomBossOffset = UnityEngine.Random.Range(1, 5);
            EventerBus.Instance.FireEventer(new AllEnemiesKilledEventer(RandomBossOffset));
        }
    }

    bool bSpecialCollectableLaunched = false;

    /// <summary>
    /// Static, so the corner sequence continues across rounds instead of starting again each game.
    /// </summary>
    static int SpawnPosition = 0;

    public UnityEngine.Vector3 ScreenSize;

    bool bSpawndCollectable;

    bool GamePlaying = false;

    Vector3[] LastThreeLocations;
    int LastInsertedIndex = 0;

    Vector3 CollectableSizes;
    int NumberOfEnemiesLaunched = 0;

    float RegOrbIndex = 1F;

    bool PacManModeOn = false;

    int FingerJellyIndex = 0;
	
	Queue EnemiesLaunchQueue;

    int SpawnedOrb = 0;

    bool bHighScoreReached = false;
    bool bFirstTimer = false;
    bool bBestScoreAchieved = false;
    private int RandomBossOffset = 0;

    int LastAdder;
    /// <summary>
    /// Holds every object placed through Spawn; GetRandomLocation uses it for spacing, and Dance
    /// and MakeJelliesRedance search it by tag.
    /// </summary>
    private List<GameObject> ActiveGameObjects;
    SSCustomActionButton goCustomActionButton = null;
    SSActionButton sabActionButton = null;
    private Tweener tNewRecordShareShake;
    private GameObject goEnemyToLaunch;
    private bool bFoundEnemyToLaunch;
    private int Score;
    public static bool Frozen;
    private bool bAllJelliesKilled;
    private List<Gate> lstGates;
    private float GateNumber;
    private float GateScore;
    private Gate gCurrGate;
    private Gate dCurrLevelTemp;
    private float NumberOfEnemies;
}
