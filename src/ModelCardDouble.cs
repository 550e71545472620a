/*
 * A two-card pair, both indices -1 until set; the rank is read from the first card.
 */
using UnityEngine;

public class ModelCardDouble
{
    public int cardIndex0;
    public int cardIndex1;
    public ModelCardDouble()
    {
        cardIndex0 = -1;
        cardIndex1 = -1;
    }

    public int getRankCard()
    {
        int rank = CardUtils.Instance.getRankCard(cardIndex0);
        return rank;
    }

    public int getTypeTotal()
    {
        int total = 0;
        total += CardUtils.Instance.getTypeCard(cardIndex0);
        total += CardUtils.Instance.getTypeCard(cardIndex1);
        return total;
    }

    /// <summary>
    /// Valid when the indices differ, the first is set and both share a rank, e.g. 3 and 16.
    /// </summary>
    public bool isValid()
    {
        if (cardIndex1 != cardIndex0 && cardIndex0 >= 0 && CardUtils.Instance.getRankCard(cardIndex1) == getRankCard())
        {
            return true;
        }
        return false;
    }
}
