/*
 * Both answers close the dialog; OK then closes the daily rewards screen when isdialy is true,
 * otherwise calls Process on the mission GUI script.
 */
using UnityEngine;

public class ReceiveRewardEvent : IGUIEvent 
{
    bool isdialy;

    public ReceiveRewardEvent(bool isdialy)
    {
        this.isdialy = isdialy;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        if(isdialy)
        {
            Control.dialyRewardsScript.Close();
        }
        else
        {
            Control.missionGUIScript.Process();
        }
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
