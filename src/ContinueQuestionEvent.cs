/*
 * Both answers close the dialog and start play; only OK sets isContinueGame first, so the game
 * manager can tell a continued game from a new one.
 */
using UnityEngine;

public class ContinueQuestionEvent : IGUIEvent 
{
    public ContinueQuestionEvent()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.gameManager.isContinueGame = true;
        Control.menuMenuScript.StartGame();
    }
    
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
        Control.menuMenuScript.StartGame();
    }
}
