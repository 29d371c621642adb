using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest {
	[Fact]
	public void LogoTapShowsTheMenuWithItsButtons() {
		ToMenu();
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
}
