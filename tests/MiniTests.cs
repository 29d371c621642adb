/*
 * Drives the mini game through the host from the title's fourth league button. ToMini opens its
 * menu, PlayRound keeps tapping the tool button until the result panel appears, and Won reads the
 * gold credited off that panel. The tests check the 100-gold fee, the popup that refuses the other
 * entry with too little gold, the crediting of winnings and the high score, replay, and the Escape
 * path back to the title.
 */
using pumpkin.display;
using UnityEngine;
using Xunit;

public class MiniTests : GameTest {
	/// <summary>Title league button 3: the mini game's menu is up.</summary>
	static void ToMini() {
		ToMenu();
		Assert.True(Host.Tap("screen/league/bt_3"));
		Host.Wait(1);
	}

	/// <summary>Spins until the third out brings the result panel.</summary>
	static CbatResCanvas PlayRound() {
		Cmini cm = Live<Cmini>();
		// The loop gives up after 200 half-second waits, about 100 s of game time, and then
		// returns null, which callers must check or assert on.
		for (int i = 0; i < 200 && Live<CbatResCanvas>() == null; i++) {
			// Tapping only while the button is visible matters, because Tap on a hidden button
			// returns false and the assertion would fail.
			if (cm.tool.getChildByName<MovieClip>("bt").visible) Assert.True(Host.Tap("tool/bt"));
			Host.Wait(0.5f);
		}
		return Live<CbatResCanvas>();
	}

	/// <summary>
	/// Strips the sign and the thousands separators, so "+1,250" becomes 1250; any other character
	/// makes int.Parse throw.
	/// </summary>
	static int Won(CbatResCanvas res) { return int.Parse(res.goldTxt.text.Replace("+", "").Replace(",", "")); }

	[Fact]
	public void TooLittleGoldRefusesTheLeague() {
		// Gold is set under the 1,000 the refusal popup names, so m1 charges nothing and creates
		// no tool. m0 still charges its 100, taking 500 down to 400.
		Data.goldBall = 500;
		ToMini();
		Assert.True(Host.Tap("screen/menu/m1"));
		Host.Wait(1);
		Assert.Equal(500, Data.goldBall);
		Assert.Null(Live<Cmini>().tool);
		CpopCanvas pop = Live<CpopCanvas>();
		Assert.Equal(Data.gameLanguage.gold_lack[0], pop.titleText.text);
		Assert.Equal("1,000", pop.mText[1].text);
		Host.Ui("CpopCanvas.mPopClick", 0);
		Host.Wait(1);
		Assert.True(Host.Tap("screen/menu/m0"));
		Host.Wait(1);
		Assert.Equal(400, Data.goldBall);
		Assert.NotNull(Live<Cmini>().tool);
	}

	[Fact]
	public void ARoundToThreeOutsShowsTheResultAndCreditsItsGold() {
		ToMini();
		Assert.True(Host.Tap("screen/menu/m0"));
		// The wait is kept short so that the second tap lands while the round is starting.
		Host.Wait(0.1f);
		Assert.False(Host.Tap("screen/menu/m0"));	// the fee is paid once
		Host.Wait(1);
		Assert.Equal(4900, Data.goldBall);
		CbatResCanvas res = PlayRound();
		Assert.NotNull(res);
		int won = Won(res);
		Assert.True(won > 0);
		Assert.Equal(4900 + won, Data.goldBall);
		Assert.Equal("-100", res.batTxt.text);
		// On a fresh profile any positive win is the first high score, which is why the high image
		// must show.
		Assert.Equal(won, Data.miniHighScore);
		Assert.True(res.highImg.enabled);
		Host.Ui("CbatResCanvas.mPopClick", 2);
		Assert.True(Printed("[Play Games] score " + won + " reported to LEADERBOARD_ID_1"));
	}

	[Fact]
	public void ReplayTakesTheFeeAgainAndTheHighScoreIsKept() {
		ToMini();
		Assert.True(Host.Tap("screen/menu/m0"));
		Host.Wait(1);
		int won = Won(PlayRound());
		int gold = Data.goldBall;
		// Button 0 replays and takes the 100 fee at once, before any wait.
		Host.Ui("CbatResCanvas.mPopClick", 0);
		Assert.Equal(gold - 100, Data.goldBall);
		Host.Wait(1);
		CbatResCanvas res = PlayRound();
		int won2 = Won(res);
		Assert.Equal(System.Math.Max(won, won2), Data.miniHighScore);
		// The image shows only on a strict improvement, so a tie leaves it off.
		Assert.Equal(won2 > won, res.highImg.enabled);
		// The format adds thousands separators: 12345 is shown as "12,345".
		Assert.Equal(Data.miniHighScore.ToString("#,###0"), res.highTxt.text);
		// Back from the panel: the menu again, then the title.
		Host.Ui("CbatResCanvas.mPopClick", 1);
		Host.Wait(1);
		Assert.Null(Live<CbatResCanvas>());
		Assert.True(Host.Tap("screen/back"));
		Host.Wait(1);
		Assert.Equal(1, Live<CsceneController>().state);
	}

	[Fact]
	public void EscapeLeavesThePanelTheRoundAndTheMenu() {
		ToMini();
		Assert.True(Host.Tap("screen/menu/m0"));
		Host.Wait(1);
		PlayRound();
		// Each Escape backs out one level: first the result panel, then the round (its stage is
		// emptied), then the menu, which leaves the title with its music and league button.
		Host.Key(KeyCode.Escape);
		Host.Wait(1);
		Assert.Empty(GameObject.FindGameObjectsWithTag("pop"));
		Assert.True(Host.Tap("screen/menu/m0"));
		Host.Wait(2);
		Host.Key(KeyCode.Escape);
		Host.Wait(1);
		Assert.Equal(0, Live<Cmini>().stage.numChildren);
		Host.Key(KeyCode.Escape);
		Host.Wait(1);
		CsceneController sc = Live<CsceneController>();
		Assert.Equal(1, sc.state);
		Assert.Equal("s_main", sc.GetComponent<AudioSource>().clip.name);
		Assert.True(Host.Tap("screen/league/bt_3"));
	}
}
