/*
 * OK closes the dialog, logs event 51 and requests ad type 3; Cancel replaces it with an exit-game
 * question answered by ExitQuestionEvent.
 */
using UnityEngine;

public class BaibaoxiangQuestionEvent : IGUIEvent 
{
    public BaibaoxiangQuestionEvent()
    {
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        DeviceInterface.LogEvent(51);
        DeviceInterface.ShowAD(3);
    }
    
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
        Control.guiManager.OpenGUI(new QuestionGUI(false, true, QuestionGUI.EXIT_GAME, new ExitQuestionEvent()));
    }
}
