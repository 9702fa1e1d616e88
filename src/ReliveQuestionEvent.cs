/*
 * OK spends 10 diamonds to revive, saving the data before the relive and closing the dialog; short
 * of diamonds it opens a diamond-buying dialog without closing this one. Cancel closes the dialog
 * and lets the game manager handle the cube's death.
 */
using UnityEngine;

public class ReliveQuestionEvent : IGUIEvent 
{
    public ReliveQuestionEvent()
    {
    }

    public void ProcessOK()
    {
        Logger.i("10", "ReliveQuestionEvent", "ProcessOK()");
        DeviceInterface.LogEvent(71);

        // The check is >=, so exactly 10 diamonds is enough and leaves 0 after the deduction.
        if(Control.gameDataManager.GetDiamondNumber() >= 10)
        {
            Control.gameDataManager.AddDiamond(-10);
            Control.gameDataManager.SaveData(false);

            Control.gameManager.HandlerRelive();
            Control.guiManager.CloseGUI();
        }
        else
        {
            Logger.i("18", "ReliveQuestionEvent", "no diamond");
            Control.guiManager.OpenGUI(new BuyDiamondGUI(false, true, true));
        }
    }
    
    public void ProcessCancel()
    {
        Logger.i("25", "ReliveQuestionEvent", "ProcessCancel");
        Control.guiManager.CloseGUI();
        Control.gameManager.HandlerCubeDie();
    }
}
