// Stand-in for Unity's Social API, the sign-in and leaderboard service (Google Play Games or Game
// Center on phones): sign-in answers with the next frame, yes unless the host set online to false;
// the leaderboards live in memory, keeping each player's best score per board.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string userID { get; }
		long value { get; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate (System.Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static bool online = true;
		public static Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>> ();
		public static ILocalUser localUser { get; private set; } = new LocalUser ();

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string id { get { return "player"; } }
			public void Authenticate (System.Action<bool> callback)
			{
				Engine.Later (() => callback (authenticated = online));
			}
		}

		class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
		}

		internal static void Reset ()
		{
			online = true;
			boards.Clear ();
			localUser = new LocalUser ();
		}

		static Dictionary<string, long> Board (string board)
		{
			if (!boards.ContainsKey (board))
				boards [board] = new Dictionary<string, long> ();
			return boards [board];
		}

		public static void ReportScore (long score, string board, System.Action<bool> callback)
		{
			bool sent = online && localUser.authenticated;
			if (sent)
				Board (board) [localUser.id] = System.Math.Max (score, Board (board).GetValueOrDefault (localUser.id));
			callback (sent);
		}

		public static void LoadScores (string board, System.Action<IScore[]> callback)
		{
			callback (Board (board).Select (e => (IScore)new Score { userID = e.Key, value = e.Value }).ToArray ());
		}

		public static void ShowLeaderboardUI ()
		{
			foreach (var board in boards)
				foreach (var entry in board.Value)
					Debug.Log ("Leaderboard " + board.Key + ": " + entry.Key + " " + entry.Value);
		}
	}
}
