// Jobs 9-13: enemies and projectiles, NOS power, pause and help popups, scenery change and the
// effect components, driven through GamePlay with the player's input.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	// A pooled enemy or obstacle placed ahead of the truck and activated, as GameObjectPool does.
	static GameObject Spawn(string name, float ahead = 300f)
	{
		// Placed at x 0 that far ahead of the truck; one 0.1 s step lets the object's enable-time
		// code run before the test acts.
		GameObject go = Find(name);
		go.transform.position = new Vector3(0f, 0f, Truck.transform.position.z - ahead);
		go.SetActive(true);
		Do("wait 0.1");
		return go;
	}

	/// <summary>
	/// A wreck is told apart by its disabled collider.
	/// </summary>
	static bool Wrecked(GameObject enemy) { return !enemy.GetComponent<Collider>().enabled; }

	/// <summary>
	/// Counts StartChopper messages, so the trigger's message can be counted without a real
	/// chopper.
	/// </summary>
	class ChopperProbe : MonoBehaviour { public int calls; void StartChopper() { calls++; } }

	// ---- job 9: enemies, obstacles, projectiles

	[Fact]
	public void AnEnemyInRangeOpensFireAndThreePlayerBulletsWreckIt()
	{
		Play();
		GameObject jeep = Spawn("enemy_jeep");
		MachineGun gun = Get<MachineGun>("enemy_jeep/enemygun");
		// The gun opens fire between 0.1 and 0.2 s after the truck enters its range, one bullet
		// taking its 20 down to 19.
		Do("touch enemy_jeep/weaponrange playertruck", "wait 0.1");
		Assert.Empty(Active("enemybullet"));
		Do("wait 0.1");
		Assert.Single(Active("enemybullet"));
		Assert.Equal(19, gun.bulletsLeft);

		Do("tap btnBulletRight");
		// Three hits wreck the jeep only after a short delay, 0.1 to 0.25 s; the wreck is darkened
		// to red 0.22, spins and leaves one small explosion.
		Do("touch enemy_jeep playerbullet", "touch enemy_jeep playerbullet", "touch enemy_jeep playerbullet", "wait 0.1");
		Assert.False(Wrecked(jeep));
		Do("wait 0.15");
		Assert.True(Wrecked(jeep));
		Assert.Equal(0.22f, jeep.GetComponent<Renderer>().material.color.r, 3);
		Assert.True(jeep.GetComponent<RotateObject>().enabled);
		Assert.Single(Active("smallexplosion"));
		GameObject blast = Active("smallexplosion")[0];
		int left = gun.bulletsLeft;
		Do("wait 2");
		// A wrecked jeep's gun stops firing.
		Assert.Equal(left, gun.bulletsLeft);
		// Recycled and spawned again, the jeep leaves its old explosion where it was.
		jeep.SetActive(false);
		// Spawning again elsewhere must not carry the explosion along.
		Spawn("enemy_jeep", 100f);
		Assert.NotEqual(jeep.transform.position, blast.transform.position);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ResistanceDropsByHitterName()
	{
		Play();
		// Colliders under these names let the touch commands hit with each kind of weapon.
		foreach (string hitter in new[] { "playergrenade", "playerrocket", "playermissile" })
			new GameObject(hitter).AddComponent<Collider>();
		// Resistance 5: a grenade or a rocket leaves 2, two bullets finish it; a missile at once.
		foreach (var (enemy, hitter, bullets) in new[] { ("enemy_jeep", "playergrenade", 2), ("enemy_grenadier", "playerrocket", 2), ("enemy_rocketeer", "playermissile", 0) })
		{
			Do("tap btnBulletRight");
			// The resistance is set before the spawn; 0.3 s after each touch the hit has taken
			// effect.
			Find(enemy).GetComponent<policecar>().enemyResistance = 5;
			GameObject go = Spawn(enemy, 200f);
			Do("touch " + enemy + " " + hitter, "wait 0.3");
			for (int i = 0; i < bullets; i++)
			{
				Assert.False(Wrecked(go));
				Do("touch " + enemy + " playerbullet", "wait 0.3");
			}
			Assert.True(Wrecked(go));
		}
	}

	[Fact]
	public void ACrashTakesALifeAndWrecksAtOnceButNotWhileBlinking()
	{
		// Truck 0 has 3 lives; a crash wrecks the jeep, takes one life and shrinks the green bar
		// from 10 by 10/3 to about 6.667.
		Play(0, 500);
		GameObject jeep = Spawn("enemy_jeep");
		Do("touch enemy_jeep playertruck");
		Assert.True(Wrecked(jeep));
		Assert.True(carscript.isTruckCrashed);
		Assert.Equal(2, carscript.cntPlayerLife);
		Assert.Equal(10f - 10f / 3f, Find("bar_green").transform.localScale.x, 3);
		Assert.Single(Active("explosion(Clone)"));

		// Under NOS a crash wrecks the enemy without costing a life.
		Do("tap btnNOS");
		GameObject rocketeer = Spawn("enemy_rocketeer");
		Do("touch enemy_rocketeer playertruck");
		Assert.True(Wrecked(rocketeer));
		Assert.Equal(2, carscript.cntPlayerLife);

		// About 12 s after NOS the truck blinks; a crash then neither wrecks nor costs a life. 3.5
		// s later blinking is over and a crash costs one again.
		Do("wait 12");
		Assert.Equal(carscript.StromStatus.blinking, carscript.stromstatus);
		GameObject grenadier = Spawn("enemy_grenadier");
		Do("touch enemy_grenadier playertruck", "wait 0.1");
		Assert.False(Wrecked(grenadier));
		Assert.Equal(2, carscript.cntPlayerLife);
		Do("wait 3.5", "touch enemy_grenadier playertruck");
		Assert.True(Wrecked(grenadier));
		Assert.Equal(1, carscript.cntPlayerLife);
	}

	[Fact]
	public void ARocketSetsOffABarrelGroupAndThePoolsTakeItBack()
	{
		Play();
		GameObject barrels = Spawn("barrels");
		GameObject rocket = Find("_rockets/rocket");
		rocket.SetActive(true);
		// A player bullet does not set the barrels off; a rocket does: the blast shows, two small
		// explosions appear and each barrel spins free of its constraints.
		Do("tap btnBulletRight", "touch barrels playerbullet");
		Assert.False(Find("barrels/blast").activeSelf);

		Do("touch barrels rocket");
		Assert.True(Find("barrels/blast").activeSelf);
		Assert.True(barrels.GetComponent<AutoDestroy>().enabled);
		Assert.Equal(2, Active("smallexplosion").Length);
		foreach (string name in new[] { "barrels/barrel0", "barrels/barrel1" })
		{
			Assert.True(Get<RotateObject>(name).enabled);
			Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>(name).constraints);
		}
		// After 1.1 s the barrels, the rocket and the explosions are taken back, with each
		// barrel's spin stopped and its rotation reset.
		Do("wait 1.1");
		Assert.False(barrels.activeSelf);
		Assert.False(rocket.activeSelf);
		Assert.Empty(Active("smallexplosion"));
		Assert.False(Get<RotateObject>("barrels/barrel1").enabled);
		Assert.Equal(0f, Find("barrels/barrel1").transform.eulerAngles.y);
	}

	[Fact]
	public void TheSentryTurnsToThePlayerAndFiresAtItsReloadRate()
	{
		Play();
		GameObject sentry = Find("enemy_sentry");
		// Turned 90 degrees before spawning, so the turret has to turn to face the truck.
		sentry.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Spawn("enemy_sentry", 600f);
		Transform turret = Find("enemy_sentry/turret").transform;
		RocketLauncher launcher = turret.GetComponent<RocketLauncher>();
		Assert.Equal(100f, launcher.ammoCount);
		Do("wait 1.5");
		Assert.True(Vector3.Angle(turret.forward, Truck.transform.position - turret.position) < 10f);
		// Out of its attack range (100) it holds fire; within it, it fires at its reload rate
		// (0.5 s), each rocket at initialSpeed along the turret's forward.
		Assert.Equal(100f, launcher.ammoCount);
		Spawn("enemy_sentry", 90f);
		Do("wait 1.2");
		// 1.2 s at one rocket per 0.5 s gives two or three rockets.
		Assert.InRange(100f - launcher.ammoCount, 2f, 3f);
		Assert.True(Active("sentrybullet(Clone)").Length >= 2);
		Vector3 velocity = Active("sentrybullet(Clone)")[0].GetComponent<Rigidbody>().velocity;
		Assert.Equal(launcher.initialSpeed, velocity.magnitude, 3);
		Assert.True(Vector3.Angle(velocity, turret.forward) < 10f);

		// A sentry rocket takes a traffic car off the road; on the truck it leaves the truck
		// active, drops the speed from 60 to 50 and adds an explosion.
		Do("hit sentrybullet(Clone) trafficcar");
		Assert.False(Find("trafficcar").activeSelf);
		Do("hit sentrybullet(Clone) playertruck");
		Assert.True(Truck.activeSelf);
		Assert.Equal(50f, carscript.carInitialSpeed);
		Assert.Equal(2, Active("explosion(Clone)").Length);
	}

	[Fact]
	public void ProjectilesLeaveAnExplosionWhereTheyHitAndGo()
	{
		// Truck 3 has 10 lives; an enemy rocket takes 3, leaving 7, and the explosion lands at the
		// truck's x and z at height 0.7.
		Play(3);
		Spawn("enemy_rocketeer");
		Do("touch enemy_rocketeer/weaponrange playertruck", "wait 0.2");
		Vector3 at = Truck.transform.position;
		Do("hit enemyrocket playertruck");
		Assert.Equal(7, carscript.cntPlayerLife);
		Assert.Equal(50f, carscript.carInitialSpeed);
		Assert.Empty(Active("enemyrocket"));
		Vector3 blast = Find("explosion(Clone)").transform.position;
		Assert.True(blast.x == at.x && blast.y == 0.7f && blast.z == at.z);

		// A player bullet striking the enemy stays active and makes no spark; striking the wall
		// removes it and lights a spark where the wall is.
		Do("tap btnBulletRight", "hit playerbullet enemy_rocketeer");
		Assert.Single(Active("playerbullet"));
		Assert.Empty(Active("smallexplosion"));
		Do("hit playerbullet wall");
		Assert.Empty(Active("playerbullet"));
		GameObject spark = Find("smallexplosion");
		Assert.Equal(Find("wall").transform.position, spark.transform.position);
		Assert.True(spark.GetComponentInChildren<ParticleEmitter>().emit);
		// After 1.1 s the spark is off with its emitter stopped; the new bullet is still flying,
		// and 1 s later it is gone.
		Do("tap btnBulletRight", "wait 1.1");
		Assert.False(spark.activeSelf);
		Assert.False(spark.transform.GetChild(0).GetComponent<ParticleEmitter>().emit);
		Assert.Single(Active("playerbullet"));
		Do("wait 1");
		Assert.Empty(Active("playerbullet"));
		Assert.Empty(Active("explosion(Clone)"));
	}

	// ---- job 10: NOS power

	[Fact]
	public void NOSBoostsForTwelveSecondsThenBlinksAndTheViewNarrows()
	{
		// The flame's transform may be set in the inspector.
		var prefab = (GameObject)Resources.Load("prefabs/playertrucks/0_playertruck");
		// NosEffect's own transform member hides the component's; the cast reaches the real one.
		// It is set on the prefab so the spawned truck carries it.
		NosEffect nos = prefab.transform.Find("power1").GetComponent<NosEffect>();
		nos.transform = ((Component)nos).transform;
		Play(0, 500);
		Do("tap btnNOS", "wait 1");
		// NOS costs 100, 500 to 400, and raises the speed to 150 and the field of view to 101,
		// while the camera shakes off y 8.
		Assert.Equal(400, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(150f, carscript.carInitialSpeed);
		Camera cam = Get<Camera>("Main Camera");
		Assert.Equal(101f, cam.fieldOfView);
		Assert.NotEqual(8f, cam.transform.position.y);
		Assert.True(Find("playertruck/tornado").activeSelf);
		Transform flame = Find("playertruck/power1").transform;
		Light light = Get<Light>("Directional_light");
		Assert.True(flame.gameObject.activeSelf);
		Assert.InRange(flame.localScale.x, 1.1f, 1.7f);
		// The flame grows to 1.1 to 1.7 times and turns about 50 degrees; the light flickers, then
		// settles at 0.3 by 3 s.
		Assert.InRange(flame.localEulerAngles.y, 49f, 52f);
		Assert.NotEqual(0.3f, light.intensity);
		Do("wait 2");
		Assert.Equal(0.3f, light.intensity);

		// At 12.1 s the truck blinks at speed 60 with the effects off; at 15.9 s NOS is over and
		// the view is back to 60.
		Do("wait 9.1");
		Assert.Equal(carscript.StromStatus.blinking, carscript.stromstatus);
		Assert.Equal(60f, carscript.carInitialSpeed);
		Assert.False(Find("playertruck/tornado").activeSelf);
		Assert.False(flame.gameObject.activeSelf);
		Assert.False(Get<lightflicker>("Directional_light").enabled);
		Assert.Equal(8f, cam.transform.position.y);
		Do("wait 3.8");
		Assert.Equal(carscript.StromStatus.deactive, carscript.stromstatus);
		Assert.Equal(60f, cam.fieldOfView);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void NOSIsRefusedWithoutCashAndASecondPressKeepsTheNormalSpeed()
	{
		Play(0, 500);
		// A second press during the boost does not prolong it: 12.2 s after the first the speed is
		// 60.
		Do("tap btnNOS", "wait 1", "tap btnNOS", "wait 11.2");
		Assert.Equal(60f, carscript.carInitialSpeed);
		Do("wait 4");
		// 99 is below the price, so the press takes nothing and starts nothing.
		PlayerPrefs.SetInt("totalcash", 99);
		Do("tap btnNOS", "wait 0.5");
		Assert.Equal(99, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(60f, carscript.carInitialSpeed);
		Assert.Equal(carscript.StromStatus.deactive, carscript.stromstatus);
		Assert.False(Find("playertruck/tornado").activeSelf);
	}

	// ---- job 11: pause and popups

	[Fact]
	public void PauseStopsTheGameAndResumeOrMainMenuLeaveIt()
	{
		PlayerPrefs.SetInt("GameSound", 1);
		Play();
		// Pause sets time and volume to 0 and slides the popup to y 9; with time stopped the truck
		// does not move.
		Do("tap btnPause", "wait 0.4");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(9f, Find("popup_pause").transform.localPosition.y, 3);
		float z = Truck.transform.position.z;
		Do("wait 1");
		Assert.Equal(z, Truck.transform.position.z);

		// Resume restores both, sends the popup back to y 50, and the truck covers more than 20 in
		// the next second.
		Do("tap btnResume", "wait 0.4");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(50f, Find("popup_pause").transform.localPosition.y, 3);
		Assert.True(Truck.transform.position.z < z - 20f);

		// Main Menu leaves GamePlay between 0.1 and 0.3 s after the tap.
		Do("tap btnPause", "wait 0.4", "tap btnMainMenu", "wait 0.1");
		Assert.Equal("GamePlay", Engine.SceneName);
		Do("wait 0.2");
		Assert.Equal("MainMenu", Engine.SceneName);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void EachHelpPausesAndItsOKSavesTheFlagAndResumes()
	{
		Play(0, 500);
		GameplayUI ui = Get<GameplayUI>("scriptObject");
		foreach (var (power, popup, ok, flag) in new[] { ("hollow", "popup_hollow", "btnHollowOK", "showhollowhelp"),
			("life", "popup_life", "btnLifeOK", "showlifehelp"), ("tornado", "popup_tornado", "btnTornadoOK", "showtornadohelp") })
		{
			// Each help pauses and slides its popup to x 0; fire and NOS do nothing while it
			// shows, so the ammo stays 100 and the cash 500.
			ui.showHelp(power);
			Do("wait 0.4");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0f, Find(popup).transform.localPosition.x, 3);
			Do("tap btnBulletRight", "tap btnNOS");
			Assert.Equal("100", Text("tmLeftAmmos1"));
			Assert.Equal(500, PlayerPrefs.GetInt("totalcash"));
			Assert.False(PlayerPrefs.HasKey(flag));
			// OK saves the flag as 1, resumes time, clears blnPause and sends the popup back to x
			// 100.
			Do("tap " + ok, "wait 0.4");
			Assert.Equal(1, PlayerPrefs.GetInt(flag));
			Assert.Equal(1f, Time.timeScale);
			Assert.False(carscript.blnPause);
			Assert.Equal(100f, Find(popup).transform.localPosition.x, 3);
		}
	}

	// ---- job 12: scenery change

	static string Ground(string path) { return Get<Renderer>(path).material.name.Split(' ')[0]; }

	[Fact]
	public void TheBridgeTurnsTheGrassToSnow()
	{
		Play();
		Assert.Equal("grassground", Ground("track_jungle/ground"));
		// The truck on the bridge turns all four grounds to snow, starts the snow and the truck's
		// water effect, leaves the rain off; leaving resets statucChangeEnv to 0.
		Do("touch bridge playertruck");
		foreach (string ground in new[] { "track_jungle/ground", "track_jungle1/ground1", "track_jungle2/ground2", "track_jungle3/0/ground3" })
			Assert.Equal("snowground", Ground(ground));
		Assert.True(Get<ParticleEmitter>("bridge/snow").emit);
		Assert.False(Get<ParticleEmitter>("bridge/rain").emit);
		Assert.True(Get<ParticleEmitter>("playertruck/body/FX_Water").emit);
		Do("leave bridge playertruck");
		Assert.Equal(0, ChangeRoadEnv.statucChangeEnv);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void TheGroundsCycleWithTheWeatherAndOnlyTheTruckSwitchesThem()
	{
		Play();
		// Another object on the bridge changes nothing; only the truck advances the cycle, which
		// repeats every three passes: snow, dry, grass, snow.
		Do("touch bridge chopper_trigger");
		Assert.Equal("grassground", Ground("track_jungle/ground"));
		string[] grounds = { "snowground", "dryground", "grassground", "snowground" };
		bool[] snow = { true, false, false, true }, rain = { false, false, true, false };
		for (int i = 0; i < 4; i++)
		{
			Do("touch bridge playertruck");
			Assert.Equal(grounds[i], Ground("track_jungle/ground"));
			Assert.Equal(grounds[i], Ground("track_jungle3/0/ground3"));
			Assert.Equal(snow[i], Get<ParticleEmitter>("bridge/snow").emit);
			Assert.Equal(rain[i], Get<ParticleEmitter>("bridge/rain").emit);
		}
		// Leaving by another object keeps the bridge collider; the truck's leaving disables it.
		Get<Collider>("bridge").enabled = true;
		Do("leave bridge chopper_trigger");
		Assert.True(Get<Collider>("bridge").enabled);
		Do("leave bridge playertruck");
		Assert.False(Get<Collider>("bridge").enabled);
	}

	// ---- job 13: effect components

	[Fact]
	public void TheSceneryEffectsMoveSpinAndShake()
	{
		// Halo set to 0 before loading so the change to 0.5 can be seen.
		RenderSettings.haloStrength = 0f;
		Load("GamePlay");
		Transform points = Find("points_number").transform;
		Do("wait 1");
		// The points number rises to y 4 in 1 s and is destroyed within 3.1 s.
		Assert.Equal(4f, points.position.y, 1);
		Do("wait 2.1");
		Assert.Null(Find("points_number"));
		Assert.Equal(0.5f, RenderSettings.haloStrength);
		Do("wait 1.2");

		GameObject crate = Spawn("crate");
		Spawn("barrier");
		GameObject jeep = Spawn("enemy_jeep");
		Transform sign = Find("barrier/sign").transform, car = Find("trafficcar").transform;
		// In 1 s the crate moves 0.5 in x, the traffic car 60 ahead, and the sign shakes within
		// ±0.2 in z while y stays 2; a crash spins the jeep to 90 degrees within 0.25 s.
		float x = crate.transform.position.x, z = car.position.z, shake = sign.localPosition.z;
		Do("wait 1");
		Assert.Equal(x + 0.5f, crate.transform.position.x, 3);
		Assert.Equal(z - 60f, car.position.z, 2);
		Assert.InRange(sign.localPosition.z, -0.2f, 0.2f);
		Assert.NotEqual(shake, sign.localPosition.z);
		Assert.Equal(2f, sign.localPosition.y);
		Do("touch enemy_jeep playertruck", "wait 0.25");
		Assert.Equal(90f, jeep.transform.eulerAngles.y, 1);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void RotateModelSpinsItsWheelsAndItsButtonsRecolourTheBodyAndTestDarkens()
	{
		// The model's first child is the body; RR turns 210 degrees in 0.5 s.
		GameObject model = new GameObject("model");
		new GameObject("body").transform.parent = model.transform;
		model.transform.GetChild(0).gameObject.AddComponent<Renderer>();
		foreach (string wheel in new[] { "FL", "FR", "RL", "RR" })
			new GameObject(wheel).transform.parent = model.transform;
		model.AddComponent<RotateModel>().matColor = new[] { new Material("red"), new Material("yellow"), new Material("blue") };
		GameObject paint = new GameObject("paint");
		paint.AddComponent<Renderer>();
		paint.AddComponent<test>();
		Do("wait 0.5");
		Assert.Equal(210f, Find("RR").transform.localEulerAngles.z, 1);
		Renderer body = model.transform.GetChild(0).GetComponent<Renderer>();
		foreach (var (y, colour) in new[] { (50, "red"), (160, "yellow"), (105, "yellow"), (270, "blue") })
		{
			// Clicks at x 1230 pick by y: 50 red, 105 and 160 yellow, 270 blue.
			Do("click 1230 " + y);
			Assert.Equal(colour, body.material.name);
		}
		Assert.Equal(Color.white, paint.GetComponent<Renderer>().material.color);
		// A click makes test darken its material to 25/255 red, 50/255 specular green and zero
		// emission blue.
		Do("click 50 50");
		Material m = paint.GetComponent<Renderer>().material;
		Assert.Equal(25f / 255f, m.GetColor("_Color").r, 4);
		Assert.Equal(50f / 255f, m.GetColor("_SpecColor").g, 4);
		Assert.Equal(0f, m.GetColor("_Emission").b);
	}

	[Fact]
	public void ShootHidesItsButtonsAndRoutesThemToTheTrucksGuns()
	{
		Play(3);
		GameObject pad = new GameObject("shootpad");
		List<ObserverCollider> buttons = new List<ObserverCollider>();
		foreach (string name in new[] { "btnBulletRight", "btnMissileLeft" })
		{
			GameObject button = new GameObject(name);
			button.transform.parent = pad.transform;
			button.AddComponent<Collider>();
			button.AddComponent<Renderer>();
			buttons.Add(button.AddComponent<ObserverCollider>());
		}
		Shoot shoot = pad.AddComponent<Shoot>();
		shoot.allColliders = buttons.ToArray();
		shoot.matGlowOn = new Material("glowOn");
		shoot.matGlowOff = new Material("glowOff");
		Do("wait 0.1");
		// Shoot hides its buttons on start; they are shown again so the input can reach them.
		Assert.All(buttons, b => Assert.False(b.gameObject.activeSelf));
		buttons.ForEach(b => b.gameObject.SetActive(true));

		// Holding the missile button glows it and fires one missile; releasing restores the off
		// glow, and a bullet tap fires one bullet, taking the gun from 100 to 99.
		Do("down shootpad/btnMissileLeft");
		Assert.Equal("glowOn", buttons[1].GetComponent<Renderer>().material.name);
		Assert.Single(Active("playermissile"));
		Assert.Empty(Active("playerbullet"));
		Do("up shootpad/btnMissileLeft", "tap shootpad/btnBulletRight");
		Assert.Equal("glowOff", buttons[1].GetComponent<Renderer>().material.name);
		Assert.Single(Active("playerbullet"));
		Assert.Equal(99, Get<MachineGun>("playertruck/Weapon_Primary").bulletsLeft);
	}

	[Fact]
	public void TheChopperTriggerStartsTheChopperForTheTruckUnlessTheStormRuns()
	{
		Play(0, 500);
		ChopperProbe chopper = new GameObject("chopper").AddComponent<ChopperProbe>();
		Get<startachopper>("chopper_trigger").msgObject = chopper.gameObject;
		// Only the truck sends StartChopper, once, and not while NOS runs.
		Do("touch chopper_trigger bridge");
		Assert.Equal(0, chopper.calls);
		Do("touch chopper_trigger playertruck");
		Assert.Equal(1, chopper.calls);
		Do("tap btnNOS", "touch chopper_trigger playertruck");
		Assert.Equal(1, chopper.calls);
	}

	[Fact]
	public void CommonFunctionsParseLevelsAndKeepChangedTruckData()
	{
		// The number is read from the characters after the fifth; a non-digit there throws
		// FormatException.
		Assert.Equal(12, CommonFunctions.getLevelNumber("Level12", 5));
		Assert.Throws<FormatException>(() => CommonFunctions.getLevelNumber("Level1a", 5));
		Assert.Equal("Panther", CommonFunctions.getGameDictionaryData("playertruck_2name"));
		// An unknown key throws; changeGameDictionary writes both the dictionary and the prefs, so
		// clearing the prefs keeps the value in the dictionary.
		Assert.Throws<KeyNotFoundException>(() => CommonFunctions.getGameDictionaryData("playertruck_9name"));
		CommonFunctions.changeGameDictionary("playertruck_9name", "Tiger");
		Assert.Equal("Tiger", PlayerPrefs.GetString("playertruck_9name"));
		PlayerPrefs.DeleteAll();
		Assert.Equal("Tiger", CommonFunctions.getGameDictionaryData("playertruck_9name"));

		GameObject loading = new GameObject("loading"), menu = new GameObject("menu");
		loading.AddComponent<Renderer>().enabled = false;
		loading.SetActive(false);
		// ShowLoading activates the loading object, enables its renderer and hides the menu.
		CommonFunctions.ShowLoading(loading, menu);
		Assert.True(loading.activeSelf && loading.GetComponent<Renderer>().enabled);
		Assert.False(menu.activeSelf);
	}
}
