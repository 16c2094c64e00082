/*
 * Drives one gun turret that spawns projectile prefabs from a chosen shoot point, counts ammo down
 * and shows a muzzle flash with sound on the frame a shot is fired. Callers pick a side with
 * Fire_Primary or Fire_Secondary (or repeat it with StartFiring), which stores the shoot point and
 * starts the Weapon_Fire coroutine. That coroutine rate-limits and bursts calls to FireOneShot,
 * which places and launches each projectile and stamps the frame number that LateUpdate reads.
 * Player guns launch bullets toward negative z by velocity. Enemy guns push them along the shoot
 * point's backward axis with a force.
 */
using UnityEngine;
using System.Collections;

public class MachineGun : MonoBehaviour
{
    public  enum GunType {machinegun, turretgun, sentrygun, grenadelauncher, rocketlauncher, missilelauncher}
    public  float range = 1000.0f; 
    public  float fireRate = 0.05f; 
    public  float force = 10.0f; 
    public  float damage = 5.0f; 
    /// <summary>
    /// Decremented once per projectile and clamped at zero. Start loads it from GameplayUI for
    /// Primary and Secondary guns, and OnEnable refills it for non-player guns.
    /// </summary>
    public  int bulletsLeft;
    public  int bulletsPerClip = 5; 
    public  int clips = 5; 
    public  float reloadTime = 0.2f;
    public  Renderer muzzleFlash;
    private float nextFireTime = 0.0f;
    /// <summary>
    /// Frame number of the last shot. LateUpdate shows the flash only while Time.frameCount still
    /// equals it, so the flash lasts a single frame.
    /// </summary>
    private float m_LastFrameShot =-1f;
    public  static bool showCamera = false;
    /// <summary>
    /// Number of projectiles in one burst. Start overwrites it for the three gun-style types. For
    /// the other types it keeps its Inspector value, and a value of 0 means Weapon_Fire never
    /// fires.
    /// </summary>
    public  int roundsPerShot;
    public  float lagBetweenShots = 0.5f;
    public  int shotsFired;
    public  Transform ejectPoint;
    public  Rigidbody shell;
    public  GameObject bulletShell;
    public  GameObject bullet;
    public  Transform PrimaryShootPoint, SecondaryShootPoint;
    public  GunType guntype;
    public  bool isPlayerBullet = true;
    Transform playerT;
    public float WaitBetweenBullets=1;
    /// <summary>
    /// Spawn position for the next projectile. Fire_Primary and Fire_Secondary reset it, and
    /// FireOneShot moves it along z after each shot in a burst.
    /// </summary>
    private Vector3 vBulletPosition;
    private bool pauseFiring = false;
    GameObject objGamePlayUI;
    GameObjectPool bulletPool;
    GameObjectPool shellPool;
    GameObjectPool grenadesPool;
    GameObjectPool missilesPool;
    GameObjectPool rocketsPool;
    Transform trSpoint;
    ParticleEmitter hitParticles;
    #region Start,Update FixedUpdate & LateUpdate

    void OnEnable()
    {
        // Runs on every enable, so an enemy gun is refilled to 20 each time it is re-enabled.
        if(!isPlayerBullet)
        {
            bulletsLeft = 20;
        }
    }

    void Awake()
    {
        // Static, so this resets the flag for every MachineGun whenever any instance wakes.
        showCamera = false;
    }

    void Start()
    {
        // Every projectile pool and the ammo totals come from the object named "scriptObject". If
        // that object is missing, Start throws here.
        objGamePlayUI = GameObject.Find ("scriptObject");

        bulletPool = objGamePlayUI.GetComponent<createtrack>().bulletPool;
        shellPool =  objGamePlayUI.GetComponent<createtrack>().shellPool;
        grenadesPool = objGamePlayUI.GetComponent<createtrack>().grenadesPool;
        rocketsPool = objGamePlayUI.GetComponent<createtrack>().rocketsPool;
        missilesPool = objGamePlayUI.GetComponent<createtrack>().missilesPool;


        hitParticles = GetComponentInChildren<ParticleEmitter>();
        if (hitParticles) 
        {
            hitParticles.emit = false;
        }

        // Compares the name from its eighth character onward. A name shorter than 7 characters
        // throws, and any other suffix leaves bulletsLeft unchanged.
        if(gameObject.name.Substring(7).Equals("Primary"))
        {
            bulletsLeft = GameObject.Find ("scriptObject").GetComponent<GameplayUI>().rightsideAmmos;
        }
        else if(gameObject.name.Substring(7).Equals("Secondary"))
        {
            bulletsLeft = GameObject.Find ("scriptObject").GetComponent<GameplayUI>().leftsideAmmos;
        }
        switch (guntype)
        {
            case GunType.machinegun:
            roundsPerShot=1;
            lagBetweenShots =0.2f;
            break;
            case GunType.turretgun:
            roundsPerShot = 2;
            lagBetweenShots =0.2f;
            break;
            case GunType.sentrygun:
            roundsPerShot = 4;
            lagBetweenShots =0.2f;
            break;
        }
    }

    //Used for continuous firing
    public void StartFiring()
    {
        // The first shot comes 0.15 s after the call, then one every WaitBetweenBullets seconds.
        // Calling this twice stacks two schedules.
        InvokeRepeating("Fire_Primary", 0.15f, WaitBetweenBullets);           
    } 
    
    public void StopFiring()
    {
        // Cancels every pending repeat of Fire_Primary, including stacked ones.
        CancelInvoke("Fire_Primary");      
    }

    //used for enabling and disabling firing on gun
    private void PauseFiring()
    {
        // Weapon_Fire checks this flag only on entry, so a burst already under way still finishes.
        pauseFiring = true;
    }

    private void ResumeFiring()
    {
        pauseFiring = false;
    }

    //used for adding bullets on gun
    private void AddBullets(int bullets)
    {
        // There is no upper bound. bulletsPerClip and clips are not consulted.
        bulletsLeft += bullets;
    }

    void FixedUpdate()
    {
        
    }
      
    void LateUpdate () 
    {
        // While the game is over or paused, the flash keeps whatever state it had on the last
        // unpaused frame.
        if(carscript.isGameOver || carscript.blnPause)
            return;
            
        if(muzzleFlash)
        { 
            if (m_LastFrameShot == Time.frameCount)
            {
                // Gives the flash a random roll about its forward axis, so successive flashes look
                // different.
                muzzleFlash.transform.localRotation =
                    Quaternion.AngleAxis(UnityEngine.Random.value * 360f,
                                         Vector3.forward);
                muzzleFlash.enabled = true;
                if(GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().Play (); 
                }
            }
            else
            {
                muzzleFlash.enabled = false; 
            }
        }
    }
    #endregion

    #region Firing & Fire handler

    //called to invoke firing through script
    void Fire()
    {       
        // Does not set trSpoint or vBulletPosition, so it reuses whatever the last Fire_Primary or
        // Fire_Secondary stored.
        StartCoroutine ("Weapon_Fire");
    }

    public void Fire_Primary()
    {
        Debug.Log ("sent message to fire left");
        trSpoint = PrimaryShootPoint;
        vBulletPosition = PrimaryShootPoint.position;
        StartCoroutine ("Weapon_Fire");
    }

    void Fire_Secondary()
    {
        trSpoint = SecondaryShootPoint;
        vBulletPosition = SecondaryShootPoint.position;
        StartCoroutine ("Weapon_Fire");
    }
    
    IEnumerator Weapon_Fire () 
    {
        int shotCounter=0;
        if(bulletsLeft<=0)
        {
            bulletsLeft=0;
            yield break;
        }
        if(carscript.isGameOver || pauseFiring)
            yield break;
        
        // Keep track of when we should fire again.
        if (Time.time - fireRate > nextFireTime) 
        {
            nextFireTime = Time.time - Time.deltaTime;
        }

        // Keep firing until we used up the fire time
        while( nextFireTime < Time.time ) 
        {
            //fire the number of shots defined in rounds per shot
            while(shotCounter < roundsPerShot && bulletsLeft > 0)
            {
            FireOneShot();
                shotCounter++;
                shotsFired++;
                bulletsLeft--;
                if(bulletsLeft<=0)
                {
                    bulletsLeft=0;
                }
                // Sent after every projectile, so the counter drops one shot at a time within a
                // burst.
                objGamePlayUI.SendMessage("UpdateBulletCounter");
                if(ejectPoint)
                {
                    EjectShell();
                }
                //Before firing next shot lag between shot fire for number of seconds
                yield return new WaitForSeconds (lagBetweenShots);
            }
            nextFireTime += fireRate;
        }
    }

    void EjectShell()
    {
        Vector3 vShellPos = ejectPoint.position;
        if(bulletShell)
        {
                GameObject shellClone = Instantiate (bulletShell, vShellPos, Quaternion.identity) as GameObject;
                // UnityEngine.Random.Range with int arguments excludes the maximum. The local
                // velocity is therefore x from -5 to -2, y from 2 to 4 and z from 0 to 3, turned
                // into world space by this gun's transform.
                shellClone.GetComponent<Rigidbody>().velocity = transform.TransformDirection( UnityEngine.Random.Range(-2, 2)-3, UnityEngine.Random.Range(-1, 2)+3, -UnityEngine.Random.Range(-2, 2)+1);
        }
    } 
    
    void FireOneShot () 
    {   
        GameObject objBullet = null;
        // Instantiate a bullet
        if(isPlayerBullet)
        {
            // Player projectiles step along negative z: first 2.5 before the spawn, then 15.5
            // after it. From z = 0, the first shot of a burst appears at -2.5 and the second at
            // -20.5.
            vBulletPosition += new Vector3(0f, 0f, -2.5f);
            int iLeftRight = UnityEngine.Random.Range(0, 2);
           switch (guntype)
            {
                case GunType.machinegun:
                case GunType.turretgun:
                case GunType.sentrygun:
                    objBullet = Instantiate (bullet, vBulletPosition, Quaternion.Euler (0f, 180f, 0f)) as GameObject;
                    objBullet.name = "playerbullet";
                    break;
                case GunType.grenadelauncher:
                    objBullet = Instantiate (bullet, vBulletPosition, Quaternion.Euler (0f, 180f, 0f)) as GameObject;
                    objBullet.name = "playergrenade";                   
                    break;
                case GunType.rocketlauncher: 
                    objBullet = Instantiate (bullet, vBulletPosition, Quaternion.Euler (0f, 180f, 0f)) as GameObject;
                    objBullet.name = "playerrocket";                  
                    break;
                case GunType.missilelauncher:
                    objBullet = Instantiate (bullet, vBulletPosition, Quaternion.Euler (0f, 180f, 0f)) as GameObject;
                    objBullet.name = "playermissile";
					break;

            }

            objBullet.GetComponent<Rigidbody>().freezeRotation = true;
            
            // A fixed world velocity, independent of the shoot point's rotation and of the force
            // field.
            objBullet.GetComponent<Rigidbody>().velocity = new Vector3(0f, -8f, -500f);
            vBulletPosition += new Vector3(0f, 0f, -15.5f);
        }
        else
        {
            // Subtracting a negative z moves the position 2.5 toward positive z, both before and
            // after the spawn.
            vBulletPosition -= new Vector3(0f, 0f, -2.5f);
            switch (guntype)
            {
                case GunType.machinegun:
                case GunType.turretgun:
                case GunType.sentrygun:
                            objBullet = Instantiate (bullet, vBulletPosition, Quaternion.Euler (0, 0, 0)) as GameObject;
                            objBullet.name = "enemybullet";
                    break;
                case GunType.grenadelauncher:
                            objBullet = Instantiate (bullet, vBulletPosition, Quaternion.Euler (0, 0, 0)) as GameObject;
                            objBullet.name = "enemygrenade";
                    break;
                case GunType.rocketlauncher:
                            objBullet = Instantiate (bullet, vBulletPosition, Quaternion.Euler (0, 0, 0)) as GameObject;
                            objBullet.name = "enemyrocket";
                            //disable camera comp.
                            objBullet.transform.FindChild("Camera").GetComponent<Camera>().enabled = false;
                            break;
                case GunType.missilelauncher:
                            objBullet = Instantiate (bullet, vBulletPosition, Quaternion.Euler (0, 0, 0)) as GameObject;
                            objBullet.name = "enemymissile";
                            //disable camera comp.
                            objBullet.transform.FindChild("Camera").GetComponent<Camera>().enabled = false;
                    break;

            }
            
            objBullet.GetComponent<Rigidbody>().freezeRotation = true;
            // Pushes along the shoot point's backward axis, so the shoot point must be set by
            // Fire_Primary or Fire_Secondary before an enemy gun fires.
            objBullet.GetComponentInChildren<Rigidbody>().AddForce(-trSpoint.forward * 10000);
            vBulletPosition -= new Vector3(0f, 0f, -2.5f);
        }

        // Remember until last frame to offset the muzzle flash
        m_LastFrameShot = Time.frameCount;   
        // Re-enables this component in case it was disabled, so LateUpdate runs and can show the
        // flash.
        enabled = true;
    }
    #endregion
}
