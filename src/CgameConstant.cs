/// <summary>
/// Shared codes of the game data: the counter (league) game mode, the two match results stored in
/// gameResult[0] and passed to setResult, and the fielder steps Cmain gives Csubi.
/// </summary>
public class CgameConstant {
	// The league/season match: Cmain pairs it with mode 5 where Cmission tests 4 || 5, and the
	// title's league button starts mode 4.
	public const int MODE_COUNTER = 4;
	// gameResArr counts 1 as a win and 2 as a loss (Cinfo.getWinLost); an abandoned match is
	// recorded as setResult(2,0).
	public const int GAME_RES_WINNING = 1;
	public const int GAME_RES_LOSTING = 2;
	// HIT is the fielder running to the predicted catch point (Csubi step 8), FINALSTOP the chase
	// of the live ball (step 6): after the ball hits the fence the runners to the catch point must
	// chase it instead, and after an infield error the outfielders go after the loose ball.
	public const int SUBI_STEP_HIT = 8;
	public const int SUBI_STEP_FINALSTOP = 6;
}

/// <summary>
/// Game modes as CgameUIView compares them with gameMode (cast to int).
/// </summary>
public enum eGameMode {
	// Mode 5, which Cmain and Cmission treat like the league mode (a computer batter, missions).
	GM_PROGRESS = 5,
	// The league/season mode, the same value as CgameConstant.MODE_COUNTER.
	GM_SEASON = 4
}

/// <summary>
/// States of Cmain.mainStats as CgameUIView compares them (cast to int).
/// </summary>
public enum eMainStats {
	// The player's batting half (slugger mode, Cmain.mainStats 150): only there does
	// main.mSluger.sMode tell the batting tutorial (0) from play.
	SCENE_PAUSE = 150
}
