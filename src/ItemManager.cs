/*
 * Allocates six ItemData entries up front so Reset can zero each number without null checks.
 */
using UnityEngine;

public class ItemManager
{
    public ItemData[] allItems;

    public ItemManager() {
        this.allItems = new ItemData[6];
        for (int i = 0; i < this.allItems.Length; i++) {
            this.allItems[i] = new ItemData();
        }
    }

    public void Reset()
    {
        for (int i = 0; i < this.allItems.Length; i++)
        {
            this.allItems[i].number = 0;
        }
    }
}
