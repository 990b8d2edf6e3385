using System;
using UnityEngine;

/// <summary>
/// Sign-in, leaderboard and achievement reports through Social.
/// </summary>
public class SocialManager : MonoBehaviour
{
	internal static SocialManager s_Instance;
	
	public bool IsAuthenticated
	{
		get { return Social.localUser.authenticated; }
	}
	
	private void Awake()
	{
		s_Instance = this;
	}
	
	public void Authenticate(Action callback, bool silent)
	{
		Social.localUser.Authenticate(success => callback());
	}
	
	public void ReportScore(string board, long score)
	{
		Social.ReportScore(score, board, success => {});
	}
	
	public void ReportProgress(string id, bool completed, Action<bool> callback = null)
	{
		if (completed)
		{
			Social.ReportProgress(id, 100.0, callback ?? (success => {}));
		}
	}
	
	/// <summary>
	/// Steps add up in PlayerPrefs under the id; e.g. 3 of 10 reports 30.
	/// </summary>
	public void ReportIncrementalProgress(string id, int steps, int total)
	{
		int count = PlayerPrefs.GetInt(id, 0) + steps;
		PlayerPrefs.SetInt(id, count);
		Social.ReportProgress(id, Math.Min(100.0, 100.0 * count / total), success => {});
	}
}
