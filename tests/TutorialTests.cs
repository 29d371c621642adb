/*
 * Plays the tutorials and the drill through the host. Tip reads the tutorial hint off the screen,
 * Pitch and WaitFor advance the match, and each test checks the counters and the flags that end
 * the tutorial. The pitching tutorial repeats a step after a miss and advances after a strike. The
 * batting tutorial is reached through ToBattingTutorial's three outs. Escape ends or skips each
 * tutorial, and in the drill it first pauses the game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : MatchTest {
	/// <summary>
	/// Returns null when no tutorial hint is on screen, which the Escape tests rely on.
	/// </summary>
	static string Tip() { return Host.Show().FirstOrDefault(l => l.StartsWith("text tutoDescriptionText")); }

	[Fact]
	public void ThePitchingTutorialAdvancesOnAStrikeRepeatsAMissAndHandsOverToTheMatch() {
		ToPlay(false);
		Cmode_1 tuto = Live<Cmode_1>();
		Assert.True(tuto.enabled);
		Assert.Equal(6, Live<CsceneController>().state);
		string first = Tip();
		Assert.NotNull(first);
		// By the assertions that follow, this pitch misses: the ball count rises, the step stays
		// at 0 and the same hint shows again.
		Pitch(3);
		Assert.True(WaitFor(() => Data.ballCnt == 1, 5));
		Assert.True(WaitFor(ReadyToPitch));
		Assert.Equal(0, tuto.mBallCnt);
		Assert.Equal(first, Tip());
		for (int i = 0; i < 7; i++) {
			Pitch();
			// The lambda reads i while WaitFor runs within the same iteration, so it sees the
			// current step.
			Assert.True(WaitFor(() => tuto.mBallCnt == i + 1, 5));
		}
		// The last step: the fire item, then its pitch; the end popup.
		Assert.True(WaitFor(ReadyToPitch));
		Assert.True(Host.Tap("screen/itemBT"));
		Host.Wait(0.2f);
		Assert.True(tuto.isFire);
		Pitch();
		Assert.True(WaitFor(() => Live<CpopCanvas>() != null, 10));
		Host.Ui("CpopCanvas.mPopClick", 0);
		Host.Wait(2);
		// Closing the end popup marks the tutorial done and hands over to the match mode, state 4.
		Assert.Equal(1, Data.isTutorial);
		Assert.True(Live<Cmode_4>().enabled);
		Assert.Equal(4, Live<CsceneController>().state);
	}

	[Fact]
	public void EscapeInThePitchingTutorialEndsItForTheMatch() {
		ToPlay(false);
		Host.Key(KeyCode.Escape);
		Host.Wait(2);
		Assert.Equal(1, Data.isTutorial);
		Assert.True(Live<Cmode_4>().enabled);
		Assert.Null(Tip());
	}

	[Fact]
	public void TheBattingTutorialInTheFirstBottomHalfEndsWithIsAttTuto1() {
		Csluger bat = ToBattingTutorial();
		for (int i = 0; i < 4; i++) {
			if (i == 3) {
				// The fire-bat lesson.
				Assert.True(WaitFor(() => Shown("itemBT")));
				Assert.True(Host.Tap("screen/itemBT"));
				Host.Wait(0.2f);
				Assert.True(bat.isFireBat);
			}
			Assert.True(WaitFor(() => Shown("mTouch")));
			Host.Tap("mTouch");
			// The ball stops at the plate; the finger (and a tip) shows the swipe.
			Assert.True(WaitFor(() => bat.tutoEnable, 5));
			// The fourth, fire-bat step is allowed to show no hint.
			Assert.True(i == 3 || Tip() != null);
			Vector3 b = Camera.main.WorldToScreenPoint(Main.bulletObj.position);
			// The drag runs in 0.12 s from 100 px above the ball's screen point to 200 px below
			// it, across the ball.
			Host.Drag(b.x, b.y + 100, b.x, b.y - 200, 0.12f);
			Assert.True(bat.isHit);
		}
		Assert.True(WaitFor(() => Live<CpopCanvas>() != null, 10));
		Host.Ui("CpopCanvas.mPopClick", 0);
		Assert.Equal(1, Data.isAttTuto);
		Assert.Equal(1, bat.sMode);
	}

	[Fact]
	public void EscapeInTheBattingTutorialSkipsIt() {
		Csluger bat = ToBattingTutorial();
		Assert.NotNull(Tip());
		Host.Key(KeyCode.Escape);
		Host.Wait(0.1f);
		Assert.Null(Tip());
		Assert.Equal(1, Data.isAttTuto);
		Assert.Equal(1, bat.sMode);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>A match whose first bottom half holds the batting tutorial: three outs, then it.</summary>
	Csluger ToBattingTutorial() {
		StartMatch();
		// Clearing the flag makes the first bottom half run the batting tutorial.
		Data.isAttTuto = 0;
		// Pitching stops at the tutorial's state 150 or at three outs, whichever comes first; the
		// next line then waits for 150.
		PitchUntil(() => Main.mainStats == 150 || Data.outCnt == 3);
		Assert.True(WaitFor(() => Main.mainStats == 150, 10));
		Assert.Equal(0, Main.mSluger.sMode);
		return Main.mSluger;
	}

	[Fact]
	public void TheDrillEndsAfterThreeMissesAndKeepsABeatenHighScore() {
		ToMenu();
		Assert.True(Host.Tap("screen/league/bt_2"));
		Host.Wait(3);
		Cmode_2 drill = Live<Cmode_2>();
		Assert.True(drill.enabled);
		Pitch();
		Assert.True(WaitFor(() => drill.mBallCnt == 1, 5));
		// The drill starts with 3 balls left, and each missed Pitch(4) removes one; at 0 the end
		// popup appears.
		for (int miss = 3; miss > 0; miss--) {
			Assert.Equal(miss, drill.rBallCnt);
			Pitch(4);
			Assert.True(WaitFor(() => drill.rBallCnt == miss - 1, 5));
		}
		Assert.True(WaitFor(() => Live<CpopCanvas>() != null, 5));
		int score = Data.totalPoint;
		Assert.True(score > 0);
		Assert.Equal(score, Data.trHighScore);
		// marks[0] flags a new high score; on the replay below the score is 0, so the mark stays
		// off.
		Assert.True(Live<CpopCanvas>().marks[0].enabled);
		Host.Ui("CpopCanvas.mPopClick", 0);
		Assert.True(Printed("reported to LEADERBOARD_ID_0"));
		// Replay: three misses at once, a lower score; the high score stays.
		Host.Ui("CpopCanvas.mPopClick", 2);
		Host.Wait(3);
		drill = Live<Cmode_2>();
		for (int miss = 3; miss > 0; miss--) {
			Pitch(4);
			Assert.True(WaitFor(() => drill.rBallCnt == miss - 1, 5));
		}
		Assert.True(WaitFor(() => Live<CpopCanvas>() != null, 5));
		Assert.Equal(0, Data.totalPoint);
		Assert.Equal(score, Data.trHighScore);
		Assert.False(Live<CpopCanvas>().marks[0].enabled);
	}

	[Fact]
	public void EscapeInTheDrillPausesThenLeavesForTheTitle() {
		ToMenu();
		Assert.True(Host.Tap("screen/league/bt_2"));
		Host.Wait(3);
		Host.Key(KeyCode.Escape);
		// The first Escape pauses the drill by freezing time; the second returns to the title,
		// restoring time and removing Main.
		Assert.Equal(0f, Time.timeScale);
		Host.Key(KeyCode.Escape);
		Host.Wait(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, Live<CsceneController>().state);
		Assert.Null(Main);
	}
}
