/*
 * Sets CgameData up as if a season or a playoff series had been played, enters the lobby, and
 * checks what the lobby makes of it. SeasonPlayed and Playoff write the results, standings, league
 * and phase directly. The tests then drive the popups, checking the popup type, the league and
 * phase after it, gold, cash, achievements and the share posts. Row and Promo read the live HUD,
 * so they only mean something after EnterLobby or ToLobby.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The season as the lobby resolves it from the results the matches left in CgameData.</summary>
public class SeasonTests : LobbyTest {
	/// <summary>A regular season of the league played out, the player's team 0 finishing at rank.</summary>
	static void SeasonPlayed(int league, int rank) {
		Player();
		Data.leagueLevel = new int[] { league, 0 };
		var res = new int[14];
		// Leagues 0 and 1 mark their first 5 results as played; higher leagues mark 7.
		for (int i = 0; i < (league < 2 ? 5 : 7); i++) res[i] = 1;
		Data.gameResArr = res;
		// Team i has 8-i wins; team 0 has 7-rank and wins its ties.
		var stats = new int[48];
		stats[0] = 7 - rank;
		for (int i = 1; i < 8; i++) stats[3 * i] = 8 - i;
		Data.teamStats = stats;
	}

	/// <summary>A playoff series of phase 1..3 with these results so far.</summary>
	static void Playoff(int league, int phase, params int[] results) {
		Player();
		Data.leagueLevel = new int[] { league, phase };
		var res = new int[14];
		// The results fill the front of the 14 slots. More than 14 results would make CopyTo
		// throw.
		results.CopyTo(res, 0);
		Data.gameResArr = res;
		Data.seasonRank = 0;
		// The two bracket arrays name the teams the playoff rounds pair up; team 0 opens division
		// A.
		Data.div_teamA = new int[] { 0, 3, 1, 2 };
		Data.div_teamB = new int[] { 8, 11, 9, 10 };
	}

	static CpromoCanvas Promo { get { return Live<CpromoCanvas>(); } }

	/// <summary>The standings row of that team.</summary>
	static ClistItem Row(string team) {
		foreach (RectTransform r in Hud.listItems) {
			ClistItem item = r.GetComponent<ClistItem>();
			if (item.teamName.text == team) return item;
		}
		return null;
	}

	[Theory]
	[InlineData(0, 0, 3, "PLAYOFFS!", "1 st", 0, 1, 10000)]	// top 4: the playoffs, 5,000 gold
	[InlineData(0, 5, 0, "SEASON OVER", "6 th", 0, 0, 5000)]
	[InlineData(0, 7, 0, "SEASON OVER", "8 th", 0, 0, 5000)]	// the lowest league keeps its last
	[InlineData(1, 7, 1, "RELEGATED", "8 th", 0, 0, 5000)]
	public void TheSeasonEndShowsThePopupForThePlaceReached(int league, int rank, int type, string title, string place,
			int leagueAfter, int phaseAfter, int goldAfter) {
		SeasonPlayed(league, rank);
		EnterLobby();
		CpromoCanvas pop = Promo;
		Assert.Equal(type, pop.mType);
		Assert.Equal(title, pop.titleText.text);
		Assert.Equal(place, pop.rankTxt.text);
		Assert.Equal(rank, Data.seasonRank);
		Host.Ui("CpromoCanvas.mPopClick", -1);
		Host.Wait(1);
		Assert.Null(Promo);
		Assert.Equal(new[] { leagueAfter, phaseAfter }, Data.leagueLevel);
		Assert.Equal(goldAfter, Data.goldBall);
		// Whatever the popup was, the game count restarts at 0 for what follows.
		Assert.Equal(0, Data.getGameCnt());
		if (phaseAfter == 1) {
			Assert.Equal(3, Data.enemyID);		// rank 0 meets rank 3
			Assert.Equal("DIVISION SERIES", Hud.seasonName.text);
			// The playoffs keep the season count at 1; a season that is over starts season 2 with
			// blank standings.
			Assert.Equal(1, Data.seasonCnt);
		} else {
			Assert.Equal(2, Data.seasonCnt);
			Assert.Equal("0-0", Hud.listItems[0].GetComponent<ClistItem>().winLost.text);
		}
		Assert.False(Printed("Exception"));
	}

	[Fact]
	public void EachResultUpdatesTheStandingsAndStats() {
		Player();
		EnterLobby();
		Assert.Equal(1, Data.enemyID);		// the first round: team 0 meets team 1
		Host.Ui("CinfoCanvas.backBtnClick", 0);
		Host.Wait(1);
		// Both the raw result and setResult are set here, as a finished match leaves them.
		Data.gameResult = new int[] { 1, 3 };	// a match won by 3, as the match leaves it
		Data.setResult(1, 3);
		ToLobby();
		Assert.Equal("1-0", Row("SHK").winLost.text);
		Assert.Equal("0-1", Row("EAG").winLost.text);
		Assert.Equal("1", Hud.infoStatsText[0].text);
		Assert.Equal("1", Hud.infoMyTeamSeasonSaveText.text);
		Assert.Equal(2, Data.enemyID);		// the next round

		// A match left unfinished counts as lost.
		Host.Ui("CinfoCanvas.backBtnClick", 0);
		Host.Wait(1);
		Data.gameResult = new int[] { 4, 0 };
		ToLobby();
		// The unfinished match still counts as played, giving two games.
		Assert.Equal(2, Data.getGameCnt());
		Assert.Equal("1", Hud.infoStatsText[1].text);
		Assert.Equal("1-1", Row("SHK").winLost.text);
		// One win and one loss; the third stat stays at the 3 of the won margin, since the
		// unfinished match adds nothing to it.
		Assert.Equal(new[] { 1, 1, 3 }, new[] { Data.teamStats[0], Data.teamStats[1], Data.teamStats[2] });
	}

	[Fact]
	public void ThePlayoffBracketComesBeforeEachPlayoffGame() {
		// Phase 3 with a win and a loss, so the series stands at 1-1.
		Playoff(0, 3, 1, 2);
		Data.enemyID = 9;
		// Stamina is given a fresh timestamp before the lobby opens so that the play tap below
		// starts the game.
		Data.stamina = 40;
		Data.oldTime = DateTime.Now;
		EnterLobby();
		Assert.Equal("DOL", Hud.listItems[0].GetComponent<ClistItem>().teamName.text);	// the series, tied 1-1
		Assert.Equal("1-1", Hud.listItems[1].GetComponent<ClistItem>().winLost.text);
		Host.Ui("CinfoCanvas.playBtnClick", 0);
		Host.Wait(2);
		CmatchCanvas match = Live<CmatchCanvas>();
		// Game 3 of the series; the mission counts 1 of the 4 wins needed.
		Assert.Equal("WORLD SERIES(3/7)", match.titleTxt.text);
		Assert.Equal("Win 4 games", match.tNames[4].text);
		Assert.Equal("( 1 / 4 )", match.mission.text);
		Assert.Equal("t1", match.teams[6].sprite.name);
		// Sprite names are the team id plus one: team 0 is t1 and enemy 9 is t10.
		Assert.Equal("t10", match.teams[7].sprite.name);	// the opponent of the final
		Host.Ui("CmatchCanvas.mPopClick", 0);
		Host.Wait(1);
		Assert.Null(Live<CmatchCanvas>());
		Assert.Null(Live<Cinfo>());
		Assert.Equal(4, Scene.state);
		Assert.Equal(4, Data.gameMode);
	}

	[Theory]
	[InlineData(1, 2, "PROMOTED!", 2, 9, 200, "(A LEAGUE) WORLD CHAMPIONS!")]
	[InlineData(4, 6, "WORLD CHAMPIONS!", 4, 0, 500, "(MAJOR LEAGUE) WORLD CHAMPIONS!")]
	public void AWonFinalPromotesOnceAndPaysTheAchievementCashAndAFacebookShare(int league, int type, string title,
			int leagueAfter, int achievement, int achievementCash, string message) {
		// Four wins and one loss close the final 4-1.
		Playoff(league, 3, 1, 1, 2, 1, 1);
		EnterLobby();
		Assert.Equal(type, Promo.mType);
		Assert.Equal(title, Promo.titleText.text);
		Host.Ui("CpromoCanvas.mPopClick", 0);		// Facebook
		Host.Wait(1);
		Assert.Equal(new[] { leagueAfter, 0 }, Data.leagueLevel);
		Assert.Equal(20 + achievementCash, Data.cash);
		Assert.Equal(1, Data.achieveArr[achievement]);
		Assert.True(Printed("[Play Games] achievement ACHIEVEMENT_ID_PREFIX" + Data.achie_id[achievement] + " progress 100%"));

		CshareCanvas share = Live<CshareCanvas>();
		Assert.Equal(message, share.msg.text);
		Host.Ui("CshareCanvas.mPopClick", 0);
		Host.Wait(1);
		Assert.True(Printed("[Facebook] POST me/feed posted"));
		// The share pays 5,000 for each league up to the new one: league 2 pays 15,000 and league
		// 4 pays 25,000.
		int reward = 5000 * (leagueAfter + 1);
		Assert.Equal(5000 + reward, Data.goldBall);
		Assert.Equal("+" + string.Format("{0:#,###0}", reward), Live<CpopCanvas>().mText[1].text);
		Assert.Null(Live<CshareCanvas>());
		Assert.Null(GameObject.Find("pf_loading(Clone)"));

		Host.Ui("CpopCanvas.mPopClick", 0);
		Host.Ui("CinfoCanvas.backBtnClick", 0);
		Host.Wait(1);
		// Returning to the lobby must not show the promotion again or change the league or the
		// cash, so the promotion and its payouts happen once.
		ToLobby();
		Assert.Null(Promo);
		Assert.Equal(new[] { leagueAfter, 0 }, Data.leagueLevel);
		Assert.Equal(20 + achievementCash, Data.cash);
	}

	[Fact]
	public void AWonRoundPaysItsGoldAndATwitterSharePaysToo() {
		// Two wins in phase 1 take the division series.
		Playoff(0, 1, 1, 1);
		EnterLobby();
		Assert.Equal(4, Promo.mType);
		Assert.Equal("+5,000", Promo.mText[0].text);
		Host.Ui("CpromoCanvas.mPopClick", 1);		// Twitter
		Host.Wait(1);
		Assert.Equal(10000, Data.goldBall);
		Assert.Equal(1, Data.achieveArr[14]);
		Assert.Equal(new[] { 0, 2 }, Data.leagueLevel);
		Assert.Equal(1, Data.enemyID);				// the winner of ranks 1 and 2
		Assert.Equal("Twitter", Live<CshareCanvas>().titleText.text);
		Host.Ui("CshareCanvas.mPopClick", 0);
		Host.Wait(1);
		Assert.True(Printed("[Twitter] tweet posted"));
		Assert.True(Printed("(ROOKIE LEAGUE) Division series won!"));
		// The tweet pays a further 5,000 on top of the 10,000 credited by the round's popup.
		Assert.Equal(15000, Data.goldBall);
		Assert.Equal("SUCCESS", Live<CpopCanvas>().titleText.text);
	}

	[Fact]
	public void TheRatePromptAfterAWonPlayoffGameOpensTheStoreAndPaysOnce() {
		SeasonPlayed(0, 0);
		EnterLobby();
		// This takes gold from the starting 5,000 to 10,000 before the playoff game.
		Host.Ui("CpromoCanvas.mPopClick", -1);		// to the playoffs: +5,000
		Host.Wait(1);
		Host.Ui("CinfoCanvas.backBtnClick", 0);
		Host.Wait(1);
		Data.gameResult = new int[] { 1, 2 };
		Data.setResult(1, 2);
		ToLobby();
		CpopCanvas rate = Live<CpopCanvas>();
		Assert.Equal("RATE THE GAME", rate.titleText.text);
		Host.Ui("CpopCanvas.mPopClick", 1);
		Assert.True(Printed("[URL opened] market://details?id="));
		Assert.Equal(1, Data.isRate);
		// The won game and the rate reward together bring gold to 40,000.
		Assert.Equal(40000, Data.goldBall);

		Host.Wait(1);
		Host.Ui("CinfoCanvas.backBtnClick", 0);
		Host.Wait(1);
		// The second pass skips setResult and sets chkRate. No rate popup appears and gold stays
		// at 40,000, so the reward is paid only once.
		Data.chkRate = true;
		Data.gameResult = new int[] { 1, 2 };
		ToLobby();
		Assert.Null(Live<CpopCanvas>());
		Assert.Equal(40000, Data.goldBall);
	}
}
