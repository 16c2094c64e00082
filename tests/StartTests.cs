/*
 * Drives the truck-selection and GamePlay scenes with typed input and checks the numbers they
 * produce: truck stats and prices, the intro hand-over, speed, steering limits, road-block leaps,
 * spawn spacing and the pools that take back what passes the camera. Most tests start with Play,
 * so their waits count from just after the 4.2 s intro. The road runs toward negative z, so
 * "ahead" means a lower z, and the camera, trailing the truck, sits at a higher z.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 2-5: truck selection, the GamePlay start, driving and spawning.
public class StartTests : GameTest
{
	static float Z(string name) { return Find(name).transform.position.z; }
	static float CamZ { get { return Camera.main.transform.position.z; } }
	// Obstacles and enemies on the road (both are tagged tagObstacles), newest (furthest) first.
	static GameObject[] OnRoad()
	{
		// Only root objects count, so a cash row's children never appear; ascending z puts the
		// most negative, furthest ahead, first.
		return Engine.Objects.Where(o => o.activeSelf && o.transform.parent == null && o.tag == "tagObstacles")
			.OrderBy(o => o.transform.position.z).ToArray();
	}
	/// <summary>
	/// The selection screen's buttons and the purchase popup's buttons, used to check which layer
	/// takes touches while the popup is open or closed.
	/// </summary>
	static readonly string[] Screens = { "btnBack", "btnGo", "btnNext", "btnPrev" }, Popup = { "btnOk", "btnCancel" };
	static bool Touchable(string name) { return Engine.Touchable(GameObject.Find(name)); }

	[Fact]
	public void TruckSelectionDropsTheStoredTruckStepsAndGoStartsGamePlayWithTheChosenOne()
	{
		PlayerPrefs.SetInt("totalcash", 500);
		PlayerPrefs.SetString("playertruck_1locked", "no");
		Load("TruckSelection");
		Assert.Equal("500", Text("tmTotalCash"));
		Do("wait 0.3");
		// 0.3 s after loading, the shown truck has dropped to y -19; a truck stepped away from
		// goes back up to y 9.
		Assert.Equal(-19f, Find("tank0").transform.position.y, 3);
		Assert.Equal("SU100", Text("tmTankName"));
		Assert.True(Find("life0").activeSelf && Find("weapon0").activeSelf);

		Do("tap btnNext", "wait 0.3");
		Assert.False(Find("tank0").activeSelf || Find("life0").activeSelf);
		Assert.Equal(9f, Find("tank0").transform.position.y);
		Assert.True(Find("tank1").activeSelf && Find("life1").activeSelf);
		Assert.Equal("Stug III", Text("tmTankName"));

		Do("tap btnGo");
		Assert.Equal("loading", Engine.SceneName);
		Do("wait 0.1");
		Assert.Equal("GamePlay", Engine.SceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("selectedtank"));
		// Truck 1 starts with 5 lives; truck 0 gets 3 and truck 3 gets 10 in the tests below.
		Assert.Equal(5, carscript.cntPlayerLife);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void NextAndPrevWrapAroundAndBackReturnsToTheMenu()
	{
		Load("TruckSelection");
		Do("wait 0.3", "tap btnPrev", "wait 0.3");
		Assert.Equal("KV1", Text("tmTankName"));
		Assert.True(Find("tank3").activeSelf && Find("weapon3").activeSelf);
		Do("tap btnNext", "wait 0.3");
		Assert.Equal("SU100", Text("tmTankName"));
		Assert.True(Find("tank0").activeSelf);
		Assert.False(Find("tank3").activeSelf);
		Do("tap btnBack");
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void ALockedTruckOpensThePurchasePopupAndOkUnlocksItForGoodWhenTheCashCoversIt()
	{
		// 1999 is one short of the 2000 price, so OK must leave the cash and the lock as they
		// were.
		PlayerPrefs.SetInt("totalcash", 1999);
		Load("TruckSelection");
		Do("wait 0.3", "tap btnNext", "wait 0.3", "tap btnGo");
		Assert.Equal("TruckSelection", Engine.SceneName);
		Assert.Equal("Purchase - Truck", Text("popup_inapp/title"));
		Assert.Equal("Ooops!!!\n\nYou don't have\n\nenough cash", Text("popup_inapp/msg"));
		Assert.All(Screens, b => Assert.False(Touchable(b)));
		Assert.All(Popup, b => Assert.True(Touchable(b)));
		Do("tap btnOk", "wait 0.4");
		Assert.All(Screens.Concat(Popup), b => Assert.True(Touchable(b)));
		Assert.Equal(1999, PlayerPrefs.GetInt("totalcash"));
		Do("tap btnGo");
		Assert.False(Touchable("btnGo"));   // still locked: the popup opens again

		// Exactly the price: OK takes all 2000 and leaves 0.
		PlayerPrefs.SetInt("totalcash", 2000);
		Load("TruckSelection");
		Do("wait 0.3", "tap btnNext", "wait 0.3", "tap btnGo");
		Assert.Equal(" You are going to purchase\n\n  tank with 2000 cash", Text("popup_inapp/msg"));
		Do("tap btnCancel", "wait 0.4");
		Assert.All(Screens.Concat(Popup), b => Assert.True(Touchable(b)));
		Assert.Equal(2000, PlayerPrefs.GetInt("totalcash"));
		Do("tap btnGo");
		Assert.False(Touchable("btnGo"));
		Do("tap btnOk", "wait 0.4");
		Assert.All(Screens.Concat(Popup), b => Assert.True(Touchable(b)));
		Assert.Equal(0, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal("0", Text("tmTotalCash"));

		// A restart: the game's dictionary starts over, the prefs stay.
		typeof(CommonFunctions).TypeInitializer.Invoke(null, null);
		// After the static dictionary is rebuilt the unlock can only come from the prefs, so truck
		// 1 must now go straight to GamePlay.
		Load("TruckSelection");
		Do("wait 0.3", "tap btnNext", "wait 0.3", "tap btnGo", "wait 0.1");
		Assert.Equal("GamePlay", Engine.SceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("selectedtank"));
		Assert.Equal(5, carscript.cntPlayerLife);
	}

	[Fact]
	public void GamePlayPlacesRoadAndTruckSetsTheHudAndHandsOverToTheMainCameraAfterTheIntro()
	{
		Load("GamePlay");
		// Three road blocks 1392 apart: 0, -1392, -2784; a leap later moves one 3 × 1392 = 4176
		// further ahead.
		Assert.Equal(new[] { 0f, -1392f, -2784f }, new[] { "roadBlock(Clone)", "roadBlock1(Clone)", "roadBlock2(Clone)" }.Select(Z));
		Assert.Equal(-15f, Z("playertruck"));
		// While the intro camera is filming, no camera counts as main.
		Assert.Null(Camera.main);
		Assert.Equal(1, PlayerPrefs.GetInt("totalfights"));
		Assert.Equal(3, carscript.cntPlayerLife);
		Assert.Equal("100", Text("tmLeftAmmos1"));
		Assert.Equal(100, PlayerPrefs.GetInt("bullets"));
		Assert.False(Find("tmLeftAmmos2").activeSelf);
		// The reload and NOS prices; the NOS price of 100 is what the NOS tests take from the
		// cash.
		Assert.Equal("$50", Text("tmRightReloadCost"));
		Assert.Equal("$50", Text("tmLeftReloadCost"));
		Assert.Equal("$100", Text("tmNOSCost"));

		Transform intro = Find("startingscenario_cam").transform;
		Do("wait 1");
		Assert.True(Z("playertruck") < -15f);
		// A dot product above 0.9999 means the intro camera points at the truck within about 0.8
		// degrees.
		Assert.True(Vector3.Dot(intro.forward, (Truck.transform.position - intro.position).normalized) > 0.9999f);
		// 1 + 3.3 = 4.3 s, just past the 4.2 s intro.
		Do("wait 3.3");
		Assert.Same(Get<Camera>("Main Camera"), Camera.main);
		Assert.False(Get<Camera>("startingscenario_cam").enabled);
		Assert.False(carscript.isStartingScenario);
		Assert.Equal(60f, carscript.carInitialSpeed);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void TheStartFollowsTheStoredTruckAndTheSavedAmmo()
	{
		PlayerPrefs.SetInt("bullets", 7);
		Play(3);
		// Truck 3: 10 lives, the saved 7 bullets and 20 missiles, with the missile button
		// replacing the rocket one.
		Assert.Equal(10, carscript.cntPlayerLife);
		Assert.Equal("7", Text("tmLeftAmmos1"));
		Assert.Equal("20", Text("tmLeftAmmos2"));
		Assert.Equal(20, PlayerPrefs.GetInt("missiles"));
		Assert.True(Find("btnMissileLeft").activeSelf);
		Assert.False(Find("btnRocketLeft").activeSelf);
		Transform cam = Camera.main.transform;
		// Truck 3's camera sits at y 13 and 21 behind the truck, against 8 and 14 for truck 0.
		Assert.Equal(13f, cam.position.y);
		Assert.Equal(Z("playertruck") + 21f, cam.position.z, 3);
	}

	[Fact]
	public void TheTruckDrivesTheCamerasFollowAndATouchedRoadBlockLeapsAhead()
	{
		Play();
		float z = Z("playertruck"), run = carscript.runDistance;
		Do("wait 1");
		// 60 units per second for 1 s gives 60, with 2% slack for frame steps; runDistance grows
		// by the same amount.
		Assert.InRange(z - Z("playertruck"), 58.8f, 61.2f);
		Assert.Equal(z - Z("playertruck"), carscript.runDistance - run, 2);
		// The shown distance is runDistance times that factor, to two decimals.
		Assert.Equal((carscript.runDistance * 0.0005399568f).ToString("f2"), Text("tmDistance"));
		Assert.Equal("500", Text("tmCash"));
		Assert.Equal(8f, Camera.main.transform.position.y);
		Assert.Equal(Z("playertruck") + 14f, CamZ, 3);
		// The wall is kept 300 units ahead of the truck.
		Assert.Equal(Z("playertruck") - 300f, Z("wall"), 3);
		// The track texture scrolls 0.5 per second of game time.
		Assert.Equal(Time.time * 0.5f, Get<Renderer>("track_jungle/Level1").material.mainTextureOffset.y, 3);

		Do("tilt 0.5", "wait 0.1");
		// A tilt of 0.5 gives a yaw of 30 × 0.5 / √1.25 ≈ 13.42 degrees, which moves the truck
		// toward negative x.
		Assert.Equal(30f * 0.5f / Mathf.Sqrt(1.25f), Truck.transform.eulerAngles.y, 2);
		Assert.True(Truck.transform.position.x < 0f);
		Do("tilt 0", "key LeftArrow 0.05");
		// A key tap jumps to a lane: left arrow to x 4, right arrow to x -4.
		Assert.Equal(4f, Truck.transform.position.x);
		Do("key RightArrow 0.05");
		Assert.Equal(-4f, Truck.transform.position.x);

		// The touched block stays put for 2 s: still at 0 after 1.9 s, at 0 - 4176 after 2.0 s,
		// and the speed rises by 6 to 66.
		Do("touch roadBlock(Clone) playertruck", "wait 1.9");
		Assert.Equal(0f, Z("roadBlock(Clone)"));
		Do("wait 0.1");
		Assert.Equal(-4176f, Z("roadBlock(Clone)"));
		Assert.Equal(66f, carscript.carInitialSpeed);
	}

	[Fact]
	public void SteeringStaysWithinTheRoadAndStraightensPastSeventyPercentTilt()
	{
		Play();
		Do("tilt 0.5", "wait 1");
		// Held tilt drives the truck to the road's edge and stops there, at x ±6.5.
		Assert.Equal(-6.5f, Truck.transform.position.x);
		Do("tilt -0.5", "wait 1.5");
		Assert.Equal(6.5f, Truck.transform.position.x);
		// A tilt of 3 or -3 leaves the yaw at 0 and the lane set by the key at -4.
		Do("tilt 3", "key RightArrow 0.05", "wait 0.5");
		Assert.Equal(0f, Truck.transform.eulerAngles.y);
		Assert.Equal(-4f, Truck.transform.position.x);
		Do("tilt -3", "wait 0.5");
		Assert.Equal(0f, Truck.transform.eulerAngles.y);
		Assert.Equal(-4f, Truck.transform.position.x);
	}

	[Fact]
	public void RoadBlocksLeapOnlyForThePlayerAndTheSpeedStopsRisingPastEighty()
	{
		Play();
		// A block touched by barrels neither leaps nor speeds the truck up.
		Do("touch roadBlock(Clone) barrels", "wait 2.1");
		Assert.Equal(0f, Z("roadBlock(Clone)"));
		Assert.Equal(60f, carscript.carInitialSpeed);
		// From 78 one leap gives 84; at 84 a further leap leaves the speed as it is. The blocks
		// land at -1392 - 4176 = -5568 and -2784 - 4176 = -6960.
		carscript.carInitialSpeed = 78f;
		Do("touch roadBlock1(Clone) playertruck", "wait 2.1");
		Assert.Equal(-5568f, Z("roadBlock1(Clone)"));
		Assert.Equal(84f, carscript.carInitialSpeed);
		Do("touch roadBlock2(Clone) playertruck", "wait 2.1");
		Assert.Equal(-6960f, Z("roadBlock2(Clone)"));
		Assert.Equal(84f, carscript.carInitialSpeed);
	}

	[Fact]
	public void ObstaclesAndCashComeAheadAndPassedOnesAreRecycled()
	{
		Play();
		Do("wait 1");
		GameObject first = OnRoad().Single();
		float spawnedAt = first.transform.position.z;
		// One second in, the first obstacle is 400 to 499 units down the road and the counter
		// reads 1.
		Assert.InRange(spawnedAt, -499f, -400f);
		Assert.Equal(1, createtrack.totalObstacles);

		Do("wait 3");
		GameObject row = Active("cashrow").Single();
		// The cash row spawns about 500 ahead of the camera, inside the road's ±6.5.
		Assert.InRange(row.transform.position.z - CamZ, -510f, -490f);
		Assert.InRange(row.transform.position.x, -6.5f, 6.5f);
		// Five coin colliders plus the row's own.
		Assert.Equal(5, row.GetComponentsInChildren<Collider>().Length - 1);

		Do("wait 3");
		Assert.False(first.activeSelf);
		Assert.Equal(1, createtrack.totalObstacles);   // the second one came, the first left
		// The next obstacle comes 400 to 499 beyond the first.
		Assert.InRange(spawnedAt - OnRoad().Single().transform.position.z, 400f, 499f);
	}

	[Fact]
	public void ObstaclesComeSpacedEveryThirdAnEnemyAndNoneWhileTenAreOnTheRoad()
	{
		Play();
		carscript.carInitialSpeed = 0f;   // the truck stays, so nothing is passed and recycled
		float last = 0f;
		bool[] enemy = new bool[4];
		for (int i = 0; i < 4; i++)
		{
			// The first obstacle comes after 1 s, each next one 5 s later, each 400 to 499 beyond
			// the previous.
			Do(i == 0 ? "wait 1" : "wait 5");
			GameObject go = OnRoad().First();
			Assert.InRange(last - go.transform.position.z, 400f, 499f);
			last = go.transform.position.z;
			enemy[i] = go.GetComponent<policecar>() != null;
		}
		// Only the third carries a policecar component, so only it is an enemy.
		Assert.Equal(new[] { false, false, true, false }, enemy);
		Assert.Equal(4, createtrack.totalObstacles);
		// With the counter forced to 10, the next 5 s adds nothing and the furthest stays the
		// fourth.
		createtrack.totalObstacles = 10;
		Do("wait 5");
		Assert.Equal(4, OnRoad().Length);
		Assert.Equal(last, OnRoad().First().transform.position.z);
	}

	[Fact]
	public void APoolTakesFreeMembersBringsBackCollectedCoinsAndGrowsOnlyWhenAllowed()
	{
		Load("GamePlay");
		Transform cash = Find("_gameitems/_cashCollectibles").transform;
		GameObject[] rows = Enumerable.Range(0, cash.childCount).Select(i => cash.GetChild(i).gameObject).ToArray();
		// A pool over the four cash rows that may not grow.
		var pool = new GameObjectPool(rows, false);
		// Spawn-then-return forty times must reach all four rows; the lazy Select runs only when
		// Distinct counts it.
		var picked = Enumerable.Range(0, 40).Select(i => { GameObject g = pool.SpawnRandom(Vector3.zero, Quaternion.identity); pool.Destroy(g); return g; });
		Assert.Equal(4, picked.Distinct().Count());

		// rows[0] is taken by hand, so Spawn passes over it and hands out rows[1].
		rows[0].SetActive(true);
		GameObject coin = rows[1].transform.GetChild(0).gameObject;
		coin.SetActive(false);
		// With true the collected coin comes back on; the Spawn at 388 passes false and leaves it
		// off.
		GameObject got = pool.Spawn(new Vector3(1f, 0f, -50f), Quaternion.identity, true);
		Assert.Same(rows[1], got);
		Assert.True(got.activeSelf && coin.activeSelf);
		Assert.Equal(new Vector3(1f, 0f, -50f), got.transform.position);
		coin.SetActive(false);
		pool.Destroy(got);
		Assert.False(got.activeSelf);
		Assert.Same(rows[1], pool.Spawn(Vector3.zero, Quaternion.identity, false));
		Assert.False(coin.activeSelf);

		// Only rows[2] and rows[3] are free, in either order; then none are, and a pool that may
		// not grow returns null.
		GameObject[] two = { pool.SpawnRandom(Vector3.zero, Quaternion.identity), pool.SpawnRandom(Vector3.zero, Quaternion.identity) };
		Assert.Equal(new[] { rows[2], rows[3] }, two.OrderBy(g => System.Array.IndexOf(rows, g)));
		Assert.Null(pool.Spawn(Vector3.zero, Quaternion.identity, true));

		// A pool allowed to grow makes a new row once none are free, named cashrow, active and
		// placed where asked.
		GameObject extra = new GameObjectPool(rows, true).SpawnRandom(new Vector3(0f, 0f, -9f), Quaternion.identity);
		Assert.DoesNotContain(extra, rows);
		Assert.Equal("cashrow", extra.name);
		Assert.True(extra.activeSelf);
		Assert.Equal(-9f, extra.transform.position.z);
	}

	[Fact]
	public void ObjectsPastTheCameraAreRecycledOrDestroyedAndCashMakesWayForObstacles()
	{
		Play();
		Do("wait 4");
		GameObject obstacle = OnRoad().Single(), row = Active("cashrow").Single();
		// Collecting a coin leaves 4 of the row's 5 active.
		Do("touch coin playertruck");
		Assert.Equal(4, Active("coin").Length);
		// 52 units behind the camera: after 0.05 s everything is still there, after 0.15 s the
		// obstacle and row are taken back, the counter drops to 0 and the pickup is destroyed.
		obstacle.transform.position = new Vector3(0f, 0f, CamZ + 52f);
		row.transform.position = new Vector3(0f, 0f, CamZ + 52f);
		GameObject pickup = (GameObject)Object.Instantiate(Resources.Load("prefabs/power/ammo_bullet_SG"), new Vector3(0f, 0f, CamZ + 52f), Quaternion.identity);
		Do("wait 0.05");
		Assert.True(obstacle.activeSelf && row.activeSelf && pickup != null);
		Do("wait 0.1");
		Assert.False(obstacle.activeSelf);
		Assert.Equal(0, createtrack.totalObstacles);
		Assert.False(row.activeSelf);
		Assert.True(pickup == null);

		Do("wait 4");
		Assert.Same(row, Active("cashrow").Single());
		Assert.Equal(5, Active("coin").Length);   // the collected coin is back
		// A cash row touched by an obstacle is taken off the road.
		Do("touch cashrow " + OnRoad().Single().name);
		Assert.False(row.activeSelf);
	}
}
