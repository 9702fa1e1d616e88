/*
 * Plays whole rounds through clicks and board setups: clearing groups, the arrow that adds rows,
 * game over with its result and save, reviving, pausing, and resuming a saved game. Rows run from
 * 0 at the top to 11 at the bottom, and cube positions follow x = column - 3 and y = 11.5 - row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {
	[Fact]
	public void NewGameFadesInClearsGroupsAndEndsWhenNoPairIsLeft() {
		Game.Start();
		Game.Click("PlayMenuButtonUp", 30);
		// Thirty frames in, the bottom row is more opaque than row 4, so the board fades in from
		// the bottom.
		Assert.True(Game.Cube(0, 11).renderer.material.color.a > Game.Cube(0, 4).renderer.material.color.a);
		Game.Wait(70);
		Assert.True(Game.Shows("TipsInfo"));
		Game.Click("TipsStartButtonUp", 10);
		Assert.False(Game.Shows("TipsInfo"));

		Game.SetBoard(
			"2......",
			"0......",
			"0012345");
		// A lone cube has no same-coloured neighbour, so the click changes nothing and scores 0.
		Game.ClickCube(4, 11);
		Assert.Equal("0012345", Game.Row(11));
		Assert.Equal(0, Control.gameManager.gameScore);

		// The 0s at (0,10), (0,11) and (1,11) form one group, and the score counts up over frames
		// to 45.
		Game.ClickCube(1, 11, 3);
		Assert.True(Control.gameManager.gameScore < 45);
		Game.Wait(60);
		Assert.Equal(45, Control.gameManager.gameScore);
		// The 2 falls to the bottom of column 0 and the emptied column 1 closes up, moving 1 to 5
		// one column left. No two neighbours match, so the game ends.
		Assert.Equal("212345.", Game.Row(11));
		Assert.Equal(".......", Game.Row(10));
		Assert.Equal(new Vector3(-2, 0.5f, 0).ToString(), Game.Cube(1, 11).transform.position.ToString());
		Assert.False(Control.gameManager.isGameRunning);
	}

	[Fact]
	public void ArrowRaisesTwoRowsCountsALineAndRowZeroEndsTheGame() {
		Game.Play();
		// Play starts with rows 4 to 11 filled, and each arrow adds two rows and one line. The
		// first fills rows 2 to 11, and the second reaches row 0 and ends the game.
		Game.Click("ArrowButtonUp", 60);
		Assert.Equal(1, Control.gameManager.lineNumber);
		Assert.Equal(".......", Game.Row(1));
		Assert.DoesNotContain("-", Game.Row(2));
		Assert.Equal(new Vector3(-3, 9.5f, 0).ToString(), Game.Cube(0, 2).transform.position.ToString());
		Assert.True(Control.gameManager.isGameRunning);

		Game.Click("ArrowButtonUp", 60);
		Assert.Equal(2, Control.gameManager.lineNumber);
		Assert.False(Control.gameManager.isGameRunning);
	}

	[Fact]
	public void GameOverGreysTheCubesShowsTheResultAndSavesTheBest() {
		Game.Play();
		Game.Click("ArrowButtonUp", 60);
		Game.SetBoard("3434343", "0343434", "0434343");
		// The 0 pair scores 20, and the loop waits at most 100 frames for the end.
		Game.ClickCube(0, 11, 0);
		for (int i = 0; i < 100 && Control.gameManager.isGameRunning; i++) {
			Game.Wait(1);
		}
		Game.Wait(5);
		string[] materials = Host.Rendered().Select(o => o.renderer.material.name).ToArray();
		// Greying spreads over frames, so a few frames after the end some cubes are grey and some
		// are not.
		Assert.Contains("GrayCube", materials);
		Assert.Contains(materials, m => m != "GrayCube");

		Game.Wait(20);
		Assert.True(Game.Shows("ResultWindow"));
		// A click while the result is still counting leaves it open. Once it finishes, New marks
		// the best, and the next click returns to the menu with no cubes left.
		Game.Click("ResultWindow", 0);
		Assert.True(Game.Shows("ResultWindow"));
		Game.Wait(40);
		Assert.True(Game.Shows("New"));
		Game.Click("ResultWindow");
		Assert.True(Game.Shows("PlayMenuButtonUp"));
		Assert.Empty(Host.Rendered());

		string output = Game.output.ToString();
		// The score uploads with 1 and the line count with 2.
		Assert.Contains("device: uploadPoint 20 1", output);
		Assert.Contains("device: uploadPoint 1 2", output);
		GameDataManager saved = new GameDataManager();
		saved.ReadData();
		Assert.Equal(20, saved.topScore);
		Assert.Equal(1, saved.topLine);
		Assert.Equal(20, saved.scoreRank[0]);
		Assert.Equal(1, saved.lineRank[0]);
	}

	[Fact]
	public void ARevivePaidInDiamondsPlaysOnWhenTheTopHalfIsAlreadyEmpty() {
		Game.Play();
		Game.SetBoard("0......", "0123450");
		Game.ClickCube(0, 11, 150);
		Assert.True(Game.Shows("ResultWindow"));
		Control.payNumber = 30;
		Host.SendMessage("Control", "DeviceCallback", "pay:1:30");
		// Reviving spends 10 of the 30 paid diamonds and restarts play.
		new ReliveQuestionEvent().ProcessOK();
		Assert.Equal(20, Control.gameDataManager.GetDiamondNumber());
		Assert.True(Control.gameManager.isGameRunning);
	}
}

public class PauseTests {
	[Fact]
	public void PauseResumesTogglesSoundAndBreaksTheGameToTheMenu() {
		Game.Play();
		Game.Click("PauseButtonUp");
		Assert.True(Game.Shows("PauseWindow"));
		Game.Click("ResumeButtonUp");
		Assert.False(Game.Shows("PauseWindow"));

		Host.Pause(true);
		Game.Wait(8);
		Assert.True(Game.Shows("PauseWindow"));
		Game.Click("SoundButtonUp");
		// The output is cleared so that only the home click's lines are checked, and with sound
		// off that click plays nothing.
		Game.output.GetStringBuilder().Clear();
		Game.Click("HomeButtonUp");
		Assert.DoesNotContain("audio:", Game.output.ToString());
		Assert.True(Game.Shows("BreakGameInfo"));
		Game.Click("CancelButtonUp");
		Assert.True(Game.Shows("PauseWindow"));
		Game.Click("SoundButtonDown");
		Game.Click("HomeButtonUp");
		Assert.Contains("audio: clickmenu", Game.output.ToString());

		string bottom = Game.Row(11);
		Game.Click("OKButtonUp");
		Assert.True(Game.Shows("PlayMenuButtonUp"));
		GameDataManager saved = new GameDataManager();
		saved.ReadData();
		Assert.True(saved.IsLoadGame());
		// Breaking the game saves it, and the save keeps the bottom-left colour and an empty
		// top-left cell.
		Assert.Equal(int.Parse(bottom.Substring(0, 1)), saved.cubeData[11, 0]);
		Assert.Equal(-1, saved.cubeData[0, 0]);
	}
}

public class ContinueTests {
	[Fact]
	public void PlayWithASavedGameAsksOkRestoresItCancelStartsAfresh() {
		string storage = Game.Start();
		GameDataManager data = Control.gameDataManager;
		for (int y = 0; y < GameManager.SPACEH; y++) {
			for (int x = 0; x < GameManager.SPACEW; x++) {
				// Rows 10 and 11 get (x + y) % 6, so row 10 reads 4501234 and row 11 reads
				// 5012345, and the rest are empty.
				data.cubeData[y, x] = y < 10 ? -1 : (x + y) % 6;
			}
		}
		data.isLoadGame = true;
		data.currentScore = 85;
		data.SaveData(false);

		Game.Click("PlayMenuButtonUp");
		Assert.True(Game.Shows("ContinueGameInfo"));
		Game.Click("OKButtonUp", 100);
		Assert.Equal("4501234", Game.Row(10));
		Assert.Equal("5012345", Game.Row(11));
		Assert.Equal(".......", Game.Row(9));
		Assert.Equal(85, Control.gameManager.gameScore);

		// Restarting on the same folder and cancelling starts a new board with rows 4 to 11 filled
		// and a score of 0.
		Game.Start("Main", storage);
		Game.Click("PlayMenuButtonUp");
		Game.Click("CancelButtonUp", 100);
		Assert.Equal(".......", Game.Row(3));
		Assert.DoesNotContain(".", Game.Row(4));
		Assert.Equal(0, Control.gameManager.gameScore);
	}
}
