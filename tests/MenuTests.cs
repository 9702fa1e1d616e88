/*
 * Drives the menu windows by clicks and feeds device replies through Callback, which sends the
 * text to the Control object's DeviceCallback and waits eight frames. What the game asks of the
 * device is read back from the printed device lines.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
	private static void Callback(string info) {
		Host.SendMessage("Control", "DeviceCallback", info);
		Game.Wait(8);
	}

	[Fact]
	public void ShareCapturesTheScreenAndHandsItToTheDevice() {
		Game.Play();
		// Clearing the pair of 0s in column 0 scores 20 and leaves no pair, so the result window
		// with its share button shows.
		Game.SetBoard("0......", "0123450");
		Game.ClickCube(0, 11, 150);
		Game.Click("ShareButtonUp", 1);
		// The share button stays hidden until the device answers with a share reply.
		Assert.False(Game.Shows("ShareButtonUp"));
		byte[] png = File.ReadAllBytes(Game.Save("s.png"));
		// A PNG stores width and height big-endian in bytes 16 to 23, and the low two bytes of
		// each give the 480 by 800 capture.
		Assert.Equal(480, (png[18] << 8) | png[19]);
		Assert.Equal(800, (png[22] << 8) | png[23]);
		Assert.Contains("device: share " + Game.Save("s.png") + " Anybody, This is my best score: 20,", Game.output.ToString());

		Callback("share:0:x");
		Assert.True(Game.Shows("ShareButtonUp"));
	}

	[Fact]
	public void RankShowsScoresAndLinesAsksTheWorldRankAndCloses() {
		Game.Start();
		Control.gameDataManager.scoreRank[0] = 8;
		Control.gameDataManager.lineRank[0] = 3;
		Game.Click("RankMenuButtonUp", 30);
		// The top score 8 is drawn with the b8 digit image inside the rank window.
		Assert.Equal(new Rect(396, 161, 24, 32), Game.Find("b8").rect);
		Game.Click("RankLineButtonUp", 1);
		Assert.True(Game.Shows("b3"));
		Assert.False(Game.Shows("b8"));
		Game.Click("RankWorldButtonUp", 1);
		Assert.Contains("device: showRank 1", Game.output.ToString());
		Game.Click("RankScoreButtonUp", 1);
		Assert.True(Game.Shows("b8"));

		Environment.SetEnvironmentVariable("DEVICE_OFFLINE", "1");
		Game.Click("RankWorldButtonUp");
		Assert.True(Game.Shows("NoInternetInfo"));
		Game.Click("OKButtonUp");
		Assert.False(Game.Shows("NoInternetInfo"));
		Game.Click("CloseButtonUp");
		Assert.True(Game.Shows("PlayMenuButtonUp"));
	}

	[Fact]
	public void MoreGamesAndTheFourthButtonShowTheAdOrTheNoInternetNotice() {
		Game.Start();
		Game.Click("MoregamesMenuButtonUp");
		Game.Click("BaoMenuButtonUp");
		Assert.Contains("device: logEvent More Games Menu", Game.output.ToString());
		Assert.Contains("device: logEvent Bai Bao Menu", Game.output.ToString());
		// Each of the two clicks asks for ad 3 once, and counting Split pieces minus one gives the
		// number of requests.
		Assert.Equal(2, Game.output.ToString().Split("device: showAD 3").Length - 1);

		Environment.SetEnvironmentVariable("DEVICE_OFFLINE", "1");
		Game.Click("BaoMenuButtonUp");
		Assert.True(Game.Shows("NoInternetInfo"));
		// Offline, the click shows the notice and no third ad request is printed.
		Assert.Equal(2, Game.output.ToString().Split("device: showAD 3").Length - 1);
	}

	[Fact]
	public void DeviceCallbacksPayStorePointsUsePointsAndCompleteTheShareMission() {
		Game.Start();
		Control.payNumber = 30;
		Callback("pay:1:30");
		Assert.True(Game.Shows("PayOKInfo"));
		Game.Click("OKButtonUp");
		// Called directly, Pay reports failure here, unlike the pay reply above.
		DeviceInterface.Pay(1);
		Game.Wait(8);
		Assert.True(Game.Shows("PayFailInfo"));
		Game.Click("OKButtonUp");

		Callback("getofferpoint:2:40");
		// A reply with -1 leaves point2 at 40.
		Callback("getofferpoint:-1:50");
		Assert.Equal(40, Control.gameDataManager.point2);
		Callback("useofferpoint:-1:0");
		Assert.True(Game.Shows("ReveiceFailInfo"));
		Game.Click("OKButtonUp");
		Callback("useofferpoint:2:40");
		Assert.True(Game.Shows("ReveiceOKInfo"));
		Game.Click("OKButtonUp");
		Callback("share:1:x");
		Callback("pay:1");
		// A pay reply with only two fields opens no window.
		Assert.False(Control.guiManager.IsHaveOpenGUI());

		// The save holds the 30 paid diamonds, point2 spent down to 0 and share mission 0 counted
		// once.
		GameDataManager saved = new GameDataManager();
		saved.ReadData();
		Assert.Equal(30, saved.GetDiamondNumber());
		Assert.Equal(0, saved.point2);
		Assert.True(saved.missionCountSet[0]);
		Assert.Equal(1, saved.missionCount[0]);
	}
}
