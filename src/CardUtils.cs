/*
 * Card arithmetic and grouping over card indices 0 to 51, where an index splits into a rank (index
 * % 13) and a type (index / 13). The grouping methods turn a hand keyed by card index into
 * ModelCardGroup objects keyed by rank. The run and keep checks then read those groups. Like the
 * other helpers, it is a lazily created singleton with no state.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardUtils
{
    static CardUtils instance;
    private CardUtils()
    {

    }

    public static CardUtils Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CardUtils();
            }

            return instance;
        }
    }

    /// <summary>
    /// Indices outside 0 to 51 give -1; e.g. 30 has rank 4 (30 % 13).
    /// </summary>
    public int getRankCard(int cardIndex)
    {
        int rank = -1;
        if (cardIndex >= 0 && cardIndex <= 51)
        {
            rank = cardIndex % 13;
        }
        return rank;
    }

    /// <summary>
    /// Indices outside 0 to 51 give -1; e.g. 30 has type 2 (30 / 13).
    /// </summary>
    public int getTypeCard(int cardIndex)
    {
        int type = -1;
        if (cardIndex >= 0 && cardIndex <= 51)
        {
            type = cardIndex / 13;
        }
        return type;
    }

    /// <summary>
    /// Highest type among the hand's keys. An empty map, or keys outside 0 to 51 (type -1), leave
    /// the result at 0.
    /// </summary>
    public int getTypeMax(Dictionary<int, GameObject> mapCard)
    {
        int typeMax = 0;
        foreach (int tempKey in mapCard.Keys)
        {
            int typeCard = getTypeCard(tempKey);
            if (typeCard > typeMax)
            {
                typeMax = typeCard;
            }
        }
        return typeMax;
    }
    /// <summary>
    /// Sorts in place, ascending by rank and then by type, by comparing each position with every
    /// later one and swapping. E.g. [40, 14, 2] (ranks 1, 1, 2; types 3, 1, 0) becomes [14, 40, 2].
    /// </summary>
    public void sortListCardIndex(List<int> listCardIndex)
    {
        for (int i = 0; i < listCardIndex.Count - 1; i++)
        {
            for (int j = i + 1; j < listCardIndex.Count; j++)
            {
                bool needSwap = false;

                int rankI = getRankCard(listCardIndex[i]);
                int rankJ = getRankCard(listCardIndex[j]);
                if (rankI > rankJ)
                {
                    needSwap = true;
                }
                else if (rankI == rankJ)
                {
                    int typeI = getTypeCard(listCardIndex[i]);
                    int typeJ = getTypeCard(listCardIndex[j]);
                    if (typeI > typeJ)
                    {
                        needSwap = true;
                    }
                }

                if (needSwap)
                {
                    int tempCard = listCardIndex[i];
                    listCardIndex[i] = listCardIndex[j];
                    listCardIndex[j] = tempCard;
                }
            }
        }
    }

    /// <summary>
    /// Groups the hand by rank, skipping rank 12, so each group holds that rank's cards in type
    /// slots; the result is keyed by rank.
    /// </summary>
    public Dictionary<int, ModelCardGroup> convertGroupCardSort(Dictionary<int, GameObject> mapCard)
    {
        Dictionary<int, ModelCardGroup> mapCardModelGroup = new Dictionary<int, ModelCardGroup>();

        foreach (int tempKey in mapCard.Keys)
        {
            int rankcard = Instance.getRankCard(tempKey);
            if (rankcard != 12)
            {
                if (mapCardModelGroup.ContainsKey(rankcard))
                {
                    mapCardModelGroup[rankcard].setCardIndex(tempKey, mapCard[tempKey]);
                }
                else
                {
                    ModelCardGroup modelCardGroup = new ModelCardGroup();
                    modelCardGroup.setCardIndex(tempKey, mapCard[tempKey]);
                    mapCardModelGroup.Add(rankcard, modelCardGroup);
                }
            }
        }

        // The rank keys are sorted ascending and copied into a fresh dictionary in that order, so
        // enumerating the result walks ranks from low to high. A Dictionary filled without
        // removals enumerates in insertion order.
        List<int> listRankCard = new List<int>(mapCardModelGroup.Keys);

        for (int i = 0; i < listRankCard.Count - 1; i++)
        {
            for (int j = i + 1; j < listRankCard.Count; j++)
            {
                int numberi = listRankCard[i];
                int numberj = listRankCard[j];
                if (numberi > numberj)
                {
                    int temp = listRankCard[i];
                    listRankCard[i] = listRankCard[j];
                    listRankCard[j] = temp;
                }
            }
        }

        Dictionary<int, ModelCardGroup> mapResult = new Dictionary<int, ModelCardGroup>();
        foreach (int tempKeyRank in listRankCard)
        {
            mapResult.Add(tempKeyRank, mapCardModelGroup[tempKeyRank]);
        }

        return mapResult;
    }

    /// <summary>
    /// Same grouping and ordering as convertGroupCardSort, but rank 12 cards are kept too.
    /// </summary>
    public Dictionary<int, ModelCardGroup> convertGroupCardSortFull(Dictionary<int, GameObject> mapCard)
    {
        Dictionary<int, ModelCardGroup> mapCardModelGroup = new Dictionary<int, ModelCardGroup>();

        foreach (int tempKey in mapCard.Keys)
        {
            int rankcard = Instance.getRankCard(tempKey);

            if (mapCardModelGroup.ContainsKey(rankcard))
            {
                mapCardModelGroup[rankcard].setCardIndex(tempKey, mapCard[tempKey]);
            }
            else
            {
                ModelCardGroup modelCardGroup = new ModelCardGroup();
                modelCardGroup.setCardIndex(tempKey, mapCard[tempKey]);
                mapCardModelGroup.Add(rankcard, modelCardGroup);
            }
        }

        List<int> listRankCard = new List<int>(mapCardModelGroup.Keys);

        for (int i = 0; i < listRankCard.Count - 1; i++)
        {
            for (int j = i + 1; j < listRankCard.Count; j++)
            {
                int numberi = listRankCard[i];
                int numberj = listRankCard[j];
                if (numberi > numberj)
                {
                    int temp = listRankCard[i];
                    listRankCard[i] = listRankCard[j];
                    listRankCard[j] = temp;
                }
            }
        }

        Dictionary<int, ModelCardGroup> mapResult = new Dictionary<int, ModelCardGroup>();
        foreach (int tempKeyRank in listRankCard)
        {
            mapResult.Add(tempKeyRank, mapCardModelGroup[tempKeyRank]);
        }

        return mapResult;
    }

    /// <summary>
    /// Returns the largest value in the list, or -1 when the list is empty. Callers pass rank keys,
    /// so this gives the highest rank of a run.
    /// </summary>
    public int getMaxCardRank(List<int> listSanhRank)
    {
        int maxCard = -1;
        if (listSanhRank.Count > 0)
        {
            maxCard = listSanhRank[0];
            foreach (int tempkey in listSanhRank)
            {
                if (tempkey > maxCard)
                {
                    maxCard = tempkey;
                }
            }
        }
        return maxCard;
    }

    /// <summary>
    /// True when any rank of listSanh that has a group holds a card index listed in listKeep. It
    /// stops at the first match, and ranks without a group are skipped.
    /// </summary>
    public bool isContantListCardKeep(List<int> listSanh, Dictionary<int, ModelCardGroup> mapCardGroup, List<int> listKeep)
    {
        bool isContant = false;

        foreach (int tempkey in listSanh)
        {
            if (mapCardGroup.ContainsKey(tempkey))
            {
                if (listKeep.Contains(mapCardGroup[tempkey].cardIndex0)
                    || listKeep.Contains(mapCardGroup[tempkey].cardIndex1)
                    || listKeep.Contains(mapCardGroup[tempkey].cardIndex2)
                    || listKeep.Contains(mapCardGroup[tempkey].cardIndex3))
                {
                    isContant = true;
                    break;
                }
            }
        }
        return isContant;
    }
}
