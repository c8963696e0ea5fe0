/*
 * Overwrites the State of each check in items by index from a list of booleans; a count mismatch
 * is only logged, so inItems needs at least as many entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionStateItems
{
    public List<ActionStateChecks> items = new List<ActionStateChecks>();

    public void UpdateItems(List<bool> inItems)
    {
        if (items.Count != inItems.Count)
        {
            Debug.Log("Invalid inItem count!");
        }

        for (int i = 0; i < items.Count; i++)
        {
            items[i].State = inItems[i];
        }
    }
}
