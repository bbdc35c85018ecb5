using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The drawn cards, kept across scene loads.
/// </summary>
public class Inventory : Singleton<Inventory>
{
    List<ObjData> cards;             // null until the first draw

    /// <summary>
    /// Adds one gacha's result to the cards already held.
    /// </summary>
    public void SetData(List<ObjData> result)
    {
        if (cards == null)
            cards = new List<ObjData>();
        cards.AddRange(result);
    }

    public List<ObjData> GetData()
    {
        return cards;
    }

    public void ChangeData(ObjData card, int index)
    {
        cards[index] = card;
    }
}
