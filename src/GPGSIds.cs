/// <summary>
/// Collects leaderboard and achievement identifier strings as compile-time constants, so code can
/// refer to each one by a named field instead of repeating the literal. The achievement names fall
/// into two numbered series, one with a score number and one with a new-ninja count, plus one
/// epic-failure entry; three fields name leaderboards. Because the fields are const, their values
/// are copied into each assembly that reads them, so a changed value takes effect only after those
/// assemblies are recompiled.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard_choco = "LEADERBOARD_CHOCO_ID";
	public const string achievement_10_new_ninja = "ACHIEVEMENT_10_NEW_NINJA_ID";
	public const string achievement_score_150 = "ACHIEVEMENT_SCORE_150_ID";
	public const string achievement_20_new_ninja = "ACHIEVEMENT_20_NEW_NINJA_ID";
	public const string achievement_5_new_ninja = "ACHIEVEMENT_5_NEW_NINJA_ID";
	public const string achievement_15_new_ninja = "ACHIEVEMENT_15_NEW_NINJA_ID";
	public const string achievement_30_new_ninja = "ACHIEVEMENT_30_NEW_NINJA_ID";
	public const string achievement_epic_failure = "ACHIEVEMENT_EPIC_FAILURE_ID";
	public const string achievement_score_30 = "ACHIEVEMENT_SCORE_30_ID";
	public const string achievement_25_new_ninja = "ACHIEVEMENT_25_NEW_NINJA_ID";
	public const string leaderboard_highest_floor = "LEADERBOARD_HIGHEST_FLOOR_ID";
	public const string achievement_score_20 = "ACHIEVEMENT_SCORE_20_ID";
	public const string achievement_score_80 = "ACHIEVEMENT_SCORE_80_ID";
	public const string leaderboard_best_score = "LEADERBOARD_BEST_SCORE_ID";
	public const string achievement_score_10 = "ACHIEVEMENT_SCORE_10_ID";
	public const string achievement_score_50 = "ACHIEVEMENT_SCORE_50_ID";
	public const string achievement_score_500 = "ACHIEVEMENT_SCORE_500_ID";
	public const string achievement_score_200 = "ACHIEVEMENT_SCORE_200_ID";
	public const string achievement_score_100 = "ACHIEVEMENT_SCORE_100_ID";
}
