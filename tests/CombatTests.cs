// Jobs 6 (shooting and ammo), 7 (pickups) and 8 (damage, revive, game over).
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test starts a run with Play, drives it with Do commands (tap, touch, hit, wait) and checks
/// on-screen text, PlayerPrefs and carscript's static fields.
/// </summary>
public class CombatTests : GameTest
{

	// A projectile of that name (made once) hits the truck.
	static void Hit(string hitter)
	{
		// Find's result is tested as a bool, so the projectile object is made only on the first
		// hit of that name and reused after.
		if (!Find(hitter)) new GameObject(hitter).AddComponent<Collider>();
		Do("hit " + hitter + " playertruck");
	}

	// A pickup or marker of the example's prefabs, placed on the truck.
	static void Pickup(string name, string folder = "power")
	{
		// The clone is then addressed in touch commands as the name followed by "(Clone)".
		Object.Instantiate(Resources.Load("prefabs/" + folder + "/" + name), Truck.transform.position, Quaternion.identity);
	}

	// A coin of a cash row reaches the truck; the row, a pool member, is switched on first.
	static void TouchCoin()
	{
		Find("cashrow").SetActive(true);
		Do("touch cashrow/coin playertruck");
	}

	static float X(string name) { return Find(name).transform.localPosition.x; }
	static float Bar { get { return Find("bar_green").transform.localScale.x; } }
	/// <summary>
	/// Compared exactly, so the line breaks must match the popup's text.
	/// </summary>
	const string NoCash = "Ooops!!!\n\nYou don't have\n\nenough cash";

	[Fact]
	public void TheBulletButtonFiresOneRoundAndTheCounterFollows()
	{
		Play(0, 500);
		Assert.Equal("100", Text("tmLeftAmmos1"));
		Vector3 spoint = Find("Weapon_Primary/spoint").transform.position;
		Do("tap btnBulletRight", "wait 0.5");
		GameObject bullet = Assert.Single(Active("playerbullet"));
		Assert.Equal(spoint.x, bullet.transform.position.x);
		// The round sits on the spawn point's x and 2.5 below its z, compared to three decimals.
		Assert.Equal(spoint.z - 2.5f, bullet.transform.position.z, 3);
		Assert.Equal("99", Text("tmLeftAmmos1"));
		// The new count is stored in PlayerPrefs as well as shown.
		Assert.Equal(99, PlayerPrefs.GetInt("bullets"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void CoinsAndAmmoPickupsAddToCashAndTheMatchingGun()
	{
		// From the 500 cash given to Play, one coin shows 520, so a coin is worth 20.
		Play(3, 500);
		TouchCoin();
		Assert.False(Find("cashrow/coin").activeSelf);
		Assert.Equal("520", Text("tmCash"));
		Assert.Equal(520, PlayerPrefs.GetInt("totalcash"));

		Pickup("ammo_missile");
		Pickup("ammo_bullet_SG");
		Do("touch ammo_missile(Clone) playertruck", "touch ammo_bullet_SG(Clone) playertruck");
		Assert.False(Find("ammo_missile(Clone)").activeSelf);
		// A missile pack gives 25 missiles, and a bullet pack takes the bullets from 100 to 110.
		Assert.Equal("25", Text("tmLeftAmmos2"));
		Assert.Equal(25, PlayerPrefs.GetInt("missiles"));
		Assert.Equal("110", Text("tmLeftAmmos1"));
		Assert.Equal(110, PlayerPrefs.GetInt("bullets"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void DifficultyMarkersPassOnToTheNextAndNothingIsPickedUpAfterGameOver()
	{
		Play(0, 50);
		Pickup("lowdiff", "obstacles");
		Do("touch lowdiff(Clone) playertruck");
		Assert.Single(Active("middiff(Clone)"));
		Do("touch middiff(Clone) playertruck");
		Assert.Single(Active("highdiff(Clone)"));
		Do("touch highdiff(Clone) playertruck");
		// Two lowdiff clones are active, so highdiff leads back to lowdiff.
		Assert.Equal(2, Active("lowdiff(Clone)").Length);

		// With 50 cash, below the first revive price of 100, a missile hit ends the run with no
		// revive offer.
		Hit("enemymissile");
		Assert.True(carscript.isGameOver);
		Pickup("ammo_bullet_SG");
		TouchCoin();
		Do("touch ammo_bullet_SG(Clone) playertruck");
		// Cash stays 50, the pickup stays active and the count stays 100, so nothing is collected
		// after game over.
		Assert.Equal(50, PlayerPrefs.GetInt("totalcash"));
		Assert.True(Find("ammo_bullet_SG(Clone)").activeSelf);
		Assert.Equal("100", Text("tmLeftAmmos1"));
	}

	[Fact]
	public void EnemyFireTakesLivesAndARevivePaysAndRefills()
	{
		Play(0, 500);
		Hit("enemybullet");
		Assert.Equal(2, carscript.cntPlayerLife);
		// The bar is 10 long at full life and shrinks with it: 2 of 3 lives gives 10 * 2 / 3,
		// about 6.667.
		Assert.Equal(10f * 2 / 3, Bar, 3);

		// The grenade takes the last two lives, which stores the shown distance as highscore,
		// opens the revive popup and sets timeScale to 0.
		Hit("enemygrenade");
		Assert.Equal(float.Parse(Text("tmDistance")), PlayerPrefs.GetFloat("highscore"));
		Assert.True(PlayerPrefs.GetFloat("highscore") > 0f);
		Assert.True(Find("popup_saveme").activeSelf);
		Assert.Equal("100", Text("popup_saveme/amount"));
		Assert.Equal(0f, Time.timeScale);

		Do("tap btnSaveMeOk");
		// 500 cash less the 100 revive price.
		Assert.Equal(400, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(3, carscript.cntPlayerLife);
		Assert.Equal(10f, Bar);
		Assert.Equal(60f, carscript.carInitialSpeed);
		Assert.Equal(carscript.StromStatus.blinking, carscript.stromstatus);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(carscript.blnPause);
	}

	[Fact]
	public void GunTypesSetRoundsPerShotAndAnEmptyOrStormBlockedGunFiresNothing()
	{
		// A turret gun fires two rounds a shot; with 3 rounds the second shot fires the last one.
		var prefab = (GameObject)Resources.Load("prefabs/playertrucks/0_playertruck");
		// The prefab is changed before Play so the truck built from it carries the turret gun.
		prefab.transform.Find("Weapon_Primary").GetComponent<MachineGun>().guntype = MachineGun.GunType.turretgun;
		PlayerPrefs.SetInt("bullets", 3);
		Play(0, 100);
		Do("tap btnBulletRight", "wait 0.3");
		Assert.Equal(2, Active("playerbullet").Length);
		Assert.Equal("1", Text("tmLeftAmmos1"));
		Do("tap btnBulletRight", "wait 0.3");
		Assert.Equal("0", Text("tmLeftAmmos1"));
		Assert.Equal(0, PlayerPrefs.GetInt("bullets"));
		// shotsFired counts rounds, 2 + 1 = 3, not button presses.
		Assert.Equal(3, Get<MachineGun>("playertruck/Weapon_Primary").shotsFired);
		Do("wait 2");
		Do("tap btnBulletRight", "wait 0.3");
		Assert.Empty(Active("playerbullet"));
		Assert.Equal("0", Text("tmLeftAmmos1"));

		// While the NOS storm runs the fire button does nothing.
		Pickup("ammo_bullet_SG");
		Do("touch ammo_bullet_SG(Clone) playertruck", "tap btnNOS");
		Assert.Equal(carscript.StromStatus.running, carscript.stromstatus);
		Do("tap btnBulletRight", "wait 0.3");
		Assert.Empty(Active("playerbullet"));
		// The pack's 10 rounds are still unspent.
		Assert.Equal("10", Text("tmLeftAmmos1"));
	}

	[Fact]
	public void TheReloadButtonNeedsTwentyRoundsOrFewerAndFiftyCash()
	{
		PlayerPrefs.SetInt("bullets", 21);
		Play(0, 49);
		Do("tap btnBulletRight", "wait 0.5");
		// Twenty rounds but only 49 cash, so the reload button stays out at x 50.
		Assert.Equal("20", Text("tmLeftAmmos1"));
		Assert.Equal(50f, X("reloadRight"));

		TouchCoin();
		Do("tap btnBulletRight", "wait 0.5");
		Assert.Equal("19", Text("tmLeftAmmos1"));
		// With 19 rounds and 69 cash (49 + 20) the button slides in to x -18 and grows.
		Assert.Equal(-18f, X("reloadRight"));
		Assert.True(Find("reloadRight").transform.localScale.x > 2f);

		Do("tap btnAddRightAmmo", "wait 0.5");
		// A reload adds 50 rounds (19 to 69) for 50 cash (69 to 19), and the button goes back out.
		Assert.Equal("69", Text("tmLeftAmmos1"));
		Assert.Equal(69, PlayerPrefs.GetInt("bullets"));
		Assert.Equal(19, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(50f, X("reloadRight"));
	}

	[Fact]
	public void AReloadIsRefusedOnceTheCashHasGoneBelowItsCost()
	{
		PlayerPrefs.SetInt("bullets", 21);
		Play(0, 120);
		// NOS takes 100 of the 120 cash, leaving 20, below the reload cost of 50, so the 20 rounds
		// are not refilled.
		Do("tap btnBulletRight", "wait 0.5", "tap btnNOS", "tap btnAddRightAmmo", "wait 0.5");
		Assert.Equal(20, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal("20", Text("tmLeftAmmos1"));
	}

	[Fact]
	public void TheAmmoShopSellsAPackOnlyOnOkAndOnlyWithEnoughCash()
	{
		Play(0, 250);
		Do("tap btn200_bullets", "wait 0.5");
		// The shop popup is shown at x 0 and hidden at x 100.
		Assert.Equal(0f, X("popup_inapp"));
		Assert.Equal("You are going to purchase\n\n BULLETS - 100\n\n with 200 cash", Text("popup_inapp/msg"));
		Do("tap btnCancel", "wait 0.5");
		Assert.Equal(100f, X("popup_inapp"));
		Assert.Equal(250, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal("100", Text("tmLeftAmmos1"));

		// The 100-cash pack adds 40 rounds (100 to 140) for 100 cash (250 to 150).
		Do("tap btn100_bullets", "tap btnOk", "wait 0.5");
		Assert.Equal("140", Text("tmLeftAmmos1"));
		Assert.Equal(140, PlayerPrefs.GetInt("bullets"));
		Assert.Equal(150, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(100f, X("popup_inapp"));

		// With 150 cash the 200 pack is refused at once: the no-cash popup shows and the shop
		// stays hidden.
		Do("tap btn200_bullets", "wait 0.5");
		Assert.Equal(NoCash, Text("popup_social/msg"));
		Assert.Equal(0f, X("popup_social"));
		Assert.Equal(100f, X("popup_inapp"));
		Assert.Equal(150, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal("140", Text("tmLeftAmmos1"));
	}

	[Fact]
	public void TrucksTwoAndThreeFireTheirLaunchersAndReloadTheLeftSide()
	{
		PlayerPrefs.SetInt("rockets", 6);
		Play(2, 500);
		Assert.True(Find("btnRocketLeft").activeSelf);
		Assert.False(Find("btnMissileLeft").activeSelf);
		Assert.Equal("6", Text("tmLeftAmmos2"));
		Do("tap btnRocketLeft", "wait 0.5");
		Assert.Single(Active("playerrocket"));
		Assert.Equal("5", Text("tmLeftAmmos2"));
		Assert.Equal(5, PlayerPrefs.GetInt("rockets"));
		Assert.Equal("100", Text("tmLeftAmmos1"));
		// With 5 rockets the left reload button is in at x 18; the refill then brings them to 20
		// for 50 cash.
		Assert.Equal(18f, X("reloadLeft"));
		Do("tap btnAddLeftAmmo", "wait 0.5");
		Assert.Equal("20", Text("tmLeftAmmos2"));
		Assert.Equal(20, PlayerPrefs.GetInt("rockets"));
		Assert.Equal(450, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(-50f, X("reloadLeft"));

		Play(3, 500);
		Assert.Equal("20", Text("tmLeftAmmos2"));
		Do("tap btnMissileLeft", "wait 0.5");
		Assert.Single(Active("playermissile"));
		Assert.Equal("19", Text("tmLeftAmmos2"));
		Assert.Equal(19, PlayerPrefs.GetInt("missiles"));
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void EachHitterTakesItsLivesButNoneWhileThePowerRunsOrBlinks()
	{
		Play(3, 100);
		Hit("enemybullet");
		// Truck 3 starts with 10 lives here: a bullet takes 1, a grenade 2, a rocket 3 and the
		// player's own bullet none.
		Assert.Equal(9, carscript.cntPlayerLife);
		Hit("enemygrenade");
		Assert.Equal(7, carscript.cntPlayerLife);
		Hit("enemyrocket");
		Assert.Equal(4, carscript.cntPlayerLife);
		Hit("playerbullet");
		Assert.Equal(4, carscript.cntPlayerLife);
		// With ten lives each life is one unit of the 10-long bar, so 4 lives give 4.
		Assert.Equal(4f, Bar, 3);

		Do("tap btnNOS");
		Hit("enemymissile");
		Assert.Equal(4, carscript.cntPlayerLife);
		// After 12.1 s the power blinks; 3.1 s later it is over and a missile takes 5, from 4 down
		// to -1.
		Do("wait 12.1");
		Assert.Equal(carscript.StromStatus.blinking, carscript.stromstatus);
		Hit("enemymissile");
		Assert.Equal(4, carscript.cntPlayerLife);
		Do("wait 3.1");
		Hit("enemymissile");
		Assert.Equal(-1, carscript.cntPlayerLife);
		Assert.Equal(-1f, Bar, 3);
	}

	[Fact]
	public void RevivesCost100_300_500_1000AndTooLittleCashEndsTheRunAtOnce()
	{
		Play(0, 1900);
		foreach (int price in new[] { 100, 300, 500, 1000 })
		{
			// 1900 cash pays the four prices exactly (100 + 300 + 500 + 1000), leaving 0 for the
			// fifth hit.
			int cash = PlayerPrefs.GetInt("totalcash");
			Hit("enemymissile");
			Assert.Equal(price.ToString(), Text("popup_saveme/amount"));
			Do("tap btnSaveMeOk", "wait 3.5");
			Assert.Equal(cash - price, PlayerPrefs.GetInt("totalcash"));
			Assert.Equal(3, carscript.cntPlayerLife);
		}
		// With no cash left the run ends at once with time running and the explosion shown; the
		// game-over screen follows about two seconds later.
		Hit("enemymissile");
		Assert.False(Find("popup_saveme").activeSelf);
		Assert.True(carscript.isGameOver);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Find("playerexplosion").activeSelf);
		Do("wait 2.1");
		Assert.True(Find("gameover").activeSelf);
	}

	[Fact]
	public void GameOverShowsTheResultsThenRestartsOrGoesToTheMainMenu()
	{
		PlayerPrefs.SetFloat("highscore", 99f);
		Play(0, 500);
		Hit("enemymissile");
		Do("tap btnSaveMeCancel");
		Assert.True(carscript.isGameOver);
		Assert.Equal(1f, Time.timeScale);
		// The saved 99 is not replaced by this run's distance.
		Assert.Equal(99f, PlayerPrefs.GetFloat("highscore"));
		Assert.Equal(Text("tmDistance"), Text("tmGameOverDistance"));
		Assert.Equal("500", Text("tmGameOverCash"));
		// The game-over screen appears between 1.9 and 2.1 seconds after the run ends.
		Do("wait 1.9");
		Assert.False(Find("gameover").activeSelf);
		Do("wait 0.2");
		Assert.True(Find("gameover").activeSelf);
		// Fire does nothing once the run is over.
		Do("tap btnBulletRight");
		Assert.Empty(Active("playerbullet"));

		Do("tap btnRestartGameOver", "wait 0.3");
		Assert.Equal("GamePlay", Engine.SceneName);
		// The restart counts a second fight.
		Assert.Equal(2, PlayerPrefs.GetInt("totalfights"));
		Assert.False(carscript.isGameOver);
		Assert.False(Find("gameover").activeSelf);

		Do("wait 4.3");
		Hit("enemymissile");
		Do("tap btnSaveMeCancel", "wait 2.1", "tap btnMainMenuGameOver", "wait 0.3");
		Assert.Equal("MainMenu", Engine.SceneName);
	}
}
