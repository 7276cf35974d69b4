/*
 * Collects the achievement ID strings as compile-time constants, one field per achievement, so
 * callers refer to a named field instead of repeating a literal. Because they are const, each
 * value is copied into the calling code when it is compiled, so changing one needs a rebuild of
 * every user.
 */
using UnityEngine;

public static class GPGSIds {
	public const string achievement_thank_you_for_downloading = "YOUR_ACHIEVEMENT_ID_01";
	/// <summary>
	/// One achievement per stage clear, named stage01 through stage13.
	/// </summary>
	public const string achievement_stage01_clear = "YOUR_ACHIEVEMENT_ID_02";
	public const string achievement_stage02_clear = "YOUR_ACHIEVEMENT_ID_03";
	public const string achievement_stage03_clear = "YOUR_ACHIEVEMENT_ID_04";
	public const string achievement_stage04_clear = "YOUR_ACHIEVEMENT_ID_05";
	public const string achievement_stage05_clear = "YOUR_ACHIEVEMENT_ID_06";
	public const string achievement_stage06_clear = "YOUR_ACHIEVEMENT_ID_07";
	public const string achievement_stage07_clear = "YOUR_ACHIEVEMENT_ID_08";
	public const string achievement_stage08_clear = "YOUR_ACHIEVEMENT_ID_09";
	public const string achievement_stage09_clear = "YOUR_ACHIEVEMENT_ID_10";
	public const string achievement_stage10_clear = "YOUR_ACHIEVEMENT_ID_11";
	public const string achievement_stage11_clear = "YOUR_ACHIEVEMENT_ID_12";
	public const string achievement_stage12_clear = "YOUR_ACHIEVEMENT_ID_13";
	public const string achievement_stage13_clear = "YOUR_ACHIEVEMENT_ID_14";
	/// <summary>
	/// Ad-watching milestones, named for one, ten and thirty ads.
	/// </summary>
	public const string achievement_watch_one_ad = "YOUR_ACHIEVEMENT_ID_15";
	public const string achievement_watch_ten_ad = "YOUR_ACHIEVEMENT_ID_16";
	public const string achievement_watch_thirty_ad = "YOUR_ACHIEVEMENT_ID_17";
	/// <summary>
	/// Paid-item milestones, named for one, ten, twenty and thirty uses.
	/// </summary>
	public const string achievement_use_a_paid_item = "YOUR_ACHIEVEMENT_ID_18";
	public const string achievement_use_ten_paid_item = "YOUR_ACHIEVEMENT_ID_19";
	public const string achievement_use_twenty_paid_item = "YOUR_ACHIEVEMENT_ID_20";
	public const string achievement_use_thirty_paid_item = "YOUR_ACHIEVEMENT_ID_21";
	public const string achievement_thank_you_for_all_stage_clear = "YOUR_ACHIEVEMENT_ID_22";
}
