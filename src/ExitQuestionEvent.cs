/*
 * OK closes the dialog and quits through Control.QuitGame; Cancel only closes the dialog.
 */
using UnityEngine;

public class ExitQuestionEvent : IGUIEvent 
{
    public ExitQuestionEvent()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.QuitGame();
    }
    
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
