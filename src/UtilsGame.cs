/*
 * Static helpers for the card game. One group finds a card, or its key, by its position in a
 * dictionary's enumeration order, and another finds the position of a key. One method compares two
 * cards by rank and then by type. Others compute a parabolic point for animation and format money
 * amounts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UtilsGame
{
    
    /// <summary>
    /// Walks the keys in enumeration order and returns the card at the given position; an index
    /// past the end or a negative index returns null.
    /// </summary>
    public static GameObject getCardByIndex(Dictionary<int, GameObject> mapCards, int index)
    {
        GameObject firstCard = null;
        if(index > mapCards.Count - 1)
        {
            return firstCard;
        }

        int currentIndex = 0;
        foreach (int key in mapCards.Keys)
        {
            if(currentIndex == index)
            {
                firstCard = mapCards[key];
                return firstCard;
            }

            currentIndex++;
        }

        return firstCard;
    }

    /// <summary>
    /// Same walk, but returns the key instead of the card, or -1 when the position is out of range.
    /// </summary>
    public static int getIndexCardByIndex(Dictionary<int, GameObject> mapCards, int index)
    {
        int firstCard = -1;
        if (index > mapCards.Count - 1)
        {
            return firstCard;
        }

        int currentIndex = 0;
        foreach (int key in mapCards.Keys)
        {
            if (currentIndex == index)
            {
                firstCard = key;
                return firstCard;
            }

            currentIndex++;
        }

        return firstCard;
    }

    public static int getIndexCardByIndex(Dictionary<int, ModelCardGroup> mapCards, int index)
    {
        int firstCard = -1;
        if (index > mapCards.Count - 1)
        {
            return firstCard;
        }

        int currentIndex = 0;
        foreach (int key in mapCards.Keys)
        {
            if (currentIndex == index)
            {
                firstCard = key;
                return firstCard;
            }

            currentIndex++;
        }

        return firstCard;
    }

    /// <summary>
    /// Returns 1 when the first card ranks higher, or has the same rank and a higher type, and -1
    /// otherwise; cards equal in both rank and type also give -1, so 0 is never returned.
    /// </summary>
    public static int compare2CardByIndex(int cardIndex, int cardWithIndex)
    {
        int result = 0;
        if (CardUtils.Instance.getRankCard(cardIndex) > CardUtils.Instance.getRankCard(cardWithIndex))
        {
            result = 1;
        }
        else if (CardUtils.Instance.getRankCard(cardIndex) == CardUtils.Instance.getRankCard(cardWithIndex))
        {
            if (CardUtils.Instance.getTypeCard(cardIndex) > CardUtils.Instance.getTypeCard(cardWithIndex))
            {
                result = 1;
            }
            else
            {
                result = -1;
            }
        }
        else
        {
            result = -1;
        }

        return result;
    }

    /// <summary>
    /// Returns the key's position in enumeration order, or -1 if the key is absent.
    /// </summary>
    public static int getIndexOfKey(Dictionary<int, GameObject> mapCards, int key)
    {
        if (mapCards.ContainsKey(key))
        {
            int index = 0;
            foreach (int k in mapCards.Keys)
            {
                if (k == key)
                {
                    return index;
                }
                index++;
            }
        }

        return -1;
    }

    public static Vector2 Parabola(Vector2 start, Vector2 end, float height, float t)
    {
        // This curve is 0 at t = 0 and t = 1 and peaks at t = 0.5; for example, with height 2 it
        // gives -2 + 4 = 2 there.
        Func<float, float> f = x => -4 * height * x * x + 4 * height * x;

        var mid = Vector2.Lerp(start, end, t);

        // The arc is added on top of the straight-line interpolation of y, so the end points are
        // exactly start and end.
        return new Vector2(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t));
    }

    public static string FormatMoney(long money)
    {
        // The "n0" format adds culture group separators and no decimals; for example, 1234567
        // becomes "1,234,567" under an English culture.
        return string.Format("{0:n0}", money);
    }
}
