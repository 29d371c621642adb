using UnityEngine;
using Xunit;

public class GameDataTests : GameTest {
	[Fact]
	public void SavedValuesSurviveARestart() {
		ToMenu();
		// Sound off through the title's settings popup.
		Host.Tap("screen/soft/soft3");
		Host.Wait(1);
		Host.Ui("CpopCanvas.mPopClick", 0);
		Data.goldBall = 1234;
		Data.upSpeed = 3;
		Data.leagueLevel = new[] { 2, 1 };
		Data.setBatStats(1, 4, 2, 1);
		Data.stamina = 12;
		Data.saveTime();
		System.DateTime clock = Data.oldTime;

		Host.Start(dataDir, 1);
		ToMenu();
		Assert.Equal(0, Data.soundEffect);
		Assert.False(Live<CsceneController>().GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1234, Data.goldBall);
		Assert.Equal(3, Data.upSpeed);
		Assert.Equal(new[] { 2, 1 }, Data.leagueLevel);
		Assert.Equal(2, Data.curLeague);
		Assert.Equal(new[] { 1, 4, 2, 1 }, Data.batStats);
		Assert.Equal(12, Data.stamina);
		Assert.Equal(clock, Data.oldTime);
	}

	[Fact]
	public void SetResultPutsAWinIntoTheResultsStandingsAndStats() {
		Data.curUniform = 11;   // league 1, team 3
		Data.eLeagueID = 6;     // team 3 meets team 6 in the first round
		Data.kkk = 4;
		Data.inningPlayer = 27;
		Data.setResult(CgameConstant.GAME_RES_WINNING, 0);

		Assert.Equal(CgameConstant.GAME_RES_WINNING, Data.gameResArr[0]);
		Assert.Equal(1, Data.getGameCnt());
		int[] ts = Data.teamStats;
		Assert.Equal(1, ts[24 + 3 * 3]);
		Assert.Equal(1, ts[24 + 3 * 6 + 1]);
		// The other pairs of the round are played too: every team of that league has one game.
		for (int i = 0; i < 8; i++) {
			Assert.Equal(1, ts[24 + 3 * i] + ts[24 + 3 * i + 1]);
			Assert.Equal(0, ts[3 * i] + ts[3 * i + 1]);
		}
		Assert.Equal(1, Data.stats[1]);
		Assert.Equal(27, Data.stats[3]);
		Assert.Equal(4, Data.stats[4]);
		Assert.Equal(0, Data.stats[5]);
	}

	[Fact]
	public void ExpCrossingALevelRaisesTheLevelAndMaxStamina() {
		Data.exp = Data.getNextExp(1) - 1;
		Assert.Equal(1, Data.expLevel);
		int stamina = Data.maxStamina;
		Data.exp += 1;
		Assert.Equal(2, Data.expLevel);
		Assert.Equal(0, Data.getCurExp(2, Data.exp));
		Assert.Equal(stamina + 1, Data.maxStamina);
	}
}
