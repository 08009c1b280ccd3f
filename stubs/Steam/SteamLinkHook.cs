// Stand-in for SteamLinkHook, the game's link to the Steam client (a store and sign-in service,
// not rebuilt here). Steam does not run here, so the link never comes up: `initialised` stays
// false (only a test may set it). While it is up, achievements and stats are kept in memory;
// while it is down, the calls reach nothing. Cloud load and save only log.
using System.Collections.Generic;
using UnityEngine;

public class SteamLinkHook : MonoBehaviour
{
	public static SteamLinkHook SH;
	public static bool initialised;

	Dictionary<string, bool> achievements = new Dictionary<string, bool>();
	Dictionary<string, int> stats = new Dictionary<string, int>();

	public static void SteamLink_Shutdown()
	{
		initialised = false;
	}

	public void SetAchievement(string name)
	{
		if (initialised)
			achievements[name] = true;
	}

	public bool HasAchievement(string name)
	{
		return initialised && achievements.ContainsKey(name);
	}

	public void ClearAchievement(string name)
	{
		if (initialised)
			achievements.Remove(name);
	}

	public int GetStat(string name)
	{
		int v;
		return initialised && stats.TryGetValue(name, out v) ? v : 0;
	}

	public void SetStat(string name, int value)
	{
		if (initialised)
			stats[name] = value;
	}

	public void ResetStats(bool achievementsToo)
	{
		if (!initialised)
			return;
		stats.Clear();
		if (achievementsToo)
			achievements.Clear();
	}

	public void LoadCloudData(string fileName)
	{
		Debug.Log("Steam cloud: no load of " + fileName + " (no Steam client)");
	}

	public void SaveCloudData(string fileName)
	{
		Debug.Log("Steam cloud: no save of " + fileName + " (no Steam client)");
	}
}
