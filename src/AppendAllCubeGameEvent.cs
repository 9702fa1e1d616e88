/*
 * Counts OnRecvice calls; the first OnRun after 64 of them resets the count and removes this event
 * from the game event manager by the ID set through SetID.
 */
using UnityEngine;

public class AppendAllCubeGameEvent : IGameEvent {

    public int count;
    public long guid;

    public AppendAllCubeGameEvent()
    {
    }

    public void OnInit()
    {
        count = 0;
    }
    
    public void OnRun()
    {
        if(count >= 64)
        {
            count = 0;
            Control.gameEventManager.DelEvent(guid);
        }
    }
    
    public void OnRecvice()
    {
        count++;
    }

    public void SetID(long id)
    {
        guid = id;
    }
}
