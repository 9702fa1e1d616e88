/*
 * Each test starts a game, sets the bottom rows of the board as strings with "." for an empty
 * cell, clicks one cube and waits, and then checks the rows and the game's state. The checked
 * state is the cube positions, the score, and whether the game is still running.
 */
using UnityEngine;
using Xunit;

// The rules that clearing rests on, on boards set by hand.
public class BoardTests {
	[Fact]
	public void AGroupFloodsThroughColourfulCubesAndLeavesUnjoinedCubesOfItsColour() {
		Game.Play();
		Game.SetBoard(
			"0701..5",
			"1200305");
		Game.ClickCube(0, 10, 30);
		Assert.True(Game.Shows("GoodTips1"));
		Game.Wait(60);
		Assert.Equal(".....5.", Game.Row(10));
		Assert.Equal("121305.", Game.Row(11));
		Assert.Equal(125, Control.gameManager.gameScore);
		Assert.True(Control.gameManager.isGameRunning);
	}

	[Fact]
	public void CubesFallIntoGapsAndEmptyColumnsCloseToTheLeft() {
		Game.Play();
		Game.SetBoard(
			"4......",
			"0001..6",
			"5003456");
		Game.ClickCube(1, 11, 90);
		Assert.Equal(".......", Game.Row(9));
		Assert.Equal("41..6..", Game.Row(10));
		Assert.Equal("53456..", Game.Row(11));
		// Column 0 sits at x = -3 and column 4 at x = 1 in the same row, at y = 1.5, so
		// neighbouring columns lie one world unit apart.
		Assert.Equal(new Vector3(-3, 1.5f, 0).ToString(), Game.Cube(0, 10).transform.position.ToString());
		Assert.Equal(new Vector3(1, 1.5f, 0).ToString(), Game.Cube(4, 10).transform.position.ToString());
		Assert.True(Control.gameManager.isGameRunning);
	}

	[Fact]
	public void AnEmptiedBoardPlaysOnAndTheArrowFillsIt() {
		Game.Play();
		Game.SetBoard("00.....");
		Game.ClickCube(0, 11, 90);
		Assert.Equal(".......", Game.Row(11));
		Assert.True(Control.gameManager.isGameRunning);
		Game.Click("ArrowButtonUp", 60);
		Assert.DoesNotContain(".", Game.Row(11));
	}
}
