/*
 * Holds up to four cards of one rank, one slot per type 0 to 3. Each slot pairs a card index with
 * its GameObject and uses -1 for empty. CardUtils fills groups through setCardIndex. The min
 * methods scan slots from type 0 upward and the max method from type 3 downward, and the remove
 * variants clear only the index.
 */
using UnityEngine;

public class ModelCardGroup
{
    public int cardIndex0;
    public int cardIndex1;
    public int cardIndex2;
    public int cardIndex3;

    public int rankcard;

    public GameObject card0;
    public GameObject card1;
    public GameObject card2;
    public GameObject card3;

    public int countCard;
    public ModelCardGroup()
    {
        cardIndex0 = -1;
        cardIndex1 = -1;
        cardIndex2 = -1;
        cardIndex3 = -1;
        rankcard = -1;
        countCard = 0;
    }

    /// <summary>
    /// The slot is chosen by the card's type. An index outside 0 to 51 fills no slot and sets
    /// rankcard to -1. A second card of an already filled type overwrites the slot while countCard
    /// still rises.
    /// </summary>
    public void setCardIndex(int cardIndex, GameObject card)
    {

        int type = CardUtils.Instance.getTypeCard(cardIndex);
        rankcard = CardUtils.Instance.getRankCard(cardIndex);
        if (type == 0)
        {
            cardIndex0 = cardIndex;
            card0 = card;
            countCard++;
        }
        else if (type == 1)
        {
            cardIndex1 = cardIndex;
            card1 = card;
            countCard++;
        }
        else if (type == 2)
        {
            cardIndex2 = cardIndex;
            card2 = card;
            countCard++;
        }
        else if (type == 3)
        {
            cardIndex3 = cardIndex;
            card3 = card;
            countCard++;
        }
    }

    public bool isContantCardIndex(int cardIndex)
    {
        if (cardIndex0 == cardIndex)
        {
            return true;
        }
        if (cardIndex1 == cardIndex)
        {
            return true;
        }
        if (cardIndex2 == cardIndex)
        {
            return true;
        }
        if (cardIndex3 == cardIndex)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// All cards share one rank, so lowest means lowest type; returns null when every slot is
    /// empty.
    /// </summary>
    public GameObject getCardMin()
    {
        if (cardIndex0 >= 0)
        {
            return card0;
        }
        else if (cardIndex1 >= 0)
        {
            return card1;
        }
        else if (cardIndex2 >= 0)
        {
            return card2;
        }
        else if (cardIndex3 >= 0)
        {
            return card3;
        }

        return null;
    }

    /// <summary>
    /// Clears only the index slot; the GameObject and countCard stay. Two calls in a row return the
    /// two highest types, e.g. types 3 then 1 when slot 2 is empty, and -1 once nothing is left.
    /// </summary>
    public int getIndexCardMaxAndRemove()
    {
        if (cardIndex3 >= 0)
        {
            int index = cardIndex3;
            cardIndex3 = -1;
            return index;

        }
        else if (cardIndex2 >= 0)
        {
            int index = cardIndex2;
            cardIndex2 = -1;
            return index;
        }
        else if (cardIndex1 >= 0)
        {
            int index = cardIndex1;
            cardIndex1 = -1;
            return index;
        }
        else if (cardIndex0 >= 0)
        {
            int index = cardIndex0;
            cardIndex0 = -1;
            return index;
        }
        return -1;
    }

    /// <summary>
    /// Returns the GameObject of the lowest set slot and marks that slot empty.
    /// </summary>
    public GameObject getCardMinAndRemove()
    {
        if (cardIndex0 >= 0)
        {
            cardIndex0 = -1;
            return card0;
        }
        else if (cardIndex1 >= 0)
        {
            cardIndex1 = -1;
            return card1;
        }
        else if (cardIndex2 >= 0)
        {
            cardIndex2 = -1;
            return card2;
        }
        else if (cardIndex3 >= 0)
        {
            cardIndex3 = -1;
            return card3;
        }

        return null;
    }

    /// <summary>
    /// With every slot empty it falls through to cardIndex0, which is then -1.
    /// </summary>
    public int getCardIndexMin()
    {
        if (cardIndex0 >= 0)
        {
            return cardIndex0;
        }
        else if (cardIndex1 >= 0)
        {
            return cardIndex1;
        }
        else if (cardIndex2 >= 0)
        {
            return cardIndex2;
        }
        else if (cardIndex3 >= 0)
        {
            return cardIndex3;
        }

        return cardIndex0;
    }
}
