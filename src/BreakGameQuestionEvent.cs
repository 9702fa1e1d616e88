/*
 * OK saves and clears the running game, returns to the main menu, hides the light ball, logs event
 * 31 and requests ad type 0; Cancel closes this question and reopens the pause dialog.
 */
using UnityEngine;

public class BreakGameQuestionEvent : IGUIEvent 
{
    public BreakGameQuestionEvent()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();

        Control.gameManager.SaveGame();
        Control.gameManager.ClearAllCube();
        Control.gameStatus = Control.GAME_STATUS_MAINMENU;
        Control.menuMenuScript.Init();
        Control.lightBallScript.SetVisable(false);
        DeviceInterface.LogEvent(31);
        DeviceInterface.ShowAD(0);
    }
    
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
        Control.guiManager.OpenGUI(new PauseGUI(false, true));
    }
}
