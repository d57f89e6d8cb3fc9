/*
 * Serializable data for a purchase menu: each item pairs display text with an action code, and
 * ExchangeDataUnit pairs a gold amount with its gem price.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class PurchaseMoneyItem
{
    public string mText;
    public int mAction;
}

[System.Serializable]
public class ExchangeDataUnit
{
    public int mDeltaGold;
    public int mExchangeGem;
}

[System.Serializable]
public class PurchaseMoneyArray
{
    public PurchaseMoneyItem[] arrItem;
    public string[] mItemStr;

    public virtual string[] GetItemList()
    {
        if (arrItem == null) return null;

        // The text list is built once and cached, so later changes to arrItem are not reflected.
        if (mItemStr == null)
        {
            List<string> itemString = new List<string>();
            for (int i = 0; i < arrItem.Length; i++)
            {
                // Null entries are skipped, so positions in the returned list can differ from the
                // indices GetAction expects.
                if (arrItem[i] != null)
                {
                    itemString.Add(arrItem[i].mText);
                }
            }
            mItemStr = itemString.ToArray();
        }
        return mItemStr;
    }

    /// <summary>
    /// Returns -1 when there is no array, the index is out of range or its entry is empty.
    /// </summary>
    public virtual int GetAction(int index)
    {
        if (arrItem == null) return -1;

        if (index < 0 || index > arrItem.Length - 1 || arrItem[index] == null) return -1;

        return arrItem[index].mAction;
    }
}
