/*
 * Checks the main menu: on a first start it seeds 500 cash and sound on, and the sound button
 * flips the pref, the listener volume and the icon material. The outbound buttons are checked only
 * by the lines they write to the engine's log, and Play leads to TruckSelection.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void FirstStartSeedsCashAndSoundAndTheButtonsAct()
	{
		Load("MainMenu");
		Assert.Equal(500, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal("soundOn", Get<Renderer>("soundIcon").material.name);
		Assert.Contains("Authentication failed", Log);
		// No saved high score reads as 0.00; the next test saves 1.234 and expects two decimals,
		// 1.23.
		Assert.Equal("0.00", Text("tmHighScore"));

		Do("tap btnSound");
		Assert.Equal(0, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("soundOff", Get<Renderer>("soundIcon").material.name);

		Do("tap btnLeaderboard", "tap btnRate", "tap btnpravicy");
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID", Log);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", Log);
		Assert.Contains("OpenURL http://www.studio.example/privacypolicy.html", Log);

		Do("tap btnPlay");
		Assert.Equal("TruckSelection", Engine.SceneName);
		Assert.Equal(0, Engine.ExceptionCount);
	}

	[Fact]
	public void ALaterStartKeepsTheSavedCashAndShowsTheHighScore()
	{
		PlayerPrefs.SetInt("totalcash", 42);
		PlayerPrefs.SetInt("GameSound", 0);
		PlayerPrefs.SetFloat("highscore", 1.234f);
		Load("MainMenu");
		Assert.Equal(42, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal("1.23", Text("tmHighScore"));
		Assert.Equal(0f, AudioListener.volume);
		Do("tap btnSound");
		Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void EscapeQuits()
	{
		Load("MainMenu");
		Do("key Escape 0.1");
		Assert.True(Engine.QuitRequested);
	}
}
