/*
 * Checks the title menu: the buttons it shows, its music, Escape quitting, and each bottom soft
 * button. soft0 opens the info popup, soft1 opens the store, soft2 opens the gift-code entry and
 * soft3 opens the settings. The checks cover the gift-code server's success, rejection and
 * unreachable cases, the sound toggle, and a profile reset that survives a restart. While a popup
 * is up, taps on the title are refused, so most tests close the popup and tap again to show that
 * input has come back.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest {
	[Fact]
	public void LogoTapShowsTheMenuWithItsButtons() {
		ToMenu();
		// Show returns the on-screen lines; each of the four league and four soft buttons must
		// appear as an entry.
		var shown = Host.Show();
		for (int i = 0; i < 4; i++) {
			Assert.Contains(shown, l => l.Trim().StartsWith("bt_" + i));
			Assert.Contains(shown, l => l.Trim().StartsWith("soft" + i));
		}
		Assert.Equal("s_main", Live<CsceneController>().GetComponent<AudioSource>().clip.name);
		// A bottom button reaches CtitleView.btPress: id 10 opens the info popup.
		Assert.True(Host.Tap("screen/soft/soft0"));
		Host.Wait(1);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("pop"));
	}

	[Fact]
	public void EscapeOnTheTitleQuits() {
		ToMenu();
		Host.Key(KeyCode.Escape);
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void InfoShowsTheVersionAndOkGivesInputBackForReview() {
		ToMenu();
		Host.Tap("screen/soft/soft0");
		Host.Wait(1);
		CpopCanvas pop = Live<CpopCanvas>();
		Assert.Equal("INFO", pop.titleText.text);
		Assert.Contains("ver1.7", pop.mText[0].text);
		// With the popup open the title takes no taps, so this one fails.
		Assert.False(Host.Tap("screen/soft/soft1"));
		Host.Ui("CpopCanvas.mPopClick", 0);
		Host.Wait(1);
		Assert.Empty(GameObject.FindGameObjectsWithTag("pop"));
		Assert.True(Host.Tap("screen/soft/soft1"));
		Host.Wait(1);
		Assert.True(Printed("[URL opened] market://details?id="));
	}

	[Fact]
	public void GiftCodeCreditsGoldAndCash() {
		ToMenu();
		Host.Tap("screen/soft/soft2");
		Host.Wait(1);
		Coupon coupon = Live<Coupon>();
		// Verifying an empty code only prompts for one and credits nothing.
		Host.Ui("Coupon.couponVerify");
		Assert.Equal("Type Gift code!", coupon.receiveDataText.text);
		Host.Type("Coupon.inputCouponText", "WELCOME");
		Host.Ui("Coupon.couponVerify");
		Host.Wait(1);
		// The code adds 10,000 gold and 50 cash, taking 5,000 and 20 up to 15,000 and 70.
		Assert.Equal(15000, Data.goldBall);
		Assert.Equal(70, Data.cash);
		CpopCanvas pop = Live<CpopCanvas>();
		Assert.Equal("SUCCESS!!", pop.titleText.text);
		Assert.Equal("+ GOLD: 10000\n\n+ CASH: 50", pop.mText[0].text);
		// The loading overlay must be gone once the answer has arrived.
		Assert.Null(GameObject.Find("pf_loading(Clone)"));
		Host.Ui("CpopCanvas.mPopClick", 0);
		Host.Wait(1);
		Assert.True(Host.Tap("screen/soft/soft2"));
	}

	[Fact]
	public void ExpiredUnknownOrUnsentCodesCreditNothing() {
		ToMenu();
		Host.Tap("screen/soft/soft2");
		Host.Wait(1);
		Coupon coupon = Live<Coupon>();
		Host.Type("Coupon.inputCouponText", "OLDGIFT");
		Host.Ui("Coupon.couponVerify");
		Host.Wait(1);
		Assert.Equal("expired!", coupon.receiveDataText.text);
		Host.Type("Coupon.inputCouponText", "NOSUCHCODE");
		Host.Ui("Coupon.couponVerify");
		Host.Wait(1);
		Assert.Equal("number error!", coupon.receiveDataText.text);
		// No server on that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		coupon.url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/coupon";
		free.Stop();
		Host.Type("Coupon.inputCouponText", "WELCOME");
		Host.Ui("Coupon.couponVerify");
		Host.Wait(1);
		// The trailing space is part of the expected text.
		Assert.Equal("SERVER ERROR ", coupon.receiveDataText.text);
		Assert.Equal(5000, Data.goldBall);
		Assert.Equal(20, Data.cash);
		Assert.Null(GameObject.Find("pf_loading(Clone)"));
		// -1 closes the popup without choosing an option.
		Host.Ui("CpopCanvas.mPopClick", -1);
		Host.Wait(1);
		Assert.Empty(GameObject.FindGameObjectsWithTag("pop"));
		Assert.True(Host.Tap("screen/soft/soft2"));
	}

	[Fact]
	public void SettingsSoundTogglesTheMusicAndTheButtonImage() {
		ToMenu();
		AudioSource music = Live<CsceneController>().GetComponent<AudioSource>();
		Host.Tap("screen/soft/soft3");
		Host.Wait(1);
		CpopCanvas pop = Live<CpopCanvas>();
		Image img = pop.sndBtn.GetComponent<Image>();
		// Sprite 1 means the sound is on and sprite 0 means it is off; each press of option 0
		// flips the sound, the music and the sprite together.
		Assert.Same(pop.sndImgs[1], img.sprite);
		Host.Ui("CpopCanvas.mPopClick", 0);
		Assert.Equal(0, Data.soundEffect);
		Assert.False(music.isPlaying);
		Assert.Same(pop.sndImgs[0], img.sprite);
		Host.Ui("CpopCanvas.mPopClick", 0);
		Assert.Equal(1, Data.soundEffect);
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("s_main", music.clip.name);
		Assert.Same(pop.sndImgs[1], img.sprite);
		Host.Ui("CpopCanvas.mPopClick", -1);
		Host.Wait(1);
		Assert.True(Host.Tap("screen/soft/soft3"));
	}

	[Fact]
	public void SettingsDeleteBringsBackTeamSelection() {
		// Values are set away from their defaults so the reset can be seen to clear them.
		Data.firstPlay = 1;
		Data.goldBall = 99999;
		Data.curUniform = 5;
		ToMenu();
		Host.Tap("screen/soft/soft3");
		Host.Wait(1);
		Host.Ui("CpopCanvas.mPopClick", 1);
		Assert.Equal(Data.gameLanguage.reset[1], Live<CpopCanvas>().mText[0].text);
		Host.Ui("CpopCanvas.mPopClick", 0);
		Host.Wait(1);
		Assert.Equal(5000, Data.goldBall);
		// The new profile is stored: a restart keeps it, and the lobby starts at team selection.
		Host.Start(dataDir, 1);
		ToMenu();
		Assert.Equal(0, Data.curUniform);
		Assert.True(Host.Tap("screen/league/bt_0"));
		Host.Wait(2);
		Assert.NotNull(Live<CteamCanvas>());
	}
}
