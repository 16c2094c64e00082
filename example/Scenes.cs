// The host's part, standing in for the scene files that are not written: builds each scene of the
// game in code with only the objects that the scripts find by name or path, hold in their public
// fields, or need on their own object, and registers the prefabs that Resources.Load and the
// public prefab fields name. No art, no decoration.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Buttons collected while one scene is built. Each scene builder first replaces this with a
	/// new list, Button adds every ObserverCollider it makes, and the builder's last step copies
	/// the list into its UI's allColliders. A Button call while the list is still null would throw,
	/// and a button made after the copy is left out of allColliders.
	/// </summary>
	static List<ObserverCollider> buttons;

	/// <summary>
	/// Program.Main calls this before the first scene loads. It maps each scene name to the method
	/// that builds that scene, and each Resources path to a factory that builds that prefab, so
	/// Engine.LoadScene and Resources.Load can find them.
	/// </summary>
	public static void Install()
	{
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["TruckSelection"] = TruckSelection;
		// The loading scene holds only the loading script, whose Start goes straight on to
		// GamePlay.
		Engine.Scenes["loading"] = () => Obj("loading").AddComponent<loading>();
		Engine.Scenes["GamePlay"] = GamePlay;
		for (int i = 0; i < 4; i++)
		{
			// A copy is made on each pass because the lambda captures the variable, and a for
			// loop's i is one variable shared by every pass. Capturing i directly would make all
			// four factories build Truck(4) once the loop has ended. The foreach variables below
			// are new on each pass, so they need no copy.
			int n = i;
			// Registers the paths 0_playertruck to 3_playertruck; Truck names each object the same
			// way.
			Engine.RegisterPrefab("prefabs/playertrucks/" + n + "_playertruck", () => Truck(n));
		}
		foreach (string name in new[] { "roadBlock", "roadBlock1", "roadBlock2" })
			Engine.RegisterPrefab("prefabs/roadpatch/" + name, () => RoadBlock(name));
		// Ammo pickups get the tagAmmos tag; the three difficulty obstacles below are the same
		// kind of object, left Untagged.
		foreach (string name in new[] { "ammo_bullet_SG", "ammo_rocket", "ammo_missile" })
			Engine.RegisterPrefab("prefabs/power/" + name, () => Pickup(name, "tagAmmos"));
		foreach (string name in new[] { "lowdiff", "middiff", "highdiff" })
			Engine.RegisterPrefab("prefabs/obstacles/" + name, () => Pickup(name, "Untagged"));
		// Not pooled: the AutoDestroy that Effect sets up has isFromPool false and a time of one
		// second.
		Engine.RegisterPrefab("prefabs/effects/explosion", () => Effect("explosion", false, 1f));
		Engine.RegisterPrefab("prefabs/bullets/shell", () => Effect("shell", false, 1f));
		// Player and enemy bullets are the same kind of object, told apart only by their
		// playerBullet type.
		Engine.RegisterPrefab("prefabs/bullets/playerbullet", () => Bullet("playerbullet", playerBullet.bulletType.player_bullet));
		Engine.RegisterPrefab("prefabs/bullets/playerrocket", () => Bullet("playerrocket", playerBullet.bulletType.player_rocket));
		Engine.RegisterPrefab("prefabs/bullets/enemybullet", () => Bullet("enemybullet", playerBullet.bulletType.enemy_bullet));
		Engine.RegisterPrefab("prefabs/bullets/enemygrenade", () => Bullet("enemygrenade", playerBullet.bulletType.enemy_grenade));
		Engine.RegisterPrefab("prefabs/bullets/enemyrocket", () => EnemyRocket("enemyrocket"));
		Engine.RegisterPrefab("prefabs/bullets/enemymissile", () => EnemyRocket("enemymissile"));
		// Built like an enemy rocket with three seconds and a collider, but with sentryBullets in
		// place of Rocket. Sentry takes this prefab's Rigidbody as its launcher's projectile.
		Engine.RegisterPrefab("prefabs/bullets/sentrybullet", () =>
		{
			GameObject b = Effect("sentrybullet", false, 3f);
			b.AddComponent<Collider>();
			b.AddComponent<sentryBullets>().explosion = Load("prefabs/effects/explosion");
			return b;
		});
	}

	// --- building blocks

	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		// The parent is set first and the local position after it, so x, y and z are offsets from
		// the parent, or world coordinates for a root object.
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The path must be one that Install registers. Resources.Load gives null for any other path,
	/// and the cast passes that null on.
	/// </summary>
	static GameObject Load(string path) { return (GameObject)Resources.Load(path); }

	// A physical object: collider, rigidbody and renderer.
	static GameObject Body(string name, GameObject parent, string tag, float z = 0f)
	{
		// z offsets a part along its parent, as the adjacent barrels in Obstacle use it.
		GameObject go = Obj(name, parent, 0f, 0f, z);
		go.tag = tag;
		go.AddComponent<Collider>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<Renderer>();
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x = 0f, float y = 0f)
	{
		GameObject go = Obj(name, parent, x, y);
		// The tag and the ObserverCollider make the object touchable. Program's tap, down and up
		// commands find it by name and raise this collider's TouchDown and TouchUp, but only if
		// Engine counts it as touchable.
		go.tag = "tagButtonClickable";
		go.AddComponent<Collider>();
		go.AddComponent<Renderer>();
		buttons.Add(go.AddComponent<ObserverCollider>());
		return go;
	}

	static TextMesh Text(string name, GameObject parent, float x = 0f, float y = 0f)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<Renderer>();
		// Program's show command lists every active TextMesh that has non-empty text, by its path.
		return go.AddComponent<TextMesh>();
	}

	static AudioSource Sound(string name, GameObject parent) { return Obj(name, parent).AddComponent<AudioSource>(); }

	static RotateObject Spin(GameObject go)
	{
		RotateObject rotate = go.AddComponent<RotateObject>();
		rotate.rotaionAxis = "y";
		rotate.rotationSpeed = 360f;
		// Added disabled, so the object does not turn until something enables the RotateObject;
		// the y axis and speed are already set for that moment.
		rotate.enabled = false;
		return rotate;
	}

	static AutoDestroy Expire(GameObject go, float time, bool isFromPool)
	{
		AutoDestroy autoDestroy = go.AddComponent<AutoDestroy>();
		autoDestroy.time = time;
		autoDestroy.isFromPool = isFromPool;
		return autoDestroy;
	}

	// A short-lived effect or projectile body: particles, rigidbody, gone after its time.
	static GameObject Effect(string name, bool isFromPool, float time)
	{
		GameObject go = Obj(name);
		go.AddComponent<Rigidbody>();
		// The particles sit on a child object, not on the effect itself.
		Obj("particles", go).AddComponent<ParticleEmitter>();
		// A pooled effect counts as an explosion by default. Pool sets the flag again for each
		// pool, while Obstacle's blast keeps it.
		Expire(go, time, isFromPool).isExplosion = isFromPool;
		return go;
	}

	static GameObject Bullet(string name, playerBullet.bulletType type)
	{
		// Bullets last two seconds, against three for enemy rockets and sentry bullets and one for
		// plain effects.
		GameObject go = Effect(name, false, 2f);
		go.tag = "tagBullet";
		go.AddComponent<Collider>();
		go.AddComponent<playerBullet>().bullettype = type;
		return go;
	}

	static GameObject EnemyRocket(string name)
	{
		GameObject go = Effect(name, false, 3f);
		go.AddComponent<Collider>();
		go.AddComponent<Rocket>().explosion = Load("prefabs/effects/explosion");
		// Each enemy rocket carries a disabled camera named Camera.
		Obj("Camera", go).AddComponent<Camera>().enabled = false;
		return go;
	}

	static GameObject Pickup(string name, string tag)
	{
		GameObject go = Obj(name);
		go.tag = tag;
		go.AddComponent<Collider>();
		go.AddComponent<resetobjects>();
		return go;
	}

	static GameObject RoadBlock(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<Collider>();
		go.AddComponent<roadgenerator>();
		return go;
	}

	static void Cameras(string mainCamera)
	{
		// The camera sits 8 up and 14 along z and is tagged MainCamera. Every scene passes "Main
		// Camera", and MainMenu and GamePlay then look it up by that name, so the two names must
		// stay equal.
		GameObject cam = Obj(mainCamera, null, 0f, 8f, 14f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
	}

	// --- scenes

	static void MainMenu()
	{
		// The list is reset before the first Button of this scene.
		buttons = new List<ObserverCollider>();
		Cameras("Main Camera");
		Sound("bgmusic", null);
		GameObject sounds = Obj("sounds");
		Sound("buttonclick", sounds);
		Sound("swipe", sounds);
		GameObject menu = Obj("scriptObject");
		menu.AddComponent<CommonFunctions>();
		MainMenuUI ui = menu.AddComponent<MainMenuUI>();
		// Find succeeds here only because Cameras ran above and left the camera active.
		ui.camMain = GameObject.Find("Main Camera").GetComponent<Camera>();
		GameObject sound = Button("btnSound", null, -8f, -4f);
		// The sound icon is a child of btnSound.
		ui.objSound = Obj("soundIcon", sound);
		ui.objSound.AddComponent<Renderer>();
		ui.soundOn = new Material("soundOn");
		ui.soundOff = new Material("soundOff");
		Button("btnLeaderboard", null, -4f, -4f);
		Button("btnPlay", null, 0f, -2f);
		Button("btnRate", null, 4f, -4f);
		Button("btnpravicy", null, 8f, -4f);
		ui.tmHighScore = Text("tmHighScore", null, 0f, 4f);
		ui.goLoading = Obj("loading");
		// Built inactive, like the loading objects of the other two scenes.
		ui.goLoading.SetActive(false);
		// By this point the scene holds five buttons: btnSound, btnLeaderboard, btnPlay, btnRate
		// and btnpravicy.
		ui.allColliders = buttons.ToArray();
	}

	static void TruckSelection()
	{
		buttons = new List<ObserverCollider>();
		Cameras("Main Camera");
		Sound("buttonclick", Obj("sounds"));
		GameObject popup = Obj("Popup");
		Obj("_transperantBg", popup).AddComponent<Renderer>().enabled = false;
		GameObject script = Obj("scriptObject");
		TruckSelection ui = script.AddComponent<TruckSelection>();
		Button("btnBack", null, -12f, 12f);
		Button("btnGo", null, 12f, -12f);
		Button("btnNext", null, 12f);
		Button("btnPrev", null, -12f);
		// InAppPopup adds btnOk and btnCancel to buttons, so it must run before allColliders is
		// set below; the array ends with six colliders.
		ui.goInAppPopup = InAppPopup(popup);
		ui.tmTotalCash = Text("tmTotalCash", null, 10f, 14f);
		ui.tmTankName = Text("tmTankName", null, 0f, 40f);
		ui.tmTankName1 = Text("tmTankName1", null, 0f, 16f);
		ui.objDetails = Obj("details", null, 0f, -40f);
		// Four slots, one for each player truck prefab; objTankMessages is left empty.
		ui.objTanks = new GameObject[4];
		ui.objTanksLife = new GameObject[4];
		ui.objTanksWeapon = new GameObject[4];
		ui.objTankMessages = new GameObject[0];
		for (int i = 0; i < 4; i++)
		{
			// All four tanks share one spot and start inactive; their life and weapon markers hang
			// under details.
			ui.objTanks[i] = Obj("tank" + i, null, 0f, 9f, 30.2f);
			ui.objTanksLife[i] = Obj("life" + i, ui.objDetails);
			ui.objTanksWeapon[i] = Obj("weapon" + i, ui.objDetails);
			ui.objTanks[i].SetActive(false);
			ui.objTanksLife[i].SetActive(false);
			ui.objTanksWeapon[i].SetActive(false);
		}
		ui.auTankFall = Sound("tankfall", script);
		ui.goLoading = Obj("loading");
		ui.goLoading.SetActive(false);
		ui.allColliders = buttons.ToArray();
	}

	static void GamePlay()
	{
		buttons = new List<ObserverCollider>();
		Cameras("Main Camera");
		// Smoothfollow goes on the main camera, found by the name Cameras gave it.
		GameObject.Find("Main Camera").AddComponent<Smoothfollow>();
		GameObject intro = Obj("startingscenario_cam", null, 12f, 3f, -40f);
		intro.AddComponent<Camera>();
		// ObjectLookAt's target is not set here, so its Update turns nothing until a target is
		// assigned.
		intro.AddComponent<ObjectLookAt>();
		Obj("Camera").AddComponent<Camera>().enabled = false;
		Obj("camAni").AddComponent<Camera>().enabled = false;
		// Obj returns the object it makes, so the innermost call builds startingscenario, then
		// BasicExplosion under it, then fire, which alone is made inactive.
		Obj("fire", Obj("BasicExplosion", Obj("startingscenario"))).SetActive(false);
		Obj("playerexplosion");
		GameObject light = Obj("Directional_light");
		light.AddComponent<Light>();
		light.AddComponent<ZoomInZoomOut>();
		lightflicker flicker = light.AddComponent<lightflicker>();
		// The thunder sound plays from the light object itself, and the flicker starts disabled.
		flicker.auThunder = light.AddComponent<AudioSource>();
		flicker.enabled = false;
		zoominzoomout pulse = Obj("achievement_box").AddComponent<zoominzoomout>();
		pulse.MaxScaleX = pulse.MaxScaleY = 2;
		pulse.speed = 1f;

		GameObject sounds = Obj("sounds");
		// Each name becomes snd_<name> under sounds. Hud later finds snd_btnclick, snd_reload and
		// snd_military_reloading by path, so those names must stay and this step must come before
		// Hud.
		foreach (string name in new[] { "bg1", "bg2", "bg3", "btnclick", "reload", "collect_ammo", "collect_coin", "collect_nitro",
			"military_alarm", "military_attack", "military_baseunderattack", "military_CoverMe", "military_enemydown",
			"military_enemyspotted", "military_fire", "military_getready", "military_GoGoGo", "military_ineedbackup",
			"military_letsmove", "military_moveout", "military_reloading" })
			Sound("snd_" + name, sounds);

		// Three road sections with their grounds and level roads, and a fourth ground.
		Material grass = new Material("grassground");
		string[] tracks = { "track_jungle", "track_jungle1", "track_jungle2" };
		for (int i = 0; i < 3; i++)
		{
			// The sections start at z 0, -1392 and -2784. The first ground is named ground and the
			// others ground1 and ground2, all sharing one grass material.
			GameObject track = Obj(tracks[i], null, 0f, 0f, -1392f * i);
			Obj(i == 0 ? "ground" : "ground" + i, track).AddComponent<Renderer>().sharedMaterial = grass;
			for (int level = 1; level <= 3; level++)
				Obj("Level" + level, track).AddComponent<Renderer>();
		}
		// Only the first section's Level1 gets scrollUV; the path lookup works because
		// track_jungle is a root object.
		GameObject.Find("track_jungle/Level1").AddComponent<scrollUV>();
		// The fourth ground sits in a track_jungle3 section at -4176, which is 3 × -1392, one
		// level deeper under an object named 0.
		Obj("ground3", Obj("0", Obj("track_jungle3", null, 0f, 0f, -4176f))).AddComponent<Renderer>().sharedMaterial = grass;

		GameObject bridge = Obj("bridge", null, 0f, 0f, -600f);
		bridge.tag = "tagBridgeStart";
		bridge.AddComponent<Collider>();
		ChangeRoadEnv env = bridge.AddComponent<ChangeRoadEnv>();
		env.matGroundJungle = grass;
		env.matGroundSnow = new Material("snowground");
		env.matGroundDry = new Material("dryground");
		env.rain = Obj("rain", bridge);
		env.rain.AddComponent<ParticleEmitter>();
		env.snow = Obj("snow", bridge);
		// Rain keeps the emitter's default setting; only snow is switched off.
		env.snow.AddComponent<ParticleEmitter>().emit = false;

		Obj("wall", null, 0f, 0f, 300f).AddComponent<WallSmoothfollow>();
		GameObject traffic = Obj("trafficcar", null, 3f, 0f, -200f);
		traffic.AddComponent<TrafficCar>();
		traffic.AddComponent<objectPosition>();
		Points_Number points = Obj("points_number", null, 0f, 2f, -30f).AddComponent<Points_Number>();
		points.speed = 2f;
		points.destroyTime = 3f;
		GameObject chopper = Obj("chopper_trigger", null, 0f, 0f, -900f);
		chopper.AddComponent<Collider>();
		chopper.AddComponent<startachopper>();

		Pools();

		GameObject script = Obj("scriptObject");
		script.AddComponent<AddTruck>();
		createtrack track0 = script.AddComponent<createtrack>();
		// Only the barrels have adjacent parts. The crate is then made to move along x at speed
		// 0.5 and gets obstacles_number, and the barrier gets a shaking sign 2 above it.
		track0.arrObstacles = new[] { Obstacle("barrels", true), Obstacle("crate", false), Obstacle("barrier", false) };
		track0.arrObstacles[1].AddComponent<obstaclesMove>().MoveDirection = "x";
		track0.arrObstacles[1].GetComponent<obstaclesMove>().speed = 0.5f;
		track0.arrObstacles[1].AddComponent<obstacles_number>();
		objectshake shake = Obj("sign", track0.arrObstacles[2], 0f, 2f).AddComponent<objectshake>();
		shake.minRange = -0.2f;
		shake.maxRange = 0.2f;
		// Four gunned enemies, each firing its own registered projectile prefab, plus the gunless
		// sentry. Obstacle and Enemy leave all of these inactive.
		track0.arrEnemies = new[] {
			Enemy("enemy_jeep", MachineGun.GunType.machinegun, "enemybullet"),
			Enemy("enemy_grenadier", MachineGun.GunType.grenadelauncher, "enemygrenade"),
			Enemy("enemy_rocketeer", MachineGun.GunType.rocketlauncher, "enemyrocket"),
			Enemy("enemy_missiletruck", MachineGun.GunType.missilelauncher, "enemymissile"),
			Sentry() };
		// Hud runs last: it finds the sounds made above and copies this scene's buttons into
		// allColliders.
		Hud(script.AddComponent<GameplayUI>());
	}

	static void Pools()
	{
		GameObject items = Obj("_gameitems");
		// Four inactive cash rows of five coins each, with the coins at z 0, -4, -8, -12 and -16.
		// GameObjectPool.Spawn with activateChildren brings back any coin that was switched off.
		GameObject cash = Obj("_cashCollectibles", items);
		for (int i = 0; i < 4; i++)
		{
			GameObject row = Obj("cashrow", cash);
			row.AddComponent<Collider>();
			row.AddComponent<AutoDestruct>();
			row.AddComponent<removeobstacles>();
			for (int k = 0; k < 5; k++)
			{
				GameObject coin = Obj("coin", row, 0f, 0f, -4f * k);
				coin.tag = "tagCash";
				coin.AddComponent<Collider>();
			}
			row.SetActive(false);
		}
		Pool(items, "_powerItems", "poweritem", false);
		Pool(items, "_bullets", "bullet", false);
		Pool(items, "_grenades", "grenade", false);
		Pool(items, "_missiles", "missile", false);
		// Only the explosion pool keeps isExplosion true.
		Pool(items, "_explosions", "smallexplosion", true);
		Pool(items, "_bulletShell", "shell", false);
		Pool(items, "_powerLife", "powerlife", false);
		// A rocket's AutoDestroy waits for the obstacle it sets off.
		Pool(null, "_rockets", "rocket", false, false);
	}

	// Inactive members, each back in the pool after a second once active.
	static void Pool(GameObject parent, string name, string member, bool isExplosion, bool expires = true)
	{
		// Each pool gets three members. Each member is a pooled Effect moved under the pool
		// object, given a collider and left inactive, which is how GameObjectPool tells that it is
		// free.
		GameObject pool = Obj(name, parent);
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Effect(member, true, 1f);
			go.transform.parent = pool.transform;
			go.AddComponent<Collider>();
			// This overrides the isExplosion that Effect copied from isFromPool, which is true for
			// every pooled member.
			go.GetComponent<AutoDestroy>().isExplosion = isExplosion;
			// With expires false, as for rockets, the AutoDestroy stays disabled.
			go.GetComponent<AutoDestroy>().enabled = expires;
			go.SetActive(false);
		}
	}

	static GameObject Obstacle(string name, bool hasAdjascent)
	{
		GameObject go = Body(name, null, "tagObstacles");
		Expire(go, 1f, true).enabled = false;
		Spin(go);
		go.AddComponent<resetobjects>().isFromPool = true;
		// Each obstacle gets one blast: pooled, with its AutoDestroy disabled and built inactive.
		// The adjacent barrels below share the same blast.
		GameObject blast = Effect("blast", true, 1f);
		blast.transform.parent = go.transform;
		blast.GetComponent<AutoDestroy>().enabled = false;
		blast.SetActive(false);
		detonatetank tank = go.AddComponent<detonatetank>();
		tank.explosion = blast;
		tank.hasAdjascent = hasAdjascent;
		tank.auBlast = go.AddComponent<AudioSource>();
		if (hasAdjascent)
		{
			for (int k = 0; k < 2; k++)
			{
				// barrel0 sits at local z 0 and barrel1 at z 3; both are tagged tagObstacles and
				// spin like their parent.
				GameObject part = Body("barrel" + k, go, "tagObstacles", 3f * k);
				Spin(part);
				part.AddComponent<AdjascentObject>().explosion = blast;
			}
		}
		// Deactivated only after all its children are in place; createtrack receives it inactive.
		go.SetActive(false);
		return go;
	}

	static GameObject Enemy(string name, MachineGun.GunType type, string projectile)
	{
		GameObject go = Body(name, null, "tagObstacles");
		Spin(go);
		go.AddComponent<resetobjects>().isFromPool = true;
		go.AddComponent<AudioSource>();
		policecar car = go.AddComponent<policecar>();
		// explosion here is a plain child object, while collisionExplosion is the registered
		// explosion prefab.
		car.explosion = Obj("explosion", go);
		car.collisionExplosion = Load("prefabs/effects/explosion");
		// The list stays empty unless a projectile is named; Sentry passes null and keeps it
		// empty.
		car.weaponList = new GameObject[0];
		if (projectile != null)
		{
			// The gun sits 2 ahead of the enemy and its shoot point 1 further on. weaponrange, 40
			// ahead, holds a collider and keeps the gun as its msgObject.
			GameObject gun = Obj("enemygun", go, 0f, 1f, 2f);
			MachineGun machineGun = gun.AddComponent<MachineGun>();
			machineGun.isPlayerBullet = false;
			machineGun.guntype = type;
			machineGun.roundsPerShot = 1;
			machineGun.bullet = Load("prefabs/bullets/" + projectile);
			machineGun.PrimaryShootPoint = Obj("spoint", gun, 0f, 0f, 1f).transform;
			car.weaponList = new[] { gun };
			GameObject range = Obj("weaponrange", go, 0f, 0f, 40f);
			range.AddComponent<Collider>();
			range.AddComponent<weaponrange>().msgObject = gun;
		}
		go.SetActive(false);
		return go;
	}

	// An enemy whose turret turns to the Player and fires its rocket launcher.
	static GameObject Sentry()
	{
		// Passing null skips the MachineGun, so the sentrygun type given here is never set on any
		// gun.
		GameObject go = Enemy("enemy_sentry", MachineGun.GunType.sentrygun, null);
		GameObject turret = Obj("turret", go, 0f, 2f);
		turret.AddComponent<SentryGun>();
		// Takes the Rigidbody that Effect adds to the sentry bullet prefab.
		turret.AddComponent<RocketLauncher>().projectile = Load("prefabs/bullets/sentrybullet").GetComponent<Rigidbody>();
		// Sound creates the object at the turret's origin; this line then moves it 1 along z.
		Sound("shoot_point", turret).transform.localPosition = new Vector3(0f, 0f, 1f);
		return go;
	}

	static GameObject Gun(string name, GameObject truck, MachineGun.GunType type, string bullet)
	{
		// Player guns sit 2 behind the truck at height 1, with their shoot point 1 further back,
		// whereas enemy guns sit ahead of theirs.
		GameObject go = Obj(name, truck, 0f, 1f, -2f);
		Transform shootPoint = Obj("spoint", go, 0f, 0f, -1f).transform;
		Renderer flash = Obj("muzzle_flash", go).AddComponent<Renderer>();
		flash.enabled = false;
		MachineGun gun = go.AddComponent<MachineGun>();
		gun.guntype = type;
		gun.roundsPerShot = 1;
		gun.bullet = Load(bullet);
		// One transform serves as the primary shoot point, the secondary shoot point and the shell
		// eject point.
		gun.PrimaryShootPoint = gun.SecondaryShootPoint = gun.ejectPoint = shootPoint;
		gun.bulletShell = Load("prefabs/bullets/shell");
		gun.muzzleFlash = flash;
		return go;
	}

	// Trucks 2 and 3 carry a launcher as their first child, before the machine gun.
	static GameObject Truck(int n)
	{
		// Named like the path it is registered under, and tagged Player.
		GameObject go = Body(n + "_playertruck", null, "Player");
		carscript car = go.AddComponent<carscript>();
		// Trucks 0 and 1 get no launcher; truck 2 gets a rocket launcher and truck 3 a missile
		// launcher, both firing playerrocket.
		GameObject second = n < 2 ? null : Gun("Weapon_Secondary", go,
			n == 2 ? MachineGun.GunType.rocketlauncher : MachineGun.GunType.missilelauncher, "prefabs/bullets/playerrocket");
		GameObject first = Gun("Weapon_Primary", go, MachineGun.GunType.machinegun, "prefabs/bullets/playerbullet");
		// The list puts the primary gun first, unlike the child order. For truck 3 the children
		// begin Weapon_Secondary, Weapon_Primary, while listOfWeapons is {Weapon_Primary,
		// Weapon_Secondary}. A null second converts to false, leaving a one-gun list.
		car.listOfWeapons = second ? new[] { first, second } : new[] { first };
		GameObject power = Obj("power1", go, 0f, 1f, 3f);
		power.AddComponent<Renderer>();
		power.AddComponent<NosEffect>();
		GameObject body = Obj("body", go);
		body.AddComponent<Renderer>();
		Obj("FX_Water", body).AddComponent<ParticleEmitter>().emit = false;
		car.tornadoEffect = Obj("tornado", go);
		// The storm collider lives under tornado, so it goes inactive along with it.
		GameObject storm = Obj("stormeffectcoll", car.tornadoEffect);
		storm.AddComponent<Collider>();
		storm.AddComponent<stormeffect>();
		car.tornadoEffect.SetActive(false);
		GameObject shot = Obj("shotcam", go, 0f, 5f, -10f);
		shot.AddComponent<Camera>().enabled = false;
		car.cameraShot = new[] { shot };
		return go;
	}

	// GameplayUI's fields: the on-screen texts and buttons, the popups and the sounds.
	static void Hud(GameplayUI ui)
	{
		GameObject gui = Obj("GUI");
		ui.goGUI = gui;
		Obj("camGUI", gui).AddComponent<Camera>();
		// The life bar is scaled 10 wide and set at z -0.2 under top_center_lifebar.
		GameObject bar = Obj("bar_green", Obj("top_center_lifebar", gui, 0f, 10f), 0f, 0f, -0.2f);
		bar.transform.localScale = new Vector3(10f, 1f, 1f);
		ui.tmCash = Text("tmCash", gui, 10f, 10f);
		ui.tmCashMinusDisplay = Text("tmCashMinus", ui.tmCash.gameObject, 0f, -0.34f);
		// Text placed it at z 0; this adds the -0.2 z offset.
		ui.tmCashMinusDisplay.transform.localPosition = new Vector3(0f, -0.34f, -0.2f);
		ui.tmCashMinusDisplay.gameObject.SetActive(false);
		ui.tmDistance = Text("tmDistance", gui, -10f, 10f);
		ui.tmLeftAmmos1 = Text("tmLeftAmmos1", gui, -12f, -8f);
		ui.tmLeftAmmos2 = Text("tmLeftAmmos2", gui, 12f, -8f);
		ui.trPause = Button("btnPause", gui, 14f, 10f).transform;
		ui.trCamerabtn = Button("btnCamera", gui, 14f, 6f).transform;
		ui.trBulletRight = Button("btnBulletRight", gui, -16f, -10f).transform;
		// The rocket, missile, grenade and left bullet buttons share one spot. The last two are
		// made inactive and kept in no field, yet they still join allColliders.
		ui.trRocketLeft = Button("btnRocketLeft", gui, 16f, -10f).transform;
		ui.trMissileLeft = Button("btnMissileLeft", gui, 16f, -10f).transform;
		Button("btnGrenadeLeft", gui, 16f, -10f).SetActive(false);
		Button("btnBulletLeft", gui, 16f, -10f).SetActive(false);
		// The NOS cost text is a child of btnNOS.
		ui.tmNOSCost = Text("tmNOSCost", Button("btnNOS", gui, 0f, -10f));
		ui.goReloadRight = Obj("reloadRight", gui, 50f, -6f);
		Button("btnAddRightAmmo", ui.goReloadRight);
		ui.tmRightReloadCost = Text("tmRightReloadCost", ui.goReloadRight);
		ui.goReloadLeft = Obj("reloadLeft", gui, -50f, -6f);
		Button("btnAddLeftAmmo", ui.goReloadLeft);
		ui.tmLeftReloadCost = Text("tmLeftReloadCost", ui.goReloadLeft);
		ui.goGameOverObjects = Obj("gameover", gui);
		Button("btnRestartGameOver", ui.goGameOverObjects, -4f);
		Button("btnMainMenuGameOver", ui.goGameOverObjects, 4f);
		ui.tmGameOverDistance = Text("tmGameOverDistance", ui.goGameOverObjects, 0f, 4f);
		ui.tmGameOverCash = Text("tmGameOverCash", ui.goGameOverObjects, 0f, 2f);
		ui.goGameOverObjects.SetActive(false);

		GameObject popup = Obj("Popup");
		ui.goPopupbg = Obj("_popupbg", popup);
		ui.goPopupbg.AddComponent<Renderer>().enabled = false;
		// Popups sit at x 100, or at y 50 for pause; of these, only the save-me popup is made
		// inactive here.
		ui.goPopupPause = Obj("popup_pause", popup, 0f, 50f);
		Button("btnResume", ui.goPopupPause, 0f, 2f);
		Button("btnMainMenu", ui.goPopupPause);
		Button("btnRestart", ui.goPopupPause, 0f, -2f);
		ui.goPopupbullets = Shop(popup, "bullets");
		ui.goPopuprockets = Shop(popup, "rockets");
		ui.goPopupmissiles = Shop(popup, "missiles");
		ui.goPopupHollow = Obj("popup_hollow", popup, 100f);
		Button("btnHollowOK", ui.goPopupHollow);
		ui.goPopupLife = Obj("popup_life", popup, 100f);
		Button("btnLifeOK", ui.goPopupLife);
		ui.goPopupTornado = Obj("popup_tornado", popup, 100f);
		Button("btnTornadoOK", ui.goPopupTornado);
		ui.goPopupSaveme = Obj("popup_saveme", popup, 100f);
		ui.tmSavemeAmount = Text("amount", ui.goPopupSaveme);
		Button("btnSaveMeOk", ui.goPopupSaveme, -3f, -4f);
		Button("btnSaveMeCancel", ui.goPopupSaveme, 3f, -4f);
		ui.goPopupSaveme.SetActive(false);
		ui.goPopupInApp = InAppPopup(popup);
		ui.goSocialPopup = Obj("popup_social", popup, 100f);
		ui.tmTitle = Text("title", ui.goSocialPopup, 0f, 3f);
		ui.tmMessage = Text("msg", ui.goSocialPopup);
		ui.goLoading = Obj("loading", popup);
		ui.goLoading.SetActive(false);

		// These path lookups need the sounds that GamePlay builds before it calls Hud.
		ui.asbuttonclick = GameObject.Find("sounds/snd_btnclick").GetComponent<AudioSource>();
		ui.auReload = GameObject.Find("sounds/snd_reload").GetComponent<AudioSource>();
		ui.auReloadVoice = GameObject.Find("sounds/snd_military_reloading").GetComponent<AudioSource>();
		ui.matGlowOn = new Material("glowOn");
		ui.matGlowOff = new Material("glowOff");
		ui.matBtnWhite = new Material("btnWhite");
		ui.matBtnBlack = new Material("btnBlack");
		// By this point there are 37 colliders, counting every Button made in Hud, the shops and
		// the in-app popup.
		ui.allColliders = buttons.ToArray();
	}

	// The in-app message popup of both scenes: a title, a message, OK and Cancel.
	static GameObject InAppPopup(GameObject popup)
	{
		// Its buttons join the list of whichever scene is being built, so both callers run this
		// before they set allColliders.
		GameObject go = Obj("popup_inapp", popup, 100f);
		Text("title", go, 0f, 3f);
		Text("msg", go);
		Button("btnOk", go, -3f, -4f);
		Button("btnCancel", go, 3f, -4f);
		return go;
	}

	// An ammo shop popup: its close button and four packs.
	static GameObject Shop(GameObject popup, string ammo)
	{
		// For the ammo "rockets", this builds popup_rockets with btnClose_rockets and
		// btn100_rockets to btn500_rockets: five buttons.
		GameObject go = Obj("popup_" + ammo, popup, 100f);
		Button("btnClose_" + ammo, go, 6f, 6f);
		foreach (string pack in new[] { "100", "200", "400", "500" })
			Button("btn" + pack + "_" + ammo, go);
		return go;
	}
}
