/*
 * Keeps the player's stats, family state, house food stores, gold corn pickups and skin bonuses,
 * and saves them to a binary file with a SHA-1 hash file beside it. Init hooks Load to scene
 * loads. On the menu and on game scenes, Load calls LoadData, which reads data.dat, optionally
 * checks it against check.dat, deserializes it through a binder that allows only the save types,
 * and then calls LoadGame to push the values into this component, the ads script, the settings and
 * the store. In game scenes Load then finds the scene objects (player, houses, wives, gold corns,
 * wings) and restores the houses, the quest and the bars. SaveGame builds a SaveData from live
 * objects in a game scene, or from loadedData in the menu, writes it with its hash, and runs on
 * pause and quit once loading has finished.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Other code reaches this component as Managers.playerManager, as LoadGame itself does when it
/// reads the ads flag.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    [Header("Кол-во еды, чтобы завести ребенка (проценты)")]
    [SerializeField] public float foodForChild = 0.8f;
    [Header("Уровень для спавна рекламы после смерти")]
    [SerializeField] public int levelToDeathAds = 2;
    [HideInInspector]
    public float expMultiplier = 1;
    /// <summary>
    /// Cleared while skin 4 is equipped and set again when that skin is unequipped.
    /// </summary>
    [HideInInspector] public bool beastAggressionEnabled = true;
    [HideInInspector]
    public float attackMultiplier = 1f;

    [Header("Радиус спавна предметов")]
    public float itemSpawnRadius = 120f;
    [Header("Параметры прочности дома")]
    public int houseDurabilityPerSleep = 15;
    public int houseDurabilityPerEnter = 1;

    /// <summary>
    /// Only SLEEP is used here; it goes to the game window's BlockScreen when a scene loads during
    /// an ad pause.
    /// </summary>
    public enum ActionPauseType
    {
        SLEEP = 1000, DIE = 1004, EAT = 2000, SPECIAL = 500, JUMP = 501, ATTACK = 300, TAKE_WIFE = 1001,
        TAKE_CHILD = 1002, DRINKING = 3001, DIGGING = 1101
    }

    [HideInInspector] public PlayerScript playerScript;
    [HideInInspector] public PlayerMove playerMove;
    [HideInInspector] public OrbitCamera orbitCamera;
    [Header("Скрипты")]
    [SerializeField] public AdScript adScript;
    [SerializeField] public GPScript gpScript;
    [SerializeField] public Achievements achieveScript;
    [SerializeField] public AnalyticsScript analyticsScript;
    /// <summary>
    /// Found by object name on every game scene load, like the other scene references below.
    /// </summary>
    [HideInInspector] public GameObject slotToPick;
    [HideInInspector] public GameObject slotToDrop;
    /// <summary>
    /// Holds the data last read from disk or last written by SaveGame; in the menu, AddCorn,
    /// SpendCorn and UpdateTotalCorn edit its house array instead of scene houses.
    /// </summary>
    [HideInInspector] public SaveData loadedData;
    /// <summary>
    /// Set only after data.dat was found and, when required, passed the checksum; a deserialization
    /// exception sets it back to false.
    /// </summary>
    [HideInInspector] public bool haveData = false;

    [Header("Параметры загрузки данных из файла")]
    public bool dataLoaded = false;
    /// <summary>
    /// Set after every LoadGame, with or without a save; pause and quit save only once it is true,
    /// so no file is written before the first load has run.
    /// </summary>
    public bool dataLoadComplete = false;
    /// <summary>
    /// When set, the menu load deletes both save files before reading, so the session starts from
    /// defaults.
    /// </summary>
    public bool clearSave = false;
    /// <summary>
    /// When false, data.dat is deserialized without comparing its hash to check.dat.
    /// </summary>
    public bool useCheckSum;

    [Header("Стартовая позиция игрока")]
    public Vector3 playerStartPos;
    /// <summary>
    /// House components under the Houses object in child order; saved entry i is matched to
    /// houses[i] by position.
    /// </summary>
    [HideInInspector] public House[] houses;
    [HideInInspector] public GameObject wifeObjs;
    [HideInInspector] public GameObject foodHeapBillboard, wifeBillboard;
    [HideInInspector] public Text foodHeapText;
    /// <summary>
    /// Both are read by UpdateSkinMesh, so skin textures can only be set after a game scene load
    /// has assigned them.
    /// </summary>
    private GameObject wingsObj, bodyObj;

    [Header("Текущее кол-во орехов")]
    public int totalCornAmount = 0;
    [Header("Параметры лидербордов")]
    public int totalCornForGame = 0;
    public long totalExp;

    [HideInInspector] public GoldCorn[] goldCorns;
    public int curGoldCorns = 0;
    /// <summary>
    /// Defaults to 30 and is replaced by the saved maximum in LoadGame; the menu shows it as
    /// cur/max.
    /// </summary>
    [HideInInspector] public int maxGoldCorns = 30;

    /// <summary>
    /// These three bonuses change only through skins 2 and 3 in Equip.
    /// </summary>
    [HideInInspector] public float foodChanceInc = 0;
    [HideInInspector] public float branchChanceInc = 0;
    [HideInInspector] public int foodStoreQualityInc = 0;

    [HideInInspector] public float moveSpeedInc = 0;
    /// <summary>
    /// Raised by skin 8 in Equip.
    /// </summary>
    [HideInInspector] public float freezeResist = 0;

    [Header("Заблокированы ли сейчас действия игрока")]
    public bool actionPause = false;
    public bool isDead = false;
    [Header("Параметры опыта")]
    public int curExp = 0;
    [Header("Параметры сытости")]
    public int curHungry = 50;
    public int maxHungry = 100;
    [Header("Параметры здоровья")]
    public int maxHealth = 100;
    /// <summary>
    /// Saved as a whole percentage of maxHealth and rebuilt from that percentage after the level is
    /// restored.
    /// </summary>
    public int curHealth = 50;
    public int healthPerLevel = 10;
    /// <summary>
    /// Threshold for the next level; it grows by maxExpPerLevel on each level, so level 3 needs 100
    /// + 2 × 15 = 130.
    /// </summary>
    public int maxExp = 100;
    public int maxExpPerLevel = 15;
    public int level = 1;
    [Header("Параметры температуры (зима)")]
    public FreezeStats freezeStats;
    [Header("Параметры сна")]
    public int curSleep = 50;
    public int maxSleep = 100;
    public int sleepOutside = 15;
    public int sleepInsideHouse = 30;
    public int sleepInsideNest = 100;
    public int sleepEnableValue = 900;
    [Header("Разные параметры")]
    public bool sleeping = false;
    public bool thirsty = false;
    public float diggingSpeed = 2.5f;
    /// <summary>
    /// Raised by attackPerLevel on every level divisible by 3, so level 7 has gained it twice (at 3
    /// and 6).
    /// </summary>
    public int attackDamage = 10;
    public int attackPerLevel = 1;
    public float attackRange = 4f;
    public float attackInterval = 1f;
    /// <summary>
    /// Vector3.zero means no saved position; SaveGame sets haveSavePos only for a non-zero value.
    /// </summary>
    public Vector3 savePos = Vector3.zero;

    [Header("Кол-во опыта за различные действия")]
    public int expForSleep = 8;
    public int expForEat = 2;
    public int expForDrink = 2;
    public int expForCollect = 4;
    public int expForGoldCorn = 15;
    public int expForAdvertisement = 30;
    public int acornForAdvertisement = 100;

    [Header("Параметры тела(обновление каждую секунду) \n")]
    public float hungryIncInterval = 3f;
    public int hungryIncValue = 1;
    public float sleepIncInterval = 6f;
    public int sleepIncValue = 1;
    public int healthLostValue = 1;
    public float drinkWaterInterval = 20f;
    public float drinkWaterSatietyPercent = 0.1f;
    /// <summary>
    /// In the first season scene, the wife objects are shown once level reaches this value and no
    /// wife has been taken.
    /// </summary>
    public int levelRequiredForWife = 2;
    [Header("Параметры семьи")]
    public bool haveWife = false;
    public bool haveKid = false;
    /// <summary>
    /// Only copied to and from the save in this class.
    /// </summary>
    public int familyHouseId = 0;
    public int foodFromHeapMultiplier = 10;

    [Header("Параметры дома")]
    public House house;
    public bool insideHouse = false;
    [Header("Параметры кучи в доме")]
    public float foodHeapStartScale = 0.2f;
    public float foodHeapEndScale = 0.9f;
    public float foodHeapStartTile = 0.2f;
    public float foodHeapEndTile = 1f;
    [Header("Параметры АИ")]
    public float aiBarActiveDistance = 20f;
    public AIScript aiTarget;
    [Header("Клавиши для действий (на пк)")]
    public KeyCode specialButtonKey;
    public KeyCode jumpButtonKey = KeyCode.Space;
    public KeyCode eatButtonKey;
    public KeyCode pickButtonKey;
    public KeyCode menuButtonKey;
    public KeyCode attackButtonKey;
    public KeyCode questHelpButtonKey;

    private void Awake()
    {
    }

    /// <summary>
    /// Each call adds one more sceneLoaded subscription, so it should run once; otherwise Load
    /// would run several times per scene.
    /// </summary>
    public void Init()
    {
        SceneManager.sceneLoaded += Load;
        StartCoroutine(SetLanguage());
    }

    /// <summary>
    /// Three cases: the menu scene reads the save and starts the rewarded ads; Preload does
    /// nothing; any other scene reads the save and then wires the player, houses, wives, gold
    /// corns, skin, quest and bars.
    /// </summary>
    public void Load(Scene scene, LoadSceneMode m)
    {
        if (scene.name.Equals("Menu"))
        {
            if (clearSave)
            {
                ClearSave();
            }
            LoadData();
            adScript.StartRewarder();
        }
        if(!scene.name.Equals("Menu") && !scene.name.Equals("Preload"))
        {
            LoadData();
            // GameObject.Find returns only active objects, so these named objects must exist and
            // be active when the scene finishes loading.
            GameObject playerObj = GameObject.Find("Squirrel");
            playerScript = playerObj.GetComponent<PlayerScript>();
            playerMove = playerObj.GetComponent<PlayerMove>();
            orbitCamera = Camera.main.gameObject.GetComponent<OrbitCamera>();

            slotToPick = GameObject.Find("SlotToPick");
            slotToDrop = GameObject.Find("SlotToDrop");
            houses = GameObject.Find("Houses").GetComponentsInChildren<House>();
            // Saved houses are copied by array position, not by houseId, so the order of children
            // under Houses must match the order used when the save was written.
            if(haveData && loadedData.houses!=null)
            {
                for (int i = 0; i < houses.Length; i++)
                {
                    
                    houses[i].curFood = loadedData.houses[i].curFood;
                    houses[i].maxFood = loadedData.houses[i].maxFood;
                    houses[i].curNest = loadedData.houses[i].curNest;
                    houses[i].completeNest = loadedData.houses[i].completeNest;
                    houses[i].haveNest = loadedData.houses[i].haveNest;
                    houses[i].playerVisited = loadedData.houses[i].isVisited;
                    houses[i].nestDurability = loadedData.houses[i].nestDurability;
                    // With lastHouseId set to -1 no house matches, and the player is placed at
                    // playerStartPos below.
                    if (loadedData.lastHouseId == houses[i].houseId)
                    {
                        house = houses[i];
                    }

                }
            }

            achieveScript.EventAction(AchievementsEvent.HOUSE_VISITED);

            wifeBillboard = GameObject.Find("WifeBillboard");
            foodHeapBillboard = GameObject.Find("FoodHeapBillboard");
            foodHeapText = GameObject.Find("FoodHeapText").GetComponent<Text>();
            // A known last house puts the player back inside it through EnterHouseButton instead
            // of at the start position.
            if (house != null)
            {
                playerScript.EnterHouseButton();
            }
            else
            {
                playerScript.transform.position = playerStartPos;
            }
            // Wife objects exist only in the first season scene; a wife already taken destroys
            // them for this scene, otherwise the level decides whether they are visible.
            if(Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[0])
            {
                wifeObjs = GameObject.Find("wifes");
                if (haveWife)
                {
                    Destroy(wifeObjs.gameObject);
                }
                else
                {
                    if (level >= levelRequiredForWife)
                    {
                        wifeObjs.SetActive(true);
                    }
                    else
                    {
                        wifeObjs.SetActive(false);
                    }
                }
            }

            if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[0])
            {
                GameObject goldCornsObj = GameObject.Find("GoldCorns");
                goldCorns = goldCornsObj.GetComponentsInChildren<GoldCorn>();
                // Limited to the shorter of the saved and scene arrays so indexing stays inside
                // both; with 25 saved states and 30 scene corns, only the first 25 get ids, and
                // picked flags are copied only when both lengths are equal.
                int lenght;
                if(loadedData!=null && loadedData.goldCornsState != null)
                {
                    lenght = Mathf.Min(loadedData.goldCornsState.Length, goldCorns.Length);
                }
                else
                {
                    lenght = goldCorns.Length;
                }
                for (int i = 0; i < lenght; i++)
                {
                    goldCorns[i].cornId = i;
                    if (haveData && loadedData.goldCornsState != null && loadedData.goldCornsState.Length == goldCorns.Length)
                    {
                        goldCorns[i].isPiked = loadedData.goldCornsState[i];
                    }
                    // A corn is hidden when gpScript.authenticated is false, when it was already
                    // picked, or when the counter has reached 30.
                    if (!gpScript.authenticated || goldCorns[i].isPiked || curGoldCorns >= 30)
                    {
                        goldCorns[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        goldCorns[i].gameObject.SetActive(true);
                    }
                }
            }

            // The wings must be active in the scene for Find to locate them; they are then hidden,
            // but with the renderer on, so they show when later set active.
            wingsObj = GameObject.Find("wings");
            wingsObj.SetActive(false);
            wingsObj.GetComponent<Renderer>().enabled = true;
            bodyObj = GameObject.Find("PlayerBody");


            // Applies the stored skin's bonus through Equip and marks it as selected, then sets
            // its textures.
            EquipSkin(Managers.windowManager.windowStore.curSkinSelected, true);
            UpdateSkinMesh();

            // A saved quest id of -1 means no quest, so a new one is prepared instead of restoring
            // progress.
            if (haveData && loadedData.curQuestId > -1)
            {
                Managers.questManager.questSpawner.LoadQuest(loadedData.curQuestId, loadedData.curQuestProgress, loadedData.neededQuestProgress);
            }
            else
            {
                StartCoroutine(Managers.questManager.questSpawner.Prepare());
            }                
            Debug.Log(" level loaded");
            adScript.AdLoad();
            // If the ad pause is still running while the player was dead or asleep, the screen
            // stays blocked as sleep; otherwise a dead player respawns and sleep is cleared.
            if (adScript.adPause && (isDead || sleeping))
            {
                sleeping = true;
                Managers.windowManager.windowGame.BlockScreen(PlayerManager.ActionPauseType.SLEEP, true);
            }
            else
            {
                if (isDead)
                {
                    playerScript.Respawn();                    
                }
                if (sleeping)
                {
                    sleeping = false;
                }
            }
            
            // The bars are refreshed last so that they show the values restored above.
            Managers.windowManager.windowGame.HealthBarUpdate();
            Managers.windowManager.windowGame.HungryBarUpdate();
            Managers.windowManager.windowGame.SleepBarUpdate();
            Managers.windowManager.windowGame.EXPBarUpdate();
            Managers.windowManager.windowGame.LevelBarUpdate();      


        }
    }

    /// <summary>
    /// A game scene builds a fresh snapshot from live objects. The menu starts from loadedData when
    /// a save was loaded and overwrites only stats, ads, settings and skins, keeping houses, quest
    /// and position. In Preload the default SaveData is written unchanged. The result becomes
    /// loadedData and is written to data.dat, and its SHA-1 is written to check.dat.
    /// </summary>
    public void SaveGame()
    {
        SaveData saveData = new SaveData();
        if (Managers.windowManager.levelName != "Menu" && Managers.windowManager.levelName != "Preload")
        {
            // Health is stored as a truncated percentage; 75 of 120 gives 62.5, saved as 62.
            saveData.curHealth = (int)(((float)curHealth / maxHealth) * 100f);
            saveData.maxHealth = maxHealth;
            saveData.isDead = isDead;
            saveData.curHungry = curHungry;
            saveData.maxHungry = maxHungry;
            saveData.curExp = curExp;
            saveData.maxExp = maxExp;
            saveData.totalExp = totalExp;
            saveData.level = level;
            saveData.curSleep = curSleep;
            saveData.maxSleep = maxSleep;
            saveData.thirsty = thirsty;
            saveData.sleeping = sleeping;
            if (Managers.questManager.questSpawner.curQuest!=null)
            {
                // The quest is stored by spawner index, and -1 marks the no-quest case that Load
                // checks with curQuestId > -1.
                saveData.curQuestId = Managers.questManager.questSpawner.curQuestIndex;
                saveData.curQuestProgress = Managers.questManager.questSpawner.curQuest.curQuestProgress;
                saveData.neededQuestProgress = Managers.questManager.questSpawner.curQuest.neededQuestProgress;
            }
            else
            {
                saveData.curQuestId = -1;
            }

            if (savePos!=Vector3.zero)
            {
                saveData.haveSavePos = true;
                saveData.savePosX = savePos.x;
                saveData.savePosY = savePos.y;
                saveData.savePosZ = savePos.z;
            }
            else
            {
                saveData.haveSavePos = false;
            }

            // HouseData is a struct, so each field is written into the array element in place
            // through its index.
            saveData.houses = new HouseData[houses.Length];
            for (int i = 0; i < houses.Length; i++)
            {
                saveData.houses[i].curFood = houses[i].curFood;
                saveData.houses[i].maxFood = houses[i].maxFood;
                saveData.houses[i].curNest = houses[i].curNest;
                saveData.houses[i].completeNest = houses[i].completeNest;
                saveData.houses[i].haveNest = houses[i].haveNest;
                saveData.houses[i].isVisited = houses[i].playerVisited;
                saveData.houses[i].nestDurability = houses[i].nestDurability;
            }
            if (house != null)
            {
                saveData.lastHouseId = house.houseId;
            }
            else
            {
                saveData.lastHouseId = -1;
            }
            
            saveData.haveWife = haveWife;
            saveData.haveKid = haveKid;
            saveData.familyHouseId = familyHouseId;

            saveData.totalCornAmount = totalCornAmount;
            saveData.totalCornForGame = totalCornForGame;
            // Gold corns exist only in the first season scene; in other scenes the state from the
            // last load is copied so it is not lost.
            if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[0])
            {
                saveData.goldCornsState = new bool[goldCorns.Length];
                for (int i = 0; i < goldCorns.Length; i++)
                {
                    saveData.goldCornsState[i] = goldCorns[i].isPiked;
                }
            }
            else
            {
                if(haveData && loadedData!=null && loadedData.goldCornsState != null)
                {
                    saveData.goldCornsState = new bool[loadedData.goldCornsState.Length];
                    for (int i = 0; i < loadedData.goldCornsState.Length; i++)
                    {
                        saveData.goldCornsState[i] = loadedData.goldCornsState[i];
                    }
                }
            }
            saveData.curGoldCorns = curGoldCorns;
            saveData.maxGoldCorns = maxGoldCorns;

            saveData.adPause = adScript.adPause;
            if(adScript.startPauseSystemTime != 0)
            {
                saveData.startPauseSystemTime = adScript.startPauseSystemTime;
            }
            else
            {
                saveData.startPauseSystemTime = 0;
            }
            if (adScript.timeFromSpawnAd != 0)
            {
                saveData.timeFromSpawnAd = adScript.timeFromSpawnAd;
            }
            else
            {
                saveData.timeFromSpawnAd = 0;
            }
            saveData.adPoints = adScript.curAdPoints;
            saveData.adEnable = adScript.adEnable;
            saveData.rewardedStartTimer = adScript.rewardedStartTimer;
            saveData.rewardedEnable = adScript.rewardedEnable;

            saveData.curViewDistance = Managers.windowManager.windowSettings.curVeiwDistance;
            saveData.curLanguage = Managers.windowManager.windowSettings.curLanguage;
            saveData.curGraphic = Managers.windowManager.windowSettings.curGraphic;
            saveData.curUIScale = Managers.windowManager.windowSettings.curUIScale;
            saveData.curSound = Managers.windowManager.windowSettings.curSound;

            saveData.curSkinSelected = Managers.windowManager.windowStore.curSkinSelected;
            // The skin dictionary is flattened into two parallel arrays in enumeration order;
            // LoadGame rebuilds it pair by pair.
            saveData.productName = new string[Managers.windowManager.windowStore.purchaser.skinsState.Count];
            saveData.productState = new bool[Managers.windowManager.windowStore.purchaser.skinsState.Count];
            int i4 = 0;
            foreach (KeyValuePair<string, bool> kvp in Managers.windowManager.windowStore.purchaser.skinsState)
            {
                saveData.productName[i4] = kvp.Key;
                saveData.productState[i4] = kvp.Value;
                i4++;
            }            
        }
        else
        {
            if(Managers.windowManager.levelName != "Preload")
            {
                if (haveData && dataLoaded)
                {
                    // SaveData is a class, so this shares the loadedData object, and the edits
                    // below change loadedData as well.
                    saveData = loadedData;
                }
                // In the menu this sums loadedData's houses, so the saved acorn total matches the
                // edited house stores.
                UpdateTotalCorn();
                saveData.curGoldCorns = curGoldCorns;
                saveData.totalCornAmount = totalCornAmount;
                saveData.totalCornForGame = totalCornForGame;
                saveData.curHealth = (int)(((float)curHealth / maxHealth) * 100f);
                saveData.maxHealth = maxHealth;
                saveData.curHungry = curHungry;
                saveData.maxHungry = maxHungry;
                saveData.curExp = curExp;
                saveData.maxExp = maxExp;
                saveData.totalExp = totalExp;
                saveData.level = level;
                saveData.curSleep = curSleep;
                saveData.maxSleep = maxSleep;

                saveData.rewardedEnable = adScript.rewardedEnable;
                saveData.rewardedStartTimer = adScript.rewardedStartTimer;

                saveData.adPause = adScript.adPause;
                if (adScript.startPauseSystemTime != 0)
                {
                    saveData.startPauseSystemTime = adScript.startPauseSystemTime;
                }
                else
                {
                    saveData.startPauseSystemTime = 0;
                }
                if (adScript.timeFromSpawnAd != 0)
                {
                    saveData.timeFromSpawnAd = adScript.timeFromSpawnAd;
                }
                else
                {
                    saveData.timeFromSpawnAd = 0;
                }
                saveData.adPoints = adScript.curAdPoints;
                saveData.adEnable = adScript.adEnable;
                saveData.rewardedStartTimer = adScript.rewardedStartTimer;
                saveData.rewardedEnable = adScript.rewardedEnable;

                saveData.curViewDistance = Managers.windowManager.windowSettings.curVeiwDistance;
                saveData.curLanguage = Managers.windowManager.windowSettings.curLanguage;
                saveData.curGraphic = Managers.windowManager.windowSettings.curGraphic;
                saveData.curUIScale = Managers.windowManager.windowSettings.curUIScale;
                saveData.curSound = Managers.windowManager.windowSettings.curSound;

                saveData.curSkinSelected = Managers.windowManager.windowStore.curSkinSelected;
                if (Managers.windowManager.windowStore.purchaser.skinsState != null)
                {
                    saveData.productName = new string[Managers.windowManager.windowStore.purchaser.skinsState.Count];
                    saveData.productState = new bool[Managers.windowManager.windowStore.purchaser.skinsState.Count];
                    int i4 = 0;
                    foreach (KeyValuePair<string, bool> kvp in Managers.windowManager.windowStore.purchaser.skinsState)
                    {
                        saveData.productName[i4] = kvp.Key;
                        saveData.productState[i4] = kvp.Value;
                        i4++;
                    }
                }                
                
            }
        }

        // Later menu edits by AddCorn and SpendCorn and the next menu save work on this snapshot.
        loadedData = saveData;

        
        // FileMode.Create truncates any old file; the file is then reopened and hashed, so
        // check.dat holds the 20-byte SHA-1 of exactly the bytes written.
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        Stream fileStreamData = File.Open(Application.persistentDataPath + "data.dat", FileMode.Create);
        using (fileStreamData)
        {
            binaryFormatter.Serialize(fileStreamData, saveData);
        }

        fileStreamData = File.Open(Application.persistentDataPath + "data.dat", FileMode.Open);
        byte[] file_sha1 = SHA1.Create().ComputeHash(fileStreamData); 
        fileStreamData.Close();

        fileStreamData = File.Open(Application.persistentDataPath + "check.dat", FileMode.Create);
        fileStreamData.Write(file_sha1, 0, file_sha1.Length);
        fileStreamData.Close();
    }

    /// <summary>
    /// Hashes data.dat, reads check.dat when it exists, and with useCheckSum on deserializes only
    /// when the two match, deleting both files on a mismatch. With useCheckSum off it deserializes
    /// directly. LoadGame runs in every case.
    /// </summary>
    private void LoadData()
    {
        if (File.Exists(Application.persistentDataPath + "data.dat"))
        {
            loadedData = new SaveData();

            Stream fileStreamData = File.Open(Application.persistentDataPath + "data.dat", FileMode.Open);
            byte[] file_sha1 = SHA1.Create().ComputeHash(fileStreamData);
            fileStreamData.Close();

            // Stays empty when check.dat does not exist.
            byte[] loadedChecksum = new byte[0];
            if (File.Exists(Application.persistentDataPath + "check.dat"))
            {
                fileStreamData = File.Open(Application.persistentDataPath + "check.dat", FileMode.Open);
                loadedChecksum = new byte[fileStreamData.Length];
                fileStreamData.Read(loadedChecksum, 0, loadedChecksum.Length);
                fileStreamData.Close();
            }
            if (useCheckSum)
            {
                // Both byte arrays are turned into UTF-8 strings and compared as strings.
                if (Encoding.UTF8.GetString(file_sha1).Equals(Encoding.UTF8.GetString(loadedChecksum)))
                {
                    Debug.Log("Check sum OKAY");
                    haveData = true;

                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    // The binder allows only the save types; any other type throws, the catch
                    // below sets haveData to false, and loadedData keeps the empty SaveData
                    // created above.
                    binaryFormatter.Binder = new SaveDataBinder();
                    fileStreamData = File.Open(Application.persistentDataPath + "data.dat", FileMode.Open);
                    try
                    {
                        loadedData = (SaveData)binaryFormatter.Deserialize(fileStreamData);
                    }
                    catch (System.Exception e)
                    {
                        Debug.Log(e.Message + " PlayerManager.cs LoadData()");
                        haveData = false;
                    }
                    fileStreamData.Close();
                }
                else
                {
                    Debug.Log("Check sum BAD");
                    // Both files are deleted, so the next SaveGame writes a new pair.
                    ClearSave();
                }
            }
            else
            {
                haveData = true;

                BinaryFormatter binaryFormatter1 = new BinaryFormatter();
                binaryFormatter1.Binder = new SaveDataBinder();
                fileStreamData = File.Open(Application.persistentDataPath + "data.dat", FileMode.Open);
                try
                {
                    loadedData = (SaveData)binaryFormatter1.Deserialize(fileStreamData);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message + " PlayerManager.cs LoadData()");
                    haveData = false;
                }
                fileStreamData.Close();
            }            
        }
        else
        {
            haveData = false;
        }
        LoadGame();
    }

    /// <summary>
    /// With saved data, copies values into this component, the ads script, the menu, the settings,
    /// the store and the child manager, and rebuilds level-based stats. Without it, detects the
    /// language and gives the store a skin table where only skin_simple is owned. dataLoadComplete
    /// is set in both cases.
    /// </summary>
    private void LoadGame()
    {
        if (haveData)
        {
            Managers.windowManager.windowMenu.levelText.text = loadedData.level.ToString();
            curGoldCorns = loadedData.curGoldCorns;
            if(curGoldCorns > maxGoldCorns)
            {
                curGoldCorns = maxGoldCorns;
            }
            maxGoldCorns = loadedData.maxGoldCorns;
            totalCornAmount = loadedData.totalCornAmount;
            totalCornForGame = loadedData.totalCornForGame;
            totalExp = loadedData.totalExp;

            // Only a saved false is copied, so a save can turn ads off but never turns them back
            // on.
            if (!loadedData.adEnable)
            {
                adScript.adEnable = loadedData.adEnable;
            }
            adScript.rewardedStartTimer = loadedData.rewardedStartTimer;
            adScript.rewardedEnable = loadedData.rewardedEnable;

            if (!Managers.playerManager.adScript.adEnable)
            {
                Managers.windowManager.windowMenu.removeAdsPanelObj.SetActive(false);
            }
            else
            {
                Managers.windowManager.windowMenu.removeAdsPanelObj.SetActive(true);
            }

            UpdateTotalCorn();
            Managers.windowManager.windowMenu.cornAmountText.text = string.Format(" x {0}", totalCornAmount);
            Managers.windowManager.windowMenu.goldCornAmountText.text = string.Format(" {0}/{1}", curGoldCorns, maxGoldCorns);

            Managers.windowManager.windowSettings.curVeiwDistance = loadedData.curViewDistance;
            Managers.windowManager.windowSettings.curGraphic = loadedData.curGraphic;
            Managers.windowManager.windowSettings.curUIScale = loadedData.curUIScale;
            // The language index is set to 1 here instead of the saved curLanguage.
            Managers.windowManager.windowSettings.curLanguage = 1;
            Managers.windowManager.windowSettings.curSound = loadedData.curSound;
            Managers.windowManager.windowSettings.LoadSettings();
            // The UI scale is applied only once the settings window has its CanvasScaler.
            StartCoroutine(WaitCanvasScaler());

            // Rebuilt from the parallel name and state arrays; a repeated name keeps its first
            // state, and skin_ice is added as not owned when the save lacks it.
            Managers.windowManager.windowStore.purchaser.skinsState = new Dictionary<string, bool>();
            for (int i = 0; i < loadedData.productName.Length; i++)
            {
                if (!Managers.windowManager.windowStore.purchaser.skinsState.ContainsKey(loadedData.productName[i]))
                {
                    Managers.windowManager.windowStore.purchaser.skinsState.Add(loadedData.productName[i], loadedData.productState[i]);
                }
            }
            if (!Managers.windowManager.windowStore.purchaser.skinsState.ContainsKey("skin_ice"))
            {
                Managers.windowManager.windowStore.purchaser.skinsState.Add("skin_ice", false);
            }
            Managers.windowManager.windowStore.curSkinSelected = loadedData.curSkinSelected;


            curExp = loadedData.curExp;
            curSleep = loadedData.curSleep;
            maxSleep = loadedData.maxSleep;

            curHungry = loadedData.curHungry;
            maxHungry = loadedData.maxHungry;
            haveKid = loadedData.haveKid;
            // A saved kid is restored as a child at stage 1 with its bars and buttons hidden, and
            // haveKid is then cleared.
            if (haveKid)
            {
                Managers.windowManager.windowGame.childBarInside.IsEnable = false;
                Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
                Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
                Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
                Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                Managers.windowManager.childSpecialButton.gameObject.SetActive(false);

                Managers.childManager.childStage = 1;
                Managers.childManager.curScale = Managers.childManager.startStageScale[Managers.childManager.childStage];
                haveKid = false;
            }
            haveWife = loadedData.haveWife;
            familyHouseId = loadedData.familyHouseId;


            thirsty = loadedData.thirsty;
            sleeping = loadedData.sleeping;

            isDead = loadedData.isDead;
            // The per-level bonuses of the current level are removed before replaying levels; at
            // level 4 with maxExp 145, 145 − 3 × 15 gives 100, and attackDamage loses 4 / 3 = 1
            // step; replaying to saved level 3 calls LvlUpStats twice and gives maxExp 130.
            maxExp -= (level - 1) * maxExpPerLevel;
            maxHealth -= (level - 1) * healthPerLevel;
            attackDamage -= level / 3 * attackPerLevel;
            level = 1;
            for (int i = 1; i < loadedData.level; i++)
            {
                LvlUpStats();
            }
            // Health is rebuilt from the saved percentage after maxHealth is final; 62 percent of
            // 130 gives 80.6, stored as 80.
            curHealth = (int)((maxHealth / 100f) * loadedData.curHealth);
            if (loadedData.haveSavePos)
            {
                savePos = new Vector3(loadedData.savePosX, loadedData.savePosY, loadedData.savePosZ);
            }

            totalCornAmount = loadedData.totalCornAmount;
            totalCornForGame = loadedData.totalCornForGame;

            curGoldCorns = loadedData.curGoldCorns;
            maxGoldCorns = loadedData.maxGoldCorns;

            adScript.adPause = loadedData.adPause;
            adScript.startPauseSystemTime = loadedData.startPauseSystemTime;
            adScript.timeFromSpawnAd = loadedData.timeFromSpawnAd;
            adScript.curAdPoints = loadedData.adPoints;            
            dataLoaded = true;
        }
        else
        {
            // First run without a usable save: the language is detected and applied before the
            // settings load.
            Managers.windowManager.windowSettings.DetectLanguage();
            Managers.windowManager.windowSettings.ChangeLanguage();
            Managers.windowManager.windowSettings.LoadSettings();
            StartCoroutine(WaitCanvasScaler());
            Managers.windowManager.windowStore.purchaser.skinsState = new Dictionary<string, bool>();
            for (int i = 0; i < Managers.windowManager.windowStore.skinNames.Length; i++)
            {
                if (!Managers.windowManager.windowStore.purchaser.skinsState.ContainsKey(Managers.windowManager.windowStore.skinNames[i]))
                {
                    Managers.windowManager.windowStore.purchaser.skinsState.Add(Managers.windowManager.windowStore.skinNames[i], false);
                }
            }
            // The default skin is the only one owned when no save exists.
            Managers.windowManager.windowStore.purchaser.skinsState["skin_simple"] = true;
        }
        dataLoadComplete = true;
    }

    /// <summary>
    /// Polls once per frame until the settings window has a CanvasScaler, then applies the UI
    /// scale.
    /// </summary>
    IEnumerator WaitCanvasScaler()
    {
        while(Managers.windowManager.windowSettings.canvasScaler == null)
        {
            yield return null;
        }
        Managers.windowManager.windowSettings.ChangeUIScale();
    }

    /// <summary>
    /// Deletes the hash and data files; a missing file is skipped.
    /// </summary>
    public void ClearSave()
    {
        if (File.Exists(Application.persistentDataPath + "check.dat"))
            File.Delete(Application.persistentDataPath + "check.dat");
        if (File.Exists(Application.persistentDataPath + "data.dat"))
            File.Delete(Application.persistentDataPath + "data.dat");
    }

    /// <summary>
    /// Per-house snapshot inside SaveData; because it is a struct, the menu branches of AddCorn and
    /// SpendCorn change curFood through the array index.
    /// </summary>
    [System.Serializable]
    public struct HouseData
    {
        public int houseId;
        public int curFood;
        public int maxFood;
        public int curNest;
        public int completeNest;
        public bool haveNest;
        public int nestDurability;
        public bool isVisited;
    }

    /// <summary>
    /// Serialized with BinaryFormatter; the field initializers give every new instance a curQuestId
    /// of -1 and a maxGoldCorns of 30.
    /// </summary>
    [System.Serializable]
    public class SaveData
    {
        public int curHealth;
        public int maxHealth;
        public bool isDead;

        public int curHungry;
        public int maxHungry;

        public int curSleep;
        public int maxSleep;


        public int curExp;
        public int maxExp;
        public long totalExp;
        public int level;

        public bool thirsty;
        public bool sleeping;

        public int lastHouseId;
        public float savePosX;
        public float savePosY;
        public float savePosZ;
        public bool haveSavePos;

        public bool haveWife;
        public bool haveKid;
        public int familyHouseId;
        public HouseData[] houses;

        public int totalCornAmount;
        public int totalCornForGame;
        public bool[] goldCornsState;

        public int curGoldCorns;
        public int maxGoldCorns = 30;

        //квест
        public int curQuestId = -1;
        public int curQuestProgress;
        public int neededQuestProgress;

        //реклама
        public bool adPause;
        public long startPauseSystemTime;
        public int timeFromSpawnAd;
        public int adPoints;
        public bool adEnable;
        public long rewardedStartTimer;
        public bool rewardedEnable;

        public float curViewDistance;
        public int curLanguage;
        public int curGraphic;
        public float curUIScale;
        public float curSound;

        public int curSkinSelected;
        public bool[] productState;
        public string[] productName;
    }

    /// <summary>
    /// Resolves only SaveData, HouseData and HouseData[] by full type name, ignoring the assembly
    /// name; any other name throws SerializationException, which makes LoadData drop the save.
    /// </summary>
    private sealed class SaveDataBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(SaveData).FullName)
            {
                return typeof(SaveData);
            }
            if (typeName == typeof(HouseData).FullName)
            {
                return typeof(HouseData);
            }
            if (typeName == typeof(HouseData[]).FullName)
            {
                return typeof(HouseData[]);
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }

    /// <summary>
    /// The menu sums curFood over loadedData's houses, other scenes over the scene houses; a null
    /// array gives 0.
    /// </summary>
    public void UpdateTotalCorn()
    {
        if (Managers.windowManager.levelName == "Menu")
        {
            int temp = 0;
            if (loadedData.houses != null)
            {
                for (int i = 0; i < loadedData.houses.Length; i++)
                {
                    temp += loadedData.houses[i].curFood;
                }
            }
            totalCornAmount = temp;
        }
        else
        {            
            int temp = 0;
            if (houses != null)
            {
                for (int i = 0; i < houses.Length; i++)
                {
                    temp += houses[i].curFood;
                }
            }
            totalCornAmount = temp;
        }
    }

    /// <summary>
    /// Takes acorns first from the last house and then from houses in array order until the amount
    /// is covered. With 30 to spend, a last house holding 10, houses[0] 5 and houses[1] 40, the
    /// result is 0, 0 and 25. If all houses together hold less, all end at 0 and the rest is not
    /// taken from anywhere.
    /// </summary>
    public void SpendCorn(int amount)
    {
        if(Managers.windowManager.levelName == "Menu")
        {
            int temp = amount;
            // The menu branch uses lastHouseId as an index into loadedData.houses.
            if(loadedData.houses.Length != 0 && loadedData.lastHouseId != -1)
            {
                if (loadedData.houses[loadedData.lastHouseId].curFood != 0)
                {
                    if (loadedData.houses[loadedData.lastHouseId].curFood - temp >= 0)
                    {
                        loadedData.houses[loadedData.lastHouseId].curFood -= temp;
                        temp = 0;
                    }
                    else
                    {
                        temp -= loadedData.houses[loadedData.lastHouseId].curFood;
                        loadedData.houses[loadedData.lastHouseId].curFood = 0;
                    }
                }
            }
            // When the last house already covered the amount, temp is 0 and the first pass of the
            // loop stops without changing anything.
            for (int i = 0; i < loadedData.houses.Length; i++)
            {
                if (loadedData.houses[i].curFood - temp >= 0)
                {
                    loadedData.houses[i].curFood -= temp;
                    break;
                }
                else
                {
                    temp -= loadedData.houses[i].curFood;
                    loadedData.houses[i].curFood = 0;
                }
            }
        }
        else
        {
            int temp = amount;
            if (house != null)
            {
                if (house.curFood != 0)
                {
                    if (house.curFood - temp >= 0)
                    {
                        house.curFood -= temp;
                        temp = 0;
                    }
                    else
                    {
                        temp -= house.curFood;
                        house.curFood = 0;
                    }
                    // Only the last house gets HouseStateUpdate; houses drained in the loop below
                    // do not.
                    house.HouseStateUpdate();
                }
            }

            for (int i = 0; i < houses.Length; i++)
            {
                if (houses[i].curFood - temp >= 0)
                {
                    houses[i].curFood -= temp;
                    break;
                }
                else
                {
                    temp -= houses[i].curFood;
                    houses[i].curFood = 0;
                }
            }
            playerScript.UpdateButtons();
        }
        
    }

    /// <summary>
    /// Puts acorns first into the last house up to maxFood and then spreads the rest over houses in
    /// array order. With 50 to add, a last house at 90/100, houses[0] at 100/100 and houses[1] at
    /// 20/100, the last house reaches 100, houses[0] stays full, and houses[1] reaches 60. Acorns
    /// left when every house is full are dropped.
    /// </summary>
    public void AddCorn(int amount)
    {
        totalCornForGame += amount;
        
        if (Managers.windowManager.levelName == "Menu")
        {
            int temp = amount;
            // The menu branch changes nothing when the save has no houses, though totalCornForGame
            // has already been raised.
            if(loadedData.houses != null && loadedData.houses.Length != 0)
            {
                if (loadedData.lastHouseId != -1)
                {
                    if (loadedData.houses[loadedData.lastHouseId].curFood + temp >= loadedData.houses[loadedData.lastHouseId].maxFood)
                    {
                        temp -= loadedData.houses[loadedData.lastHouseId].maxFood - loadedData.houses[loadedData.lastHouseId].curFood;
                        loadedData.houses[loadedData.lastHouseId].curFood = loadedData.houses[loadedData.lastHouseId].maxFood;
                    }
                    else
                    {
                        loadedData.houses[loadedData.lastHouseId].curFood += temp;
                        temp = 0;
                    }
                }
                for (int i = 0; i < loadedData.houses.Length; i++)
                {
                    if (loadedData.houses[i].curFood + temp < loadedData.houses[i].maxFood)
                    {
                        loadedData.houses[i].curFood += temp;
                        break;
                    }
                    else
                    {
                        temp -= loadedData.houses[i].maxFood - loadedData.houses[i].curFood;
                        loadedData.houses[i].curFood = loadedData.houses[i].maxFood;
                    }
                }
            }
        }
        else
        { 
            int temp = amount;
            if (house != null)
            {
                if (house.curFood + temp >= house.maxFood)
                {
                    temp -= house.maxFood - house.curFood;
                    house.curFood = house.maxFood;
                }
                else
                {
                    house.curFood += temp;
                    temp = 0;
                }
                house.HouseStateUpdate();
            }

            for (int i = 0; i < houses.Length; i++)
            {
                // A house filled exactly to maxFood fails this test, is set to max and the loop
                // continues with 0 left, stopping at the next house below max.
                if (houses[i].curFood + temp < houses[i].maxFood)
                {
                    houses[i].curFood += temp;
                    break;
                }
                else
                {
                    temp -= houses[i].maxFood - houses[i].curFood;
                    houses[i].curFood = houses[i].maxFood;
                }
            }
            playerScript.UpdateButtons();
        }
        
    }

    /// <summary>
    /// With equipOn, adds the skin's bonus and makes it the selected skin; without it, removes the
    /// bonus but keeps the selection. An index of -1 only refreshes the textures.
    /// </summary>
    public void EquipSkin(int skinInd = -1, bool equipOn = false)
    {
        if(equipOn)
        {
            if(skinInd!=-1)
            {
                Equip(skinInd, 1);
                Managers.windowManager.windowStore.curSkinSelected = skinInd;
            }
        }
        else
        {
            if (skinInd != -1)
            {
                Equip(skinInd, -1);
            }
        }        
        UpdateSkinMesh();
    }

    /// <summary>
    /// curSkinSelected indexes both texture arrays, so it must be valid for each of them. Reading
    /// Renderer.material gives each renderer its own material instance.
    /// </summary>
    public void UpdateSkinMesh()
    {      
        bodyObj.GetComponent<Renderer>().material.mainTexture = Managers.windowManager.windowStore.skinBodyTextures[Managers.windowManager.windowStore.curSkinSelected];
        wingsObj.GetComponent<Renderer>().material.mainTexture = Managers.windowManager.windowStore.skinWingsTextures[Managers.windowManager.windowStore.curSkinSelected];
    }

    /// <summary>
    /// equipStatus 1 adds a skin's bonus and -1 takes it away, so equip followed by unequip returns
    /// each value to where it was; skin 4 sets a flag instead, and skin 7 and unknown indexes
    /// change nothing.
    /// </summary>
    public void Equip(int index, int equipStatus = -1)
    {
        switch (index)
        {
            case 0:
                playerMove.jumpSpeed += Managers.windowManager.windowStore.ace_JumpInc * equipStatus;
                break;
            case 1:
                expMultiplier += Managers.windowManager.windowStore.gray_ExpMultiplierInc * equipStatus;
                break;
            case 2:
                foodChanceInc += Managers.windowManager.windowStore.druid_SpawnFoodChanceInc * equipStatus;
                branchChanceInc += Managers.windowManager.windowStore.druid_SpawnBranchChanceInc * equipStatus;
                break;
            case 3:
                foodStoreQualityInc += Managers.windowManager.windowStore.gold_IncreaseFoodQualityValue * equipStatus;
                break;
            case 4:
                if (equipStatus == -1)
                {
                    beastAggressionEnabled = true;
                }
                else
                {
                    beastAggressionEnabled = false;
                }
                break;
            case 5:
                playerMove.moveSpeed += Managers.windowManager.windowStore.storm_MoveSpeedInc * equipStatus;
                break;
            case 6:
                attackMultiplier += Managers.windowManager.windowStore.cyborg_attackDamageInc * equipStatus;
                maxHealth = maxHealth + (int)(Managers.windowManager.windowStore.cyborg_healthInc * equipStatus);
                break;
            case 7:
                break;
            case 8:
                freezeResist += Managers.windowManager.windowStore.ice_freezeResist * equipStatus;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Scales the gain by expMultiplier, adds it to the lifetime and current totals, and levels up
    /// as often as curExp covers maxExp. With maxExp 100, curExp 90 and a gain of 50, curExp
    /// reaches 140, one level-up leaves 40, and maxExp becomes 115. The particle and level-up popup
    /// run only while the game window is active.
    /// </summary>
    public void ExpGain(int amount)
    {
        bool levelUpTrigger = false;
        amount = (int)(amount * expMultiplier);
        totalExp += amount;
        curExp += amount;
        if (curExp >= maxExp)
        {
            Managers.soundManager.PlayAudioClip(SoundIndex.QUEST_COMPLETE);
            if (Managers.windowManager.windowGame.gameObject.activeSelf)
            {
                playerScript.levelParticle.Play();
                levelUpTrigger = true;
            }
        }
        // A single large gain can cross several thresholds, and each crossing reports its own
        // LEVEL_UP event.
        while (curExp >= maxExp)
        {
            achieveScript.EventAction(AchievementsEvent.LEVEL_UP);
            curExp -= maxExp;
            LvlUpStats();
        }

        if (levelUpTrigger)
        {
            Managers.windowManager.windowGame.LevelUp();
        }

        if (Managers.windowManager.windowGame.gameObject.activeSelf)
        {
            Managers.windowManager.windowGame.EXPBarUpdate();
        }
        Managers.windowManager.windowGame.LevelBarUpdate();

        // Reaching the wife level shows the wife objects at once in the first season scene,
        // without waiting for the next load.
        if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[0] && level >= levelRequiredForWife && wifeObjs != null && !haveWife)
        {
            wifeObjs.SetActive(true);
        }
    }

    /// <summary>
    /// Adds one level with its exp, health and every-third-level attack bonuses; LoadGame relies on
    /// this to rebuild stats level by level.
    /// </summary>
    private void LvlUpStats()
    {
        level += 1;
        maxExp += maxExpPerLevel;
        maxHealth = maxHealth + healthPerLevel;
        curHealth += healthPerLevel;
        if (level % 3 == 0)
        {
            attackDamage = attackDamage + attackPerLevel;
        }
    }

    /// <summary>
    /// A dead player or one with no health gets the house entrance, or playerStartPos without a
    /// house, as savePos before the save is written.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (dataLoadComplete)
        {
            if (curHealth <= 0 || isDead)
            {
                if (house == null)
                {
                    savePos = playerStartPos;
                }
                else
                {
                    savePos = house.houseEnter.transform.position;
                }
            }
            SaveGame();
        }
    }

    /// <summary>
    /// Unity calls this both when pausing and when resuming; pauseStatus is not checked, so a save
    /// is written each time.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (dataLoadComplete)
        {
            if (curHealth <= 0 || isDead)
            {
                if (house == null)
                {
                    savePos = playerStartPos;
                }
                else
                {
                    savePos = house.houseEnter.transform.position;
                }
            }
            SaveGame();
        }        
    }

    /// <summary>
    /// Waits until the CallAndroidHelper singleton reports TranslateFin and only then applies the
    /// language.
    /// </summary>
    IEnumerator SetLanguage()
    {
        yield return new WaitUntil(() => { return MonoSingleton<CallAndroidHelper>.instance.TranslateFin; });
        Managers.windowManager.windowSettings.ChangeLanguage();
    }
}
