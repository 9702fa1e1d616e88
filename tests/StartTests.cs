/*
 * Starts the main scene on fresh or reused storage, checking the menu, the first save and the exit
 * prompt.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void FirstStartWritesDefaultsAndShowsTheMenuAndASecondStartReadsThem() {
		string storage = Game.Start();
		Assert.True(Game.Shows("Logo"));
		Assert.True(Game.Shows("PlayMenuButtonUp"));
		Assert.True(Game.Shows("RankMenuButtonUp"));
		Assert.True(Game.Shows("MoregamesMenuButtonUp"));
		Assert.True(File.Exists(Game.Save()));
		// A first start finds no file, prints no file and writes the defaults, and the music
		// starts once.
		Assert.Contains("no file", Game.output.ToString());
		Assert.Single(Game.output.ToString().Split('\n'), l => l.Trim() == "audio: music");

		Control.gameDataManager.SetTopScore(1234);
		// Start replaces the output, so no file could only come from this second run, which reads
		// back the 1234 stored by SetTopScore.
		Game.Start("Main", storage);
		Assert.DoesNotContain("no file", Game.output.ToString());
		Assert.Contains("topScore=1234", Game.output.ToString());
		Assert.Equal(1234, Control.gameDataManager.topScore);
	}

	[Fact]
	public void EscapeAsksToExitCancelStaysAndOkQuits() {
		Game.Start();
		Host.Key(KeyCode.Escape);
		Game.Wait(8);
		Assert.True(Game.Shows("ExitGameInfo"));

		Game.Click("CancelButtonUp");
		Assert.False(Game.Shows("ExitGameInfo"));
		Assert.True(Game.Shows("PlayMenuButtonUp"));
		Assert.False(Host.quit);

		Host.Key(KeyCode.Escape);
		Game.Wait(8);
		// OK quits at once and tells the device to exit.
		Game.Click("OKButtonUp", 0);
		Assert.True(Host.quit);
		Assert.Contains("device: exitSDK", Game.output.ToString());
	}
}
