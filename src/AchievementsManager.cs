using UnityEngine;

/// <summary>
/// The player's gold, XP and achievement progress, kept in PlayerPrefs.
/// </summary>
public static class AchievementsManager {

	const string GoldKey = "Gold";
	const string XPKey = "XP";
	const string ProgressKey = "Achievement ";

	public static void AddGold(int amount)
	{
		Add (GoldKey, amount);
	}

	public static void AddXP(int amount)
	{
		Add (XPKey, amount);
	}

	public static void AddProgress(string id, int amount)
	{
		Add (ProgressKey + id, amount);
	}

	static void Add(string key, int amount)
	{
		PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key) + amount);
	}
}
