// Stand-in for the Google Play Games sign-in and leaderboard service: Activate makes it
// Social.Active; no account can sign in here, so Authenticate and ReportScore answer false, and
// showing a leaderboard prints its id.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;

		static PlayGamesPlatform instance;
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		// Creates the platform once and makes it the active social platform.
		public static PlayGamesPlatform Activate()
		{
			if (instance == null)
				instance = new PlayGamesPlatform();
			UnityEngine.Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void ShowLeaderboardUI(string leaderboardId)
		{
			UnityEngine.Debug.Log("Leaderboard " + leaderboardId);
		}

		public void ReportScore(long score, string board, System.Action<bool> callback)
		{
			if (callback != null) callback(false);
		}
	}

	// The local player, who never signs in here.
	public class PlayGamesLocalUser : ILocalUser
	{
		public void Authenticate(System.Action<bool> callback)
		{
			if (callback != null) callback(false);
		}

		public string userName { get { return ""; } }
		public string id { get { return ""; } }
		public bool underage { get { return false; } }
	}
}
