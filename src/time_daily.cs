using System;
using UnityEngine;

/// <summary>
/// Daily reward: marks the reward as due once per new day.
/// </summary>
public static class time_daily {

	public static void dailyrewards_initial() {
		if(PlayerPrefs.GetString("DailyRewardDate") == "")
			PlayerPrefs.SetString("DailyRewardDate", Today());
	}

	public static void check() {
		// Dates are stored as yyyy-MM-dd, so they compare as text.
		if(string.CompareOrdinal(Today(), PlayerPrefs.GetString("DailyRewardDate")) > 0) {
			PlayerPrefs.SetInt("DailyRewardDue", 1);
			PlayerPrefs.SetString("DailyRewardDate", Today());
		}
	}

	static string Today() {
		return DateTime.Today.ToString("yyyy-MM-dd");
	}
}
