/*
 * Spawns the endless-road content ahead of the camera, along negative z: obstacles, enemies, cash,
 * power items and ammo pickups. Start gathers the children of named scene containers into arrays,
 * wraps them in GameObjectPool instances, reads the selected truck's lives and ammo pickup names,
 * and then schedules the spawners with InvokeRepeating. Each spawner returns early while carscript
 * reports pause or game over, and Update cancels the repeating calls for good once the game ends.
 * The static obstacle counter is shared with resetobjects, which decrements it when pooled
 * obstacles pass behind the camera.
 */
using UnityEngine;
using System;

public class createtrack : MonoBehaviour
{
    /// <summary>
    /// Count of live obstacles and enemies, capped at 10 by AddObstacles. It is static so
    /// resetobjects can give slots back, and Awake resets it so a reloaded scene starts from zero.
    /// </summary>
    public static int totalObstacles = 0;

    private string[] weaponsCollectibles;
    /// <summary>
    /// Obstacles spawned since the last enemy. When it reaches 2, the next AddObstacles call spawns
    /// an enemy instead and resets it, so the pattern runs obstacle, obstacle, enemy.
    /// </summary>
    private int countObstacles;
    /// <summary>
    /// Half-width of the road. Pickups get a random x in [-roadBoundary, roadBoundary], and Start
    /// sets it to 6.5.
    /// </summary>
    private float roadBoundary;
    private float trackYPos;
    /// <summary>
    /// Z of the last spawned obstacle or enemy, starting at 0. Each new one is placed 400 to 499
    /// units further along negative z from it.
    /// </summary>
    private float obstCurrentPos;
    private int AddEnvObjectDist = 100;
    private float AddObstaclesDist = 600f;
    /// <summary>
    /// Cash, power and ammo pickups appear at the camera's z minus these distances, so they come
    /// into view ahead of the truck.
    /// </summary>
    private int AddPointsCollectDist = 510;
    private int AddPowerCollectDist = 710;
    private int AddWeaponsCollectDist = 1500;

    private System.Random rnd = new System.Random();

    //difficulty variables
    private int lowDiffDist;
    private int midDiffDist;
    private int highDiffDist;

    /// <summary>
    /// Ammo pickups spawn only while the matching weapon's bulletsLeft is below these thresholds:
    /// under 30 for the primary, under 10 for the secondary.
    /// </summary>
    private int addAmmoCollectiblePrimaryAfter = 30;
    private int addAmmoCollectibleSecondaryAfter = 10;

    private int totalLifes;
    private string strData = string.Empty;
    private GameObject Weapon_Primary;
    private GameObject Weapon_Secondary;

    private enum Difficulty
    {
        low,
        mid,
        high
    }
    /// <summary>
    /// Pools built in Start. The public ones are read by other scripts, for example playerBullet
    /// and policecar take smallExpPool from this component.
    /// </summary>
    protected GameObjectPool cashPool;
    protected GameObjectPool enemiesPool;
    protected GameObjectPool obstPool;
    protected GameObjectPool powerItemsPool;
    protected GameObjectPool powerLifePool;
    public GameObjectPool bulletPool;
    public GameObjectPool smallExpPool;
    public GameObjectPool shellPool;
    public GameObjectPool grenadesPool;
    public GameObjectPool missilesPool;
    public GameObjectPool rocketsPool;

    private GameObject[] arrCashItems;
    private GameObject[] arrPowerItems;
    public GameObject[] arrObstaclesLevel3;
    /// <summary>
    /// Unlike the private arrays, arrObstacles and arrEnemies are not filled in Start, so they must
    /// already be set on the component when Start builds obstPool and enemiesPool.
    /// </summary>
    public GameObject[] arrObstacles;
    public GameObject[] arrEnemiesLevel4;
    public GameObject[] arrEnemies;
    private GameObject[] arrBullets;
    private GameObject[] arrGrenades;
    private GameObject[] arrMissiles;
    private GameObject[] arrRockets;
    private GameObject[] arrSmallExp;
    private GameObject[] arrShell;
    private GameObject[] arrPowerLife;

    Difficulty currDifficulty;

    private GameObject goPower;

    void Awake()
    {
        totalObstacles = 0;
    }

    /// <summary>
    /// Returns only the direct children of objMain, not grandchildren, in hierarchy order. An
    /// object with no children yields an empty array.
    /// </summary>
    GameObject[] getChilds(GameObject objMain)
    {
        GameObject[] arrChilds = new GameObject[objMain.transform.childCount];
        for (int k = 0; k < objMain.transform.childCount; k++)
        {
            arrChilds[k] = objMain.transform.GetChild(k).gameObject;
        }
        return arrChilds;
    }

    // Use this for initialization
    void Start()
    {
        // The children of each named container become the items of one pool below.
        arrCashItems = getChilds(GameObject.Find("_gameitems/_cashCollectibles"));
        arrPowerItems = getChilds(GameObject.Find("_gameitems/_powerItems"));
        arrBullets = getChilds(GameObject.Find("_gameitems/_bullets"));
        arrGrenades = getChilds(GameObject.Find("_gameitems/_grenades"));
        arrRockets = getChilds(GameObject.Find("_rockets"));
        arrMissiles = getChilds(GameObject.Find("_gameitems/_missiles"));
        arrSmallExp = getChilds(GameObject.Find("_gameitems/_explosions"));
        arrShell = getChilds(GameObject.Find("_gameitems/_bulletShell"));
        arrPowerLife = getChilds(GameObject.Find("_gameitems/_powerLife"));

        cashPool = new GameObjectPool(arrCashItems, true);
        bulletPool = new GameObjectPool(arrBullets, true);
        powerItemsPool = new GameObjectPool(arrPowerItems, true);
        smallExpPool = new GameObjectPool(arrSmallExp, true);
        shellPool = new GameObjectPool(arrShell, true);
        grenadesPool = new GameObjectPool(arrGrenades, true);
        rocketsPool = new GameObjectPool(arrRockets, true);
        missilesPool = new GameObjectPool(arrMissiles, true);
        enemiesPool = new GameObjectPool(arrEnemies, true);
        obstPool = new GameObjectPool(arrObstacles, true);
        powerLifePool = new GameObjectPool(arrPowerLife, true);

        currDifficulty = Difficulty.low;
        Weapon_Primary = GameObject.Find("playertruck/Weapon_Primary");
        Weapon_Secondary = GameObject.Find("playertruck/Weapon_Secondary");
        // The lives key is built from the selected truck index, so index 2 reads
        // "playertruck_2resistance". int.Parse throws if the stored value is not an integer.
        totalLifes = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_" + PlayerPrefs.GetInt("selectedtank") + "resistance"));

        // Index 0 or 1 gets only the primary ammo pickup. Indexes 2 and 3 add a second entry,
        // which AddWeaponsCollectibleSecondary reads at index 1.
        switch (PlayerPrefs.GetInt("selectedtank"))
        {
            case 0:
            case 1:
                weaponsCollectibles = new string[] { "ammo_bullet_SG" };
                break;
            case 2:
                weaponsCollectibles = new string[] { "ammo_bullet_SG", "ammo_rocket" };
                break;
            case 3:
                weaponsCollectibles = new string[] { "ammo_bullet_SG", "ammo_missile" };
                break;
        }

        roadBoundary = 6.5f;
        // Each spawner first runs after one full period and then repeats at that period: obstacles
        // every 5 s, cash every 4 s, primary ammo every 17 s, secondary ammo every 25 s.
        InvokeRepeating("AddObstacles", 5f, 5f);
        InvokeRepeating("AddPointsCollectibles", 4f, 4f);
        InvokeRepeating("AddWeaponsCollectiblePrimary", 17f, 17f);
        InvokeRepeating("AddWeaponsCollectibleSecondary", 25f, 25f);
    }

    /// <summary>
    /// Restarts the AddObstacles schedule at once, with no delay, using a shorter period for harder
    /// levels: 5, 3.5 or 2.5 seconds. CancelInvoke runs first so two schedules never run together.
    /// Any other string leaves the current schedule as it is.
    /// </summary>
    void setDifficulty(string difficulty)
    {
        switch (difficulty)
        {
            case "low":
                CancelInvoke("AddObstacles");
                InvokeRepeating("AddObstacles", 0f, 5f);
                break;
            case "mid":
                CancelInvoke("AddObstacles");
                InvokeRepeating("AddObstacles", 0f, 3.5f);
                break;
            case "high":
                CancelInvoke("AddObstacles");
                InvokeRepeating("AddObstacles", 0f, 2.5f);
                break;
        }
    }

    /// <summary>
    /// Switches the obstacle schedule through setDifficulty and places a prefab from
    /// Resources/prefabs/obstacles on the road at the camera's z minus the matching distance field.
    /// </summary>
    void ChangeDifficulty(string difficulty)
    {
        switch (difficulty)
        {
            case "low":
                setDifficulty("high");
                Instantiate(Resources.Load("prefabs/obstacles/lowdiff"), new Vector3(0, 0, Camera.main.transform.position.z - highDiffDist), Quaternion.identity);
                break;
            case "mid":
                setDifficulty("low");
                Instantiate(Resources.Load("prefabs/obstacles/middiff"), new Vector3(0, 0, Camera.main.transform.position.z - lowDiffDist), Quaternion.identity);
                break;
            case "high":
                setDifficulty("mid");
                Instantiate(Resources.Load("prefabs/obstacles/highdiff"), new Vector3(0, 0, Camera.main.transform.position.z - midDiffDist), Quaternion.identity);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Cancelling here stops the spawners permanently. A pause, by contrast, only makes each
        // call return early and leaves the schedule running.
        if (carscript.isGameOver == true)
        {
            CancelInvoke("AddObstacles");
            CancelInvoke("AddPointsCollectibles");
            CancelInvoke("AddWeaponsCollectiblePrimary");
            CancelInvoke("AddWeaponsCollectibleSecondary");
            return;
        }
    }

    void OnGUI1()
    {
        GUI.Box(new Rect(0, 0, 150, 100), strData);
    }

    /// <summary>
    /// Places a random pooled enemy at x 0, 400 to 499 units beyond obstCurrentPos, then reads its
    /// z back so the next obstacle keeps the same spacing. For example, with obstCurrentPos at -900
    /// and a roll of 450, the enemy lands at z -1350.
    /// </summary>
    void AddEnemy()
    {
        if (carscript.blnPause == true || carscript.isGameOver == true)
        {
            return;
        }

        GameObject go = enemiesPool.SpawnRandom(new Vector3(0f, 0f, obstCurrentPos - UnityEngine.Random.Range(400, 500)), Quaternion.identity);
        obstCurrentPos = go.transform.position.z;
    }

    /// <summary>
    /// A life pickup spawns only when the player has lost a life but still has at least one (1
    /// &lt;= lives &lt; totalLifes). A random power item spawns unless the storm is running. When
    /// both spawn, the power item goes 300 units further out, at camera z minus 1010 instead of
    /// 710, so the two do not share a spot.
    /// </summary>
    void AddPowerCollectibles()
    {
        bool addLifePower = false;
        if (carscript.blnPause == true || carscript.isGameOver == true)
        {
            return;
        }

        if (carscript.cntPlayerLife < totalLifes && carscript.cntPlayerLife >= 1)
        {
            addLifePower = true;
            powerLifePool.Spawn(new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary), 0f, Camera.main.transform.position.z - AddPowerCollectDist), Quaternion.identity, false);
        }

        if (carscript.stromstatus != carscript.StromStatus.running)
        {
            if (addLifePower)
                goPower = powerItemsPool.SpawnRandom(new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary), 0f, Camera.main.transform.position.z - (AddPowerCollectDist + 300)), Quaternion.identity);
            else
                goPower = powerItemsPool.SpawnRandom(new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary), 0f, Camera.main.transform.position.z - AddPowerCollectDist), Quaternion.identity);
        }
    }

    /// <summary>
    /// When the primary MachineGun has fewer than 30 bullets, loads the first ammo pickup from
    /// Resources/prefabs/power and places it at a random x, 1500 units beyond the camera. Because
    /// this runs every 17 s, pickups keep coming for as long as ammo stays low.
    /// </summary>
    void AddWeaponsCollectiblePrimary()
    {
        if (carscript.blnPause == true || carscript.isGameOver == true)
        {
            return;
        }

        if (Weapon_Primary.GetComponent<MachineGun>().bulletsLeft < addAmmoCollectiblePrimaryAfter)
        {
            Instantiate(Resources.Load("prefabs/power/" + weaponsCollectibles[0]), new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary), 0f, Camera.main.transform.position.z - AddWeaponsCollectDist), Quaternion.identity);
        }
    }

    void AddWeaponsCollectibleSecondary()
    {
        if (carscript.blnPause == true || carscript.isGameOver == true)
        {
            return;
        }

        // Skipped when no secondary weapon object was found in Start.
        if (Weapon_Secondary)
        {
            if (Weapon_Secondary.GetComponent<MachineGun>().bulletsLeft < addAmmoCollectibleSecondaryAfter)
            {
                Instantiate(Resources.Load("prefabs/power/" + weaponsCollectibles[1]), new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary), 0f, Camera.main.transform.position.z - AddWeaponsCollectDist), Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Picks one ammo pickup at random from the truck's list. Integer Random.Range excludes its
    /// upper bound, so the index runs from 0 to Length-1.
    /// </summary>
    void AddWeaponsCollectibles()
    {
        if (carscript.blnPause == true || carscript.isGameOver == true)
        {
            return;
        }
        Instantiate(Resources.Load("prefabs/power/" + weaponsCollectibles[UnityEngine.Random.Range(0, weaponsCollectibles.Length)]), new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary), 0f, Camera.main.transform.position.z - AddWeaponsCollectDist), Quaternion.identity);
    }

    void AddPointsCollectibles()
    {
        if (carscript.blnPause == true || carscript.isGameOver == true)
        {
            return;
        }

        // No cash spawns during the opening scenario. Otherwise a pooled cash item is placed 510
        // units beyond the camera at a random x.
        if (carscript.isStartingScenario == true)
        {
            return;
        }

        cashPool.Spawn(new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary), 0f, Camera.main.transform.position.z - AddPointsCollectDist), Quaternion.identity, true);
    }

    /// <summary>
    /// Does nothing while 10 obstacles and enemies are live. Otherwise each spawn is measured from
    /// obstCurrentPos rather than the camera, so spacing depends only on the previous obstacle.
    /// Trace: counts 0 and 1 spawn obstacles, count 2 spawns an enemy and resets the count to 0.
    /// </summary>
    void AddObstacles()
    {
        if (carscript.blnPause == true || carscript.isGameOver == true)
        {
            return;
        }

        if (totalObstacles < 10)
        {
            if (countObstacles == 2)
            {
                AddEnemy();
                countObstacles = 0;
            }
            else
            {
                GameObject go = obstPool.SpawnRandom(new Vector3(0f, 0f, obstCurrentPos - UnityEngine.Random.Range(400, 500)), Quaternion.identity);
                countObstacles++;
                obstCurrentPos = go.transform.position.z;
            }

            // Incremented after either branch, so enemies count toward the cap too. resetobjects
            // hands the slot back when an obstacle leaves.
            totalObstacles++;
        }
    }
}
