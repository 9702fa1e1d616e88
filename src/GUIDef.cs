/*
 * Holds numeric window identifiers, each used as a window's iId and GUI.Window id, plus event
 * codes for button handlers.
 */
using UnityEngine;

public class GUIDef{
	/// <summary>
	/// No two window ids are equal, and 7 to 9 are unassigned.
	/// </summary>
	public static int GUI_BUY_DIAMOND			= 1;
	public static int GUI_BUY_COINS				= 2;
	public static int GUI_BUY_DIAMONDQUESTION	= 3;
	public static int GUI_EXIT_GAMEQUESTION		= 4;
	public static int GUI_RELIVEQUESTION		= 5;
	public static int GUI_BREAKGAMEQUESTION		= 6;
	public static int GUI_PAUSE					= 10;
	public static int GUI_RESULT				= 11;
	public static int GUI_REWARDS				= 12;
	public static int GUI_QUESTION				= 13;
	public static int GUI_SHOWINFO				= 14;
	public static int GUI_WAITING				= 15;
	public static int GUI_TIPS					= 16;

	// Button events that the windows hand to ProcessEvent; EVENT_OK is 1, as ShowInfoGUI's OK.
	public static int EVENT_OK					= 1;
	public static int EVENT_CANCEL				= 2;
	public static int EVENT_DIAMOND				= 3;
	public static int EVENT_WEIBO				= 4;
	public static int EVENT_FRIENDCIRCLE		= 5;
}
