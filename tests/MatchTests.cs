using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Plays the match as a player does: swipes from the ball's screen spot, taps, waits.</summary>
public abstract class MatchTest : GameTest {
	/// <summary>The running mode script (Cmode_1, 2 or 4).</summary>
	protected static Cmain Main { get { return UnityEngine.Object.FindObjectsOfType(typeof(Cmain)).Cast<Cmain>().LastOrDefault(c => c.enabled); } }

	protected static bool WaitFor(Func<bool> done, float seconds = 30) {
		for (int i = 0; i < seconds * 50 && !done(); i++) Host.Wait(0.02f);
		return done();
	}

	/// <summary>A uniSWF clip of that name is on screen.</summary>
	protected static bool Shown(string name) {
		return Host.Show().Any(l => l.Trim().StartsWith(name + " ") && !l.EndsWith("hidden"));
	}

	/// <summary>Title, league, the first team, Play.</summary>
	protected void ToPlay(bool tutorialsDone) {
		ToMenu();
		Assert.True(Host.Tap("screen/league/bt_0"));
		Host.Wait(2);
		Host.Ui("CteamCanvas.BtnClick", 1);
		Host.Ui("CteamCanvas.BtnClick", 0);
		Host.Wait(2);
		if (tutorialsDone) { Data.isTutorial = 1; Data.isAttTuto = 1; }
		Host.Ui("CinfoCanvas.playBtnClick", 0);
		Host.Wait(3);
	}

	/// <summary>Play, then the tap on the mission screen.</summary>
	protected void StartMatch(bool tutorialsDone = true) {
		ToPlay(tutorialsDone);
		Assert.True(Host.Tap("bgScene2"));
	}

	protected static bool ReadyToPitch() {
		Cmain m = Main;
		return m != null && m.frontBall != null && m.frontBall.rigidbody != null && m.frontBall.rigidbody.isKinematic && m.bulletObj != m.frontBall;
	}

	/// <summary>Once the ball hovers, swipes up from it, angled so that with the curve the arrow shows
	/// the pitch crosses the plate off units right of the target's centre.</summary>
	protected static void Pitch(float off = 0) {
		Assert.True(WaitFor(ReadyToPitch));
		Cmain m = Main;
		Vector3 b = Camera.main.WorldToScreenPoint(m.frontPos);
		float ang = 7.5f * (Data.oriPos.x + off - Data.curvePower * 1.6f) * Mathf.Deg2Rad, len = 0.9f * m.paxec;
		Host.Drag(b.x, b.y, b.x + Mathf.Sin(ang) * len, b.y + Mathf.Cos(ang) * len, 0.1f);
	}

	/// <summary>The touch button calls the pitch; a swipe down through the ball as it nears the plate.</summary>
	protected static void Bat(bool swing = true) {
		Assert.True(WaitFor(() => Shown("mTouch")));
		Assert.True(Host.Tap("mTouch"));
		Assert.True(WaitFor(() => Main.bulletObj != null && Main.bulletObj.position.z > 40, 5));
		if (!swing) return;
		Vector3 b = Camera.main.WorldToScreenPoint(Main.bulletObj.position);
		Host.Drag(b.x, b.y + 100, b.x, b.y - 200, 0.12f);
	}

	/// <summary>Pitches (at off) until the play reaches the given state.</summary>
	protected static void PitchUntil(Func<bool> done, float off = 0, int pitches = 20) {
		for (int i = 0; i < pitches && !done(); i++) {
			Pitch(off);
			WaitFor(() => done() || ReadyToPitch());
		}
		Assert.True(done());
	}
}

public class MatchTests : MatchTest {
	[Fact]
	public void AMatchIsPlayedBySwipesToItsResultPanel() {
		StartMatch();
		int gold = Data.goldBall, exp = Data.exp;
		for (int i = 0; i < 3000 && Main.mainStats != 200; i++) {
			if (Shown("bgScene2")) Host.Tap("bgScene2");
			else if (Main.mainStats == 150 && Shown("mTouch")) Bat();
			else if (ReadyToPitch()) Pitch();
			else Host.Wait(0.2f);
		}
		Assert.True(WaitFor(() => Live<CresCanvas>() != null, 5));
		Assert.True(Data.goldBall > gold);
		Assert.True(Data.exp > exp);
		Assert.Equal(Data.gameResult[0], Data.gameResArr[0]);
		// The points count up into the level gauge: this match's exp is a level up.
		Assert.True(WaitFor(() => Host.Show().Contains("text titleText: LEVEL UP"), 10));
		Assert.Equal(2, Data.expLevel);
		Assert.Equal(Data.maxStamina, Data.stamina);
		Host.Ui("CresCanvas.mPopClick", 0);
		Assert.True(Printed("reported to LEADERBOARD_ID_2"));
		// Replay goes back to the lobby, with an interstitial ad.
		Host.Ui("CresCanvas.mPopClick", 1);
		Host.Wait(2);
		Assert.Equal(2, Live<CsceneController>().state);
		Assert.NotNull(Live<Cinfo>());
		Assert.True(Printed("interstitial"));
	}

	[Fact]
	public void APitchCaughtInTheZoneIsAStrikeOneWideABallOneAtTheBatterHitByPitch() {
		StartMatch();
		Pitch();
		Assert.True(WaitFor(() => Data.strikeCnt + Data.ballCnt > 0, 5));
		Assert.Equal(1, Data.strikeCnt);
		Assert.True(Data.totalPoint >= Cmain.SCORE_STRIKE);
		// Wide of the zone and the target, away from the batter: taken, a ball.
		Pitch(Main.cpr.isRight ? -3.2f : 3.2f);
		Assert.True(WaitFor(() => Data.ballCnt > 0, 5));
		Assert.Equal(1, Data.strikeCnt);
		// At the batter's body: hit by the pitch, he takes first base.
		Pitch(Main.hitter.position.x - Data.oriPos.x);
		Assert.True(WaitFor(() => Data.baseArr[0] == 1, 5));
		Assert.Equal(1, Data.BBNum);
	}

	[Fact]
	public void ABattedBallIsPlayedByTheFieldersToAHitOrAnOut() {
		StartMatch();
		// In the zone but off the target's centre: the batter hits it off the fence.
		Pitch(1);
		Assert.True(WaitFor(() => Main.mainStats == 1 || Data.outCnt == 3));
		Assert.Equal(1, Data.hitNum);
		Assert.Equal(1, Data.baseArr[1]);
		// The next ball in play: fielded, the third out.
		PitchUntil(() => Data.outCnt == 3, 1);
		Assert.NotEmpty(Main.dieArr);
	}

	[Fact]
	public void ThreeOutsBringTheBottomHalfWhereThePlayerBats() {
		StartMatch();
		PitchUntil(() => Main.mainStats == 150 || Data.outCnt == 3);
		Assert.True(WaitFor(() => Main.mainStats == 150, 10));
		Assert.True(Main.mSluger.enabled);
		Assert.Equal(1, Main.halfValue);
		Assert.Equal(0, Data.outCnt);
		// A pitch in the zone, taken: a called strike.
		Bat(false);
		Assert.True(WaitFor(() => Data.strikeCnt == 1, 5));
		// A swing through the ball puts it in play.
		Bat();
		Assert.True(WaitFor(() => Main.zuzaArr.Count > 0, 5));
	}

	[Fact]
	public void ThePausePopupStopsAndResumesTimeAndEscapePausesThenRestarts() {
		StartMatch();
		Assert.True(WaitFor(ReadyToPitch));
		Assert.True(Host.Tap("screen/pauseBT"));
		Host.Wait(0.2f);
		Assert.Equal(0f, Time.timeScale);
		float t = Time.time;
		Host.Wait(1);
		Assert.Equal(t, Time.time);
		Host.Ui("CpopCanvas.mPopClick", 2);
		Assert.Equal(0, Data.soundEffect);
		Host.Ui("CpopCanvas.mPopClick", 2);
		Assert.Equal(1, Data.soundEffect);
		Host.Ui("CpopCanvas.mPopClick", 0);
		Assert.Equal(1f, Time.timeScale);
		Host.Wait(1);
		Assert.True(Time.time > t);
		// The back key pauses; pressed again while paused it restarts: back to the lobby.
		Host.Key(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Live<CpopCanvas>());
		Host.Key(KeyCode.Escape);
		Host.Wait(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2, Live<CsceneController>().state);
		Assert.Empty(GameObject.FindGameObjectsWithTag("pop"));
	}

	/// <summary>A run that crossed home on one play is not counted again by the next hit off the wall.</summary>
	[Fact]
	public void ARunScoredOnAWildPitchIsNotCountedAgainByTheNextWallHit() {
		StartMatch();
		int runs = Main.scores[11, 0];
		// Far wide, away from the batter: wild pitches walk him and carry him round to score.
		for (int i = 0; i < 7; i++) {
			Pitch(Main.cpr.isRight ? -4.6f : 4.6f);
			WaitFor(ReadyToPitch);
		}
		Assert.Equal(runs + 1, Main.scores[11, 0]);
		// In the zone: a double off the fence with the bases empty drives in no one.
		PitchUntil(() => Main.zangTa, -1.3f, 5);
		Host.Wait(1);
		Assert.Equal(new[] { 0, 1, 0 }, Data.baseArr.Take(3));
		Assert.Equal(runs + 1, Main.scores[11, 0]);
	}
}
