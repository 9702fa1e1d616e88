/*
 * Checks the window stack through a started game, then the open animation, number drawing and
 * layout loading on their own. Positions are asserted as centred on a screen 480 wide and 800
 * high.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GUITests {
	[Fact]
	public void OpensWaitForTheNextFrameAndClosesPopToTheWindowBelowOrById() {
		Game.Start();
		GUIManager gui = Control.guiManager;
		ShowInfoGUI notice = new ShowInfoGUI(false, true, ShowInfoGUI.NO_INTERNET, null);
		gui.OpenGUI(notice);
		// OpenGUI only queues the window, so nothing is open until the next frame runs.
		Assert.False(gui.IsHaveOpenGUI());
		Game.Wait(1);
		Assert.Same(notice, gui.GetCurrentGUI());

		QuestionGUI question = new QuestionGUI(false, true, QuestionGUI.EXIT_GAME, null);
		gui.OpenGUI(question);
		Game.Wait(1);
		Assert.Same(question, gui.GetCurrentGUI());
		// The earlier window stays under the new one and loses focus, and closing the top one
		// hands focus back.
		Assert.Same(notice, gui.GetLastGUI());
		Assert.False(notice.isFocus);
		gui.CloseGUI();
		Assert.Same(notice, gui.GetCurrentGUI());
		Assert.True(notice.isFocus);

		question = new QuestionGUI(false, true, QuestionGUI.EXIT_GAME, null);
		gui.OpenGUI(question);
		Game.Wait(1);
		// Closing by a GUIDef kind removes the notice from under the question, which leaves one
		// window with the same top.
		gui.CloseGUI(GUIDef.GUI_SHOWINFO);
		Assert.Equal(1, gui.GetGUICount());
		Assert.Same(question, gui.GetCurrentGUI());
		gui.CloseGUI(question.iId);
		Assert.Null(gui.GetCurrentGUI());

		notice = new ShowInfoGUI(false, true, ShowInfoGUI.NO_INTERNET, null);
		gui.OpenGUI(notice);
		Game.Wait(1);
		gui.CloseGUI(notice);
		Game.Wait(1);
		Assert.False(gui.IsHaveOpenGUI());
		Assert.Null(gui.GetCurrentGUI());
	}

	[Fact]
	public void AnOpeningWindowGrowsFromTheCentreToFullSize() {
		ShowInfoGUI notice = new ShowInfoGUI(false, true, ShowInfoGUI.PAY_OK, null);
		// A new window starts 1 pixel wide. Four Runs take it to 337 in STATUS_OPEN, with x kept
		// centred at (480 - 337) / 2 = 71, and the fifth Run sets the full 420 by 240 and
		// STATUS_SHOW.
		Assert.Equal(1, notice.iCurrentWidth);
		for (int i = 0; i < 4; i++) {
			notice.Run();
		}
		Assert.Equal(IGUIBase.STATUS_OPEN, notice.iStatus);
		Assert.Equal(337, notice.iCurrentWidth);
		Assert.Equal((480 - 337) / 2, notice.x);
		notice.Run();
		Assert.Equal(IGUIBase.STATUS_SHOW, notice.iStatus);
		Assert.Equal(420, notice.iCurrentWidth);
		Assert.Equal(240, notice.iCurrentHeight);
	}

	[Fact]
	public void NumbersDrawMostSignificantDigitFirstAlignedLeftMiddleOrRight() {
		Resource.LoadCommonImage(true);
		Host.Drawn.Clear();
		Graphic.DrawNumber(305, 100, 10, 1, Graphic.LEFT, Resource.numberImg);
		Graphic.DrawNumber(305, 100, 50, 1, Graphic.MIDDLE, Resource.numberImg);
		Graphic.DrawNumber(305, 100, 90, 1, Graphic.RIGHT, Resource.numberImg);
		Graphic.DrawNumber(0, 100, 130, 1, Graphic.LEFT, Resource.numberImg);
		Assert.Equal(new[] { "b3", "b0", "b5", "b3", "b0", "b5", "b3", "b0", "b5", "b0" }, Host.Drawn.Select(d => d.name));
		// Digits sit 24 apart, so 305 takes 72 pixels: LEFT starts at 100, MIDDLE at 100 - 36 = 64
		// and RIGHT at 100 - 72 = 28. Zero still draws one digit, b0.
		Assert.Equal(new float[] { 100, 124, 148, 64, 88, 112, 28, 52, 76, 100 }, Host.Drawn.Select(d => d.rect.x));
	}

	[Fact]
	public void ALayoutFileGivesItsSizeRectsAndImages() {
		GUIResource centred = new GUIResource("TipsGUI", true, -1, -1);
		Assert.Equal(400, centred.width);
		Assert.Equal(520, centred.height);
		Assert.Equal(40, centred.ox);
		Assert.Equal(140, centred.oy);
		// With -1, -1 the layout is centred at (480 - 400) / 2 = 40 and (800 - 520) / 2 = 140, and
		// given offsets are kept as they are.
		Assert.Equal(new Rect(100, 420, 200, 80), centred.rects[2]);
		Assert.Equal("TipsInfo", centred.images[1].name);
		GUIResource placed = new GUIResource("TipsGUI", true, 10, 20);
		Assert.Equal(10, placed.ox);
		Assert.Equal(20, placed.oy);
	}
}
