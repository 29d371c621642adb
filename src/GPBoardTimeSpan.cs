/// <summary>
/// Leaderboard time windows, declared in reverse with TODAY 0, WEEK 1 and ALL_TIME 2; an int cast
/// yields these explicit numbers, not declaration positions. The static class GPGSIds below keeps
/// one const string per achievement and leaderboard. Achievement names join a tier (rookie, a, aa,
/// aaa, major) with a title (division winner, league champion, world champion); leaderboards cover
/// batting boards (gold rank, major, minor, rookie) plus training and level ranks. Being const, the
/// strings are fixed at compile time and cannot change at run time.
/// </summary>
public enum GPBoardTimeSpan {
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}


/*
 * Here's where we keep the ID's for our achievements and leaderboards.
 */
public static class GPGSIds {
  public const string achievement_a_division_winner = "ACHIEVEMENT_A_DIVISION_WINNER_ID";
  public const string achievement_aaa_division_winner = "ACHIEVEMENT_AAA_DIVISION_WINNER_ID";
  public const string achievement_rookie_division_winner = "ACHIEVEMENT_ROOKIE_DIVISION_WINNER_ID";
  public const string leaderboard_batting_gold_rank = "LEADERBOARD_BATTING_GOLD_RANK_ID";
  public const string achievement_aa_world_champion = "ACHIEVEMENT_AA_WORLD_CHAMPION_ID";
  public const string leaderboard_batting_major = "LEADERBOARD_BATTING_MAJOR_ID";
  public const string leaderboard_batting_rookie = "LEADERBOARD_BATTING_ROOKIE_ID";
  public const string achievement_major_league_champion = "ACHIEVEMENT_MAJOR_LEAGUE_CHAMPION_ID";
  public const string leaderboard_training_rank = "LEADERBOARD_TRAINING_RANK_ID";
  public const string leaderboard_batting_minor = "LEADERBOARD_BATTING_MINOR_ID";
  public const string achievement_major_world_champion = "ACHIEVEMENT_MAJOR_WORLD_CHAMPION_ID";
  public const string achievement_rookie_world_champion = "ACHIEVEMENT_ROOKIE_WORLD_CHAMPION_ID";
  public const string achievement_major_division_winner = "ACHIEVEMENT_MAJOR_DIVISION_WINNER_ID";
  public const string achievement_aa_league_champion = "ACHIEVEMENT_AA_LEAGUE_CHAMPION_ID";
  public const string leaderboard_level_rank = "LEADERBOARD_LEVEL_RANK_ID";
  public const string achievement_aaa_world_champion = "ACHIEVEMENT_AAA_WORLD_CHAMPION_ID";
  public const string achievement_a_world_champion = "ACHIEVEMENT_A_WORLD_CHAMPION_ID";
  public const string achievement_a_league_champion = "ACHIEVEMENT_A_LEAGUE_CHAMPION_ID";
  public const string achievement_aaa_league_champion = "ACHIEVEMENT_AAA_LEAGUE_CHAMPION_ID";
  public const string achievement_rookie_league_champion = "ACHIEVEMENT_ROOKIE_LEAGUE_CHAMPION_ID";
  public const string achievement_aa_division_winner = "ACHIEVEMENT_AA_DIVISION_WINNER_ID";
}
