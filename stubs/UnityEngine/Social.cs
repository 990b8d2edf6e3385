// Stand-in for the sign-in (game services) behind Unity's Social API: signs a local player in at once, accepts
// reports only while signed in, prints each and keeps them in Reports.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static readonly List<string> Reports = new List<string>();
		static readonly LocalUser s_User = new LocalUser();

		public static ILocalUser localUser { get { return s_User; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Report("score " + board + " " + score, callback); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { Report("progress " + id + " " + progress, callback); }

		static void Report(string report, Action<bool> callback)
		{
			if (s_User.authenticated)
			{
				Reports.Add(report);
				Debug.Log("[Social] " + report);
			}
			if (callback != null) callback(s_User.authenticated);
		}

		internal static void SignOut() { s_User.authenticated = false; Reports.Clear(); }

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("[Social] signed in");
				callback(true);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}
