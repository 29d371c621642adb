using UnityEngine;
using Xunit;

/// <summary>The batting challenge (title league button 1, game mode 6).</summary>
public class BattingTests : GameTest {
	/// <summary>Title → batting challenge → league menu.</summary>
	static CbatMode ToLeagueMenu() {
		ToMenu();
		Assert.True(Host.Tap("screen/league/bt_1"));
		Host.Wait(2);
		return Live<CbatMode>();
	}

	static string Dist() { return Live<CbatCanvas>().distTxt.text; }

	/// <summary>Asks a pitch and swipes up through the ball as it reaches the plate, toward the
	/// target ring.</summary>
	static void Swing(CbatMode bat) {
		Host.Ui("CbatCanvas.btClick", 0);
		for (int f = 0; !(bat.tBall != null && bat.tBall.position.z > 43.3f); f++) {
			Assert.True(f < 200, "no pitch came");
			Engine.Step();
		}
		Vector3 ring = Live<Ccircle>().transform.position;
		float a = (90 + Mathf.Atan2(ring.x, 45 - ring.z) * Mathf.Rad2Deg) * Mathf.Deg2Rad;
		Vector3 s = Camera.main.WorldToScreenPoint(bat.tBall.position + bat.tBall.rigidbody.velocity * 0.06f);
		Host.Drag(s.x - 150 * Mathf.Cos(a), s.y - 150 * Mathf.Sin(a), s.x + 150 * Mathf.Cos(a), s.y + 150 * Mathf.Sin(a), 0.06f);
	}

	/// <summary>A pitch swung at or taken, until the next one can be asked or the game is over.</summary>
	static void Pitch(CbatMode bat, bool swing) {
		if (swing) Swing(bat);
		else Host.Ui("CbatCanvas.btClick", 0);
		for (int f = 0; bat.mState == 1 && !Live<CbatCanvas>().batBT.gameObject.activeSelf; f++) {
			Assert.True(f < 1000, "the pitch never ended");
			Engine.Step();
		}
	}

	/// <summary>Runs frames until the distance shown changes; the ball is then where it scored.</summary>
	static Transform Scored(CbatMode bat) {
		string shown = Dist();
		for (int f = 0; Dist() == shown; f++) {
			Assert.True(f < 500, "the hit never scored");
			Engine.Step();
		}
		return Live<Cmode_6>().bulletObj;
	}

	/// <summary>Hits until the distance passes that many feet, then takes pitches until the gauge is spent.</summary>
	static void PlayPast(CbatMode bat, int feet) {
		while (bat.dPoint <= feet) {
			Assert.True(bat.mState == 1, "the game ended at " + bat.dPoint + " ft");
			Pitch(bat, true);
		}
		while (bat.mState == 1) Pitch(bat, false);
	}

	static CpopCanvas Result(CbatMode bat) {
		Assert.Equal(2, bat.mState);
		return Live<CpopCanvas>();
	}

	[Fact]
	public void LockedLeagueRefusesAndAnOpenOneStarts() {
		CbatMode bat = ToLeagueMenu();
		Host.Ui("CbatMain.meneClick", 1);
		Assert.Equal("LOCK", Live<CpopCanvas>().titleText.text);
		Assert.Equal("You Need ROOKIE 15,000 ft", Live<CpopCanvas>().mText[0].text);
		Assert.Equal(0, bat.mState);
		Host.Ui("CpopCanvas.mPopClick", 0);
		Host.Wait(1);
		Assert.Empty(GameObject.FindGameObjectsWithTag("pop"));
		// An open league starts: the gauge is full and no distance yet.
		Host.Ui("CbatMain.meneClick", 0);
		Assert.Equal(1, bat.mState);
		Assert.Equal("0 ft", Dist());
		Assert.Equal(1f, Live<CbatCanvas>().gauge.fillAmount);
	}

	[Fact]
	public void HitFarEnoughScoresItsDistance() {
		CbatMode bat = ToLeagueMenu();
		Host.Ui("CbatMain.meneClick", 0);
		Swing(bat);
		Assert.True(Live<CbatCanvas>().gauge.fillAmount < 1f);
		Assert.True(bat.tBall.rigidbody.velocity.z < -30, "the ball was not hit toward the field");
		// It flies until it lands; the distance from the plate is scored in feet.
		Vector3 p = Scored(bat).position;
		int feet = Mathf.FloorToInt(Vector2.Distance(new Vector2(p.x, p.z), new Vector2(0, 45)) * 0.59f * 3.28f);
		Assert.True(feet > 300, "a short hit: " + feet);
		Assert.Equal(feet + " ft", Dist());
		Assert.Equal(1f, Live<CbatCanvas>().gauge.fillAmount);

		// A swipe that stops on the ball's path and is held there: the ball meets the still finger.
		for (int f = 0; !Live<CbatCanvas>().batBT.gameObject.activeSelf; f++) {
			Assert.True(f < 1000, "the pitch never ended");
			Engine.Step();
		}
		Host.Ui("CbatCanvas.btClick", 0);
		for (int f = 0; !(bat.tBall != null && bat.tBall.position.z > 30f); f++) {
			Assert.True(f < 300, "no pitch came");
			Engine.Step();
		}
		Vector3 p0 = bat.tBall.position, v = bat.tBall.rigidbody.velocity;
		float t = (42.5f - p0.z) / v.z;
		Vector3 s = Camera.main.WorldToScreenPoint(p0 + v * t + 0.5f * t * t * new Vector3(0, -9.81f, 0));
		Input.HostPress(s.x, s.y - 200);
		for (int f = 0; f < 20 && !bat.isHit; f++) {
			if (f < 3) Input.HostMove(s.x, s.y - 200 + 200 * (f + 1) / 3f);
			Engine.Step();
		}
		Input.HostRelease(s.x, s.y);
		Engine.Step();
		Assert.True(bat.isHit);
		Assert.False(float.IsNaN(bat.myCol.accuracy));
	}

	[Fact]
	public void GameEndsWhenTheGaugeIsSpentAndKeepsABeatenBest() {
		CbatMode bat = ToLeagueMenu();
		Host.Ui("CbatMain.meneClick", 0);
		Pitch(bat, true);
		int best = (int)bat.dPoint;
		Assert.True(best > 0);
		// Strikes taken spend the gauge (200 a pitch, 700 a strike): the result panel shows the best.
		for (int i = 0; i < 3; i++) Pitch(bat, false);
		CpopCanvas res = Result(bat);
		Assert.Equal(best + " ft", res.mText[0].text);
		Assert.Equal(best + " ft", res.mText[1].text);
		Assert.True(res.marks[0].enabled);
		Assert.Equal(best, Data.batHighs[0]);
		Assert.Null(Live<Ccircle>());	// no ring on the game-over screen
		// Replay: the ring is back; a weaker game keeps the best.
		Host.Ui("CpopCanvas.mPopClick", 2);
		Host.Wait(1);
		Assert.Equal(1, bat.mState);
		Assert.NotNull(Live<Ccircle>());
		for (int i = 0; i < 3; i++) Pitch(bat, false);
		res = Result(bat);
		Assert.Equal("0 ft", res.mText[0].text);
		Assert.Equal(best + " ft", res.mText[1].text);
		Assert.False(res.marks[0].enabled);
		Assert.Equal(best, Data.batHighs[0]);
		// The leaderboard gets the best of the league.
		Host.Ui("CpopCanvas.mPopClick", 0);
		Assert.True(Printed("score " + best + " reported to LEADERBOARD_ID_5"));
	}

	[Fact]
	public void FifteenThousandFeetUnlocksTheNextLeagueOnce() {
		CbatMode bat = ToLeagueMenu();
		Host.Ui("CbatMain.meneClick", 0);
		int gold = Data.goldBall;
		PlayPast(bat, 15000);
		Result(bat);
		Assert.Equal(new[] { 1, 1, 0 }, Data.batOpens);
		Assert.Equal(gold + 10000, Data.goldBall);
		Assert.Equal("Minor Unlocked", Live<CmissionCanvas>().missionDescriptionText.text);
		// Again past 15000 ft, in one of the next games: nothing more to unlock or pay.
		for (int game = 0; game == 0 || bat.dPoint <= 15000; game++) {
			Assert.True(game < 5, "no game passed 15000 ft again");
			Host.Ui("CpopCanvas.mPopClick", 2);
			Host.Wait(1);
			while (bat.mState == 1) Pitch(bat, bat.dPoint <= 15000);
		}
		Result(bat);
		Assert.Equal(new[] { 1, 1, 0 }, Data.batOpens);
		Assert.Equal(gold + 10000, Data.goldBall);
		// The league menu opens the unlocked league, with its faster fielders.
		Host.Ui("CpopCanvas.mPopClick", 1);
		Host.Wait(1);
		Host.Ui("CbatMain.meneClick", 1);
		Assert.Equal(1, bat.mState);
		Assert.Equal(1, bat.bStep);
		Assert.Equal(5f, Live<Cmode_6>().myPitcher.speed);
	}

	[Fact]
	public void RingGivesAFireBatThatHitsAHomeRun() {
		CbatMode bat = ToLeagueMenu();
		Host.Ui("CbatMain.meneClick", 0);
		CbatCanvas hud = Live<CbatCanvas>();
		Assert.False(hud.fireBat.gameObject.activeSelf);
		for (int i = 0; !hud.fireBat.gameObject.activeSelf; i++) {
			Assert.True(i < 30 && bat.mState == 1, "no fire ring was hit");
			Pitch(bat, true);
		}
		Assert.Equal(1, bat.fireCnt);
		Host.Ui("CbatCanvas.btClick", 1);
		Assert.Equal(0, bat.fireCnt);
		Assert.True(bat.isFireBat);
		float before = bat.dPoint;
		Swing(bat);
		// The ball leaves over the fence (hidden there, above y 10): the rest of its flight counts too.
		Transform ball = Scored(bat);
		Vector3 p = ball.position;
		Assert.False(ball.gameObject.activeSelf);
		Assert.True(p.y > 10);
		Assert.True(bat.dPoint - before > Vector2.Distance(new Vector2(p.x, p.z), new Vector2(0, 45)) * 0.59f * 3.28f);
	}

	[Fact]
	public void PauseAndBackKey() {
		CbatMode bat = ToLeagueMenu();
		CsceneController sc = Live<CsceneController>();
		Host.Ui("CbatMain.meneClick", 0);
		// The pause button and the back key pause play and resume it.
		Host.Ui("CbatCanvas.btClick", 2);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("PAUSE", Live<CpopCanvas>().titleText.text);
		Host.Ui("CpopCanvas.mPopClick", 0);
		Assert.Equal(1f, Time.timeScale);
		Host.Key(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Host.Key(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Host.Wait(1);
		Assert.Empty(Object.FindObjectsOfType(typeof(CpopCanvas)));
		// After the game, the back key leaves for the title and takes the result panel along.
		while (bat.mState == 1) Pitch(bat, false);
		Host.Key(KeyCode.Escape);
		Host.Wait(1);
		Assert.Equal(1, sc.state);
		Assert.Null(Live<CbatMode>());
		Assert.Empty(Object.FindObjectsOfType(typeof(CpopCanvas)));
		// On the league menu it leaves as well.
		Assert.True(Host.Tap("screen/league/bt_1"));
		Host.Wait(2);
		Assert.Equal(0, Live<CbatMode>().mState);
		Host.Key(KeyCode.Escape);
		Host.Wait(1);
		Assert.Equal(1, sc.state);
		Assert.Null(Live<CbatMode>());
	}
}
