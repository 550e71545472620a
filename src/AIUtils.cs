/*
 * Helpers that pick cards from a hand grouped by rank. One finds the best run of ranks where each
 * present rank holds at least two cards, and takes two cards per rank out of the groups. Another
 * collects every group that holds four cards, and a third builds a random ordering of indices. All
 * three share a lazily created singleton that keeps no state.
 */
using System.Collections.Generic;
using UnityEngine;
public class AIUtils
{
    static AIUtils instance;
    private AIUtils()
    {

    }

    public static AIUtils Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AIUtils();
            }

            return instance;
        }
    }

    /// <summary>
    /// Each list in mapListSanh holds rank keys of mapCardGroup. A list qualifies when every rank
    /// it names that exists in the map has countCard of at least 2; ranks missing from the map do
    /// not disqualify it. The longest qualifying list wins, and a tie goes to the list with the
    /// higher largest rank, e.g. [3,4,5] against [7,8,9] picks [7,8,9]. With no qualifying list the
    /// result is empty.
    /// </summary>
    public List<int> getDoiThongMax(Dictionary<int, ModelCardGroup> mapCardGroup, List<List<int>> mapListSanh)
    {
        List<int> listCardReturn = new List<int>();

        List<List<int>> listSanhChien = new List<List<int>>();
        foreach (List<int> listInt in mapListSanh)
        {
            bool isChien = true;
            foreach (int tempKey in listInt)
            {
                if (mapCardGroup.ContainsKey(tempKey))
                {
                    if (mapCardGroup[tempKey].countCard < 2)
                    {
                        isChien = false;
                    }
                }
            }
            if (isChien)
            {
                listSanhChien.Add(listInt);
            }
        }

        if (listSanhChien.Count > 0)
        {
            List<int> listSanhMax = listSanhChien[0];
            if (listSanhChien.Count > 1)
            {
                foreach (List<int> tempList in listSanhChien)
                {
                    if (tempList.Count > listSanhMax.Count)
                    {
                        listSanhMax = tempList;
                    }
                    else if (tempList.Count == listSanhMax.Count)
                    {
                        int rankMaxOfTempLisst = CardUtils.Instance.getMaxCardRank(tempList);
                        int rankMaxOfMaxLisst = CardUtils.Instance.getMaxCardRank(listSanhMax);
                        if (rankMaxOfTempLisst > rankMaxOfMaxLisst)
                        {
                            listSanhMax = tempList;
                        }
                    }
                }
            }

            // This pass modifies the caller's groups: each rank gives up its two highest-type
            // indices, e.g. rank 7 holding types 1 and 3 yields 46 then 20. The pair is added only
            // when both removals return an index of 0 or more.
            foreach (int tempKey in listSanhMax)
            {
                if (mapCardGroup.ContainsKey(tempKey))
                {
                    int cardIndexMax1 = mapCardGroup[tempKey].getIndexCardMaxAndRemove();
                    int cardIndexMax2 = mapCardGroup[tempKey].getIndexCardMaxAndRemove();
                    if (cardIndexMax1 >= 0 && cardIndexMax2 >= 0)
                    {
                        listCardReturn.Add(cardIndexMax1);
                        listCardReturn.Add(cardIndexMax2);
                    }
                }
            }
        }

        return listCardReturn;
    }

    /// <summary>
    /// Adds the four indices of each group whose countCard is 4, in slot order, e.g. rank 5 gives
    /// 5, 18, 31, 44.
    /// </summary>
    public List<int> getTuQuyAll(Dictionary<int, ModelCardGroup> mapCardGroup)
    {
        List<int> listAllTuQuy = new List<int>();
        foreach (int tempkey in mapCardGroup.Keys)
        {
            if (mapCardGroup[tempkey].countCard == 4)
            {
                listAllTuQuy.Add(mapCardGroup[tempkey].cardIndex0);
                listAllTuQuy.Add(mapCardGroup[tempkey].cardIndex1);
                listAllTuQuy.Add(mapCardGroup[tempkey].cardIndex2);
                listAllTuQuy.Add(mapCardGroup[tempkey].cardIndex3);
            }
        }

        return listAllTuQuy;
    }

    /// <summary>
    /// Returns 0 to total-1 in random order, redrawing until an unused value comes up. Random.Range
    /// with ints excludes its upper bound, and a total of 0 or less gives an empty list.
    /// </summary>
    public List<int> getListIndexRandom(int total)
    {
        List<int> listRanDom = new List<int>();

        for (int i = 0; i < total; i++)
        {
            int random = Random.Range(0, total);
            while (listRanDom.Contains(random) || random >= total)
            {
                random = Random.Range(0, total);
            }
            listRanDom.Add(random);
        }
        return listRanDom;
    }
}
