/*
 * Confirms a coin purchase paid in diamonds, capping both the coin count shown by the item select
 * script and the stored coins at 99999, logging an event per known pack size and showing a
 * purchase-done info dialog. Cancel does nothing.
 */
using UnityEngine;

public class BuyCoinsQuestionEvent : IGUIEvent 
{
    private int diamondNum;
    private int coinsNum;
    private int max = 99999;

    public BuyCoinsQuestionEvent(int data1, int data2)
    {
        diamondNum = data1;
        coinsNum = data2;
    }

    public void ProcessOK()
    {
        if(Control.itemSelectScript.currentCoinsNum + coinsNum <= max)
        {
            Control.itemSelectScript.currentCoinsNum = Control.itemSelectScript.currentCoinsNum + coinsNum;
            Control.gameDataManager.AddDiamond(-diamondNum);
            Control.gameDataManager.AddCoins(coinsNum);
        }
        else
        {
            // Diamonds are taken only while the total is below the cap; then just the room left is
            // added, e.g. 98000 coins buying 3500 adds 1999 and sets the total to 99999.
            if(Control.itemSelectScript.currentCoinsNum < max)
            {
                Control.gameDataManager.AddDiamond(-diamondNum);
            }

            int n = max - Control.itemSelectScript.currentCoinsNum;
            Control.itemSelectScript.currentCoinsNum = max;
            Control.gameDataManager.AddCoins(n);
        }

        // Pack sizes 1000, 3500, 6000 and 10000 map to log events 61 to 64; any other size logs
        // nothing.
        if(coinsNum == 1000)
        {
            DeviceInterface.LogEvent(61);
        }
        else if(coinsNum == 3500)
        {
            DeviceInterface.LogEvent(62);
        }
        else if(coinsNum == 6000)
        {
            DeviceInterface.LogEvent(63);
        }
        else if(coinsNum == 10000)
        {
            DeviceInterface.LogEvent(64);
        }
        Control.guiManager.OpenGUI(new ShowInfoGUI(false, false, ShowInfoGUI.BUY_COINS_OK, null));  
    }

    public void ProcessCancel()
    {
    }
}
