/*
 * Judges hands and plays for a four-seat card game in which cards are integer indices. CardUtils
 * supplies each card's rank and type, and UtilsGame reads dictionary keys by position. Selections
 * are turned into lists sorted by rank then type, or into rank groups, and classified as pairs,
 * triples, four of a kind, runs or runs of consecutive pairs. isPlayerCanFight and isCanBreak
 * weigh a selection against the trash, and isWinWhite tests a dealt hand for an instant win. The
 * seat helpers walk seats 0 to 3 in turn, skipping players with no cards, and HistoryDeck supplies
 * the deck number, hit count and previous winners.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared rule helper reached through Instance. It keeps no game state of its own, so each answer
/// depends only on the arguments and on HistoryDeck.
/// </summary>
public class RuleGameUtils
{
    private static RuleGameUtils instance;
    private RuleGameUtils()
    {

    }


    /// <summary>
    /// Created on first read and reused afterwards; the private constructor leaves this getter as
    /// the only way to obtain an instance.
    /// </summary>
    public static RuleGameUtils Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RuleGameUtils();
            }
            return instance;
        }
    }

    /// <summary>
    /// Tests the hands in seat order 0, 1, 2, 3 and returns the first seat whose hand passes
    /// isWinWhite, so if two hands qualify the lower seat wins. Returns Contants.player_NULL when
    /// no hand qualifies.
    /// </summary>
    public int getWinWhitePlayer(CardStack player, CardStack player1, CardStack player2, CardStack player3)
    {
        int indexPlayerWin = Contants.player_NULL;
        if (isWinWhite(player.getListCard()))
        {
            indexPlayerWin = Contants.player0;
        }
        else if (isWinWhite(player1.getListCard()))
        {
            indexPlayerWin = Contants.player1;
        }
        else if (isWinWhite(player2.getListCard()))
        {
            indexPlayerWin = Contants.player2;
        }
        else if (isWinWhite(player3.getListCard()))
        {
            indexPlayerWin = Contants.player3;
        }

        return indexPlayerWin;
    }

    /// <summary>
    /// Returns true if the hand has any of four instant-win shapes, tried in this order: a 13-card
    /// run, five consecutive pairs, all four of the card indices 12, 25, 38 and 51, or six groups
    /// holding at least two cards each.
    /// </summary>
    public bool isWinWhite(List<int> listCardIndex)
    {
        // isSanhDragon compares neighbouring entries, so the list is put in order before the
        // checks run.
        CardUtils.Instance.sortListCardIndex(listCardIndex);
        //sanh rong
        if (isSanhDragon(listCardIndex))
        {
            return true;
        }
        if (isDoiThongToiTrang(listCardIndex) != null)
        {
            return true;
        }
        //tu quy heo
        if (isHaveTuQuyHeo(listCardIndex))
        {
            return true;
        }

        if (isHave6Doi(listCardIndex))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts rank groups holding two or more cards; a group of four still counts once, so passing
    /// needs six separate groups with at least two cards each.
    /// </summary>
    public bool isHave6Doi(List<int> listCardIndex)
    {
        // The map exists only to feed convertGroupCardSortFull, and its values stay null.
        // Dictionary.Add throws if the list holds the same card index twice.
        Dictionary<int, GameObject> mapCards = new Dictionary<int, GameObject>();
        foreach (int i in listCardIndex)
        {
            mapCards.Add(i, null);
        }
        Dictionary<int, ModelCardGroup> modelGroups = CardUtils.Instance.convertGroupCardSortFull(mapCards);
        // Fewer than six groups can never give six pairs, so the count is skipped.
        if (modelGroups.Count >= 6)
        {
            int countDoi = 0;
            foreach (int i in modelGroups.Keys)
            {
                if (modelGroups[i].countCard >= 2)
                {
                    countDoi++;
                }
            }
            if (countDoi >= 6)
            {
                return true;
            }
        }

        return false;
    }
    public bool isHaveTuQuyHeo(List<int> listCardIndex)
    {
        int indexHeoChuoi = 12;
        int indexHeoRo = 25;
        int indexHeoCo = 38;
        int indexHeoBich = 51;

        // All four indices must be present; their order in the list does not matter.
        if (listCardIndex.Contains(indexHeoChuoi) && listCardIndex.Contains(indexHeoRo) && listCardIndex.Contains(indexHeoCo) && listCardIndex.Contains(indexHeoBich))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Looks for five or more consecutive group keys that each hold two or more cards, and returns
    /// those keys, or null if there is no such run. Example: groups keyed 3, 4, 5, 6, 7 with two
    /// cards each return [3,4,5,6,7]. If key 5 held one card, the run from 3 would stop at [3,4],
    /// the later starts would reach at most [6,7], and the result would be null.
    /// </summary>
    public List<int> isDoiThongToiTrang(List<int> listCardIndex)
    {

        // Values stay null; only the keys are grouped. A duplicate card index in the list makes
        // Add throw.
        Dictionary<int, GameObject> mapCards = new Dictionary<int, GameObject>();
        foreach (int i in listCardIndex)
        {
            mapCards.Add(i, null);
        }
        Dictionary<int, ModelCardGroup> modelGroups = CardUtils.Instance.convertGroupCardSort(mapCards);
        // Every start position is tried. The last group is skipped because a run starting there
        // has length one. A run ends at the first group with fewer than two cards or at a gap in
        // the keys.
        for (int i = 0; i < modelGroups.Count - 1; i++)
        {
            List<int> listCardOfGroup = new List<int>();
            // The group key at position i. It is stored in the run and also used to look up that
            // group's card count.
            int indexCardInGroup = UtilsGame.getIndexCardByIndex(modelGroups, i);
            if (modelGroups[indexCardInGroup].countCard >= 2)
            {
                listCardOfGroup.Add(indexCardInGroup);
                for (int j = i + 1; j < modelGroups.Count; j++)
                {
                    int index = UtilsGame.getIndexCardByIndex(modelGroups, j);

                    if (modelGroups[index].countCard >= 2)
                    {
                        // Each key must be exactly one above the last accepted key; any gap ends
                        // the run.
                        if (index - listCardOfGroup[listCardOfGroup.Count - 1] == 1)
                        {
                            listCardOfGroup.Add(index);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // Only the first qualifying run, in key order, is returned.
            if (listCardOfGroup.Count >= 5)
            {
                return listCardOfGroup;
            }
        }
        return null;
    }

    /// <summary>
    /// True only for exactly 13 cards whose ranks rise by one at every step, which also rules out
    /// any repeated rank. The list must already be sorted by rank, as isWinWhite ensures.
    /// </summary>
    public bool isSanhDragon(List<int> listCardIndex)
    {
        if (listCardIndex.Count == 13)
        {
            for (int i = 0; i < listCardIndex.Count - 1; i++)
            {
                int rank1 = CardUtils.Instance.getRankCard(listCardIndex[i]);
                int rank2 = CardUtils.Instance.getRankCard(listCardIndex[i + 1]);
                if (rank2 - rank1 != 1)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Decides whether the player's selected cards (mapSelectCards) may be played on the current
    /// trash. With one player left on deck anything goes. With an empty trash the selection only
    /// needs a valid shape. Otherwise the branch is chosen by trash size, and the selection must
    /// beat the trash. Many paths return early, and the rest fall through to return canFight. Paths
    /// that accept a four-pair run while isInsertPlay is set also clear that flag on the player.
    /// </summary>
    public bool isPlayerCanFight(CardStackView player, TrashController trash, int totalUserOnDeck)
    {
        bool canFight = false;

        // When only one player still holds cards, the selection is accepted without any check.
        if (totalUserOnDeck == 1)
        {
            return true;
        }
        else if (trash.isEmtyTrash())
        {
            // In the first deck, before anyone has played, the opening selection must include card
            // index 0. In that deck getUserPlayFirst gives the lead to whoever holds that card.
            if (HistoryDeck.Instance.getIndexDeck() == 1 && HistoryDeck.Instance.getCurrentDeck().countHit == 0)
            {
                if (!player.mapSelectCards.ContainsKey(0))
                {
                    canFight = false;
                    return canFight;
                }
            }
            // Empty trash: a single card, a pair, three of a kind, four of a kind, a run of three
            // or more, or three or more consecutive pairs may lead.
            if (player.mapSelectCards.Count == 1)
            {
                canFight = true;
            }
            else if (player.mapSelectCards.Count == 2)
            {
                if (isDoubleCard(player.mapSelectCards))
                {
                    canFight = true;
                }
            }
            else if (player.mapSelectCards.Count >= 3)
            {
                if (is3CardSampleRank(player.mapSelectCards))
                {
                    canFight = true;
                    return canFight;
                }
                else if (isTuQuy(player.mapSelectCards))
                {
                    canFight = true;
                    return canFight;
                }
                else if (isSanhTang(player.mapSelectCards))
                {
                    canFight = true;
                    return canFight;
                }
                else
                {
                    // isDoiThong returns -1 for anything that is not consecutive pairs, so only
                    // runs of three or more pairs pass here.
                    int doithong = isDoiThong(player.mapSelectCards);
                    if (doithong >= 3)
                    {
                        canFight = true;
                    }
                }
            }
        }
        else if (trash.mapCards.Count == 1)
        {
            // One card in the trash. If its rank is 12, certain multi-card combinations can be
            // played on it; in every case a higher single card is also checked below.
            int rankTrash = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trash.mapCards, 0));
            if (rankTrash == 12)
            {
                // While isInsertPlay is set, only a four-pair run is accepted in this block.
                // Anything else falls through to the single-card comparison without clearing the
                // flag.
                if (player.isInsertPlay)
                {
                    int doithong = isDoiThong(player.mapSelectCards);
                    if (doithong == 4)
                    {
                        player.isInsertPlay = false;
                        return true;
                    }
                }
                else
                {
                    if (isTuQuy(player.mapSelectCards))
                    {
                        return true;
                    }
                    else
                    {
                        // Without the flag, four of a kind or a run of three or four pairs beats
                        // the rank-12 card. The six-card minimum is the size of the smallest such
                        // run.
                        if (player.mapSelectCards.Count >= 6)
                        {
                            int doithong = isDoiThong(player.mapSelectCards);
                            if (doithong == 3 || doithong == 4)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // Single against single: CardModel.compareWithOneCard decides, and only a strictly
            // positive result allows the play.
            if (player.mapSelectCards.Count == 1)
            {
                CardModel model1 = UtilsGame.getCardByIndex(player.mapSelectCards, 0).GetComponent<CardModel>();
                CardModel model2 = UtilsGame.getCardByIndex(trash.mapCards, 0).GetComponent<CardModel>();
                int rs = model1.compareWithOneCard(model2);
                if (rs > 0)
                {
                    canFight = true;
                }
            }
        }
        else if (trash.mapCards.Count == 2)
        {
            // A pair of rank 12 in the trash falls to four of a kind or a four-pair run, whether
            // or not isInsertPlay is set. The flag is cleared only on the first path.
            if (isDoiHeo(trash.mapCards))
            {
                if (player.isInsertPlay)
                {
                    int doithong = isDoiThong(player.mapSelectCards);
                    if (doithong == 4)
                    {
                        player.isInsertPlay = false;
                        canFight = true;
                        return canFight;
                    }
                }
                if (isTuQuy(player.mapSelectCards))
                {
                    canFight = true;
                    return canFight;
                }
                else
                {
                    int doithong = isDoiThong(player.mapSelectCards);
                    if (doithong == 4)
                    {
                        canFight = true;
                        return canFight;
                    }
                }

            }
            // Pair against pair: a higher rank wins outright. On equal rank, the higher getTypeMax
            // decides, and an equal type loses. Example: trash rank 5 with top type 1 against a
            // selection of rank 5 with top type 3 gives true.
            if (trash.mapCards.Count == player.mapSelectCards.Count && isDoubleCard(player.mapSelectCards))
            {
                int rankTrash = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trash.mapCards, 0));
                int rankMyCard = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(player.mapSelectCards, 0));
                if (rankMyCard > rankTrash)
                {
                    canFight = true;
                }
                else if (rankMyCard == rankTrash)
                {
                    int typeTrash = CardUtils.Instance.getTypeMax(trash.mapCards);
                    int typeMyCard = CardUtils.Instance.getTypeMax(player.mapSelectCards);
                    if (typeMyCard > typeTrash)
                    {
                        canFight = true;
                    }
                }

            }
        }
        else if (trash.mapCards.Count >= 3)
        {
            // Three of a kind over three of a kind needs a strictly higher rank. The trash rank is
            // read from its first key because all three trash cards share it.
            if (is3CardSampleRank(trash.mapCards) && player.mapSelectCards.Count == 3)
            {
                List<int> listMyCard = convertListSort(player.mapSelectCards);
                int card1 = CardUtils.Instance.getRankCard(listMyCard[0]);
                int card2 = CardUtils.Instance.getRankCard(listMyCard[1]);
                int card3 = CardUtils.Instance.getRankCard(listMyCard[2]);
                if (card1 == card2 && card1 == card3)
                {
                    int rankTrash = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trash.mapCards, 0));
                    if (card1 > rankTrash)
                    {
                        canFight = true;
                        return canFight;
                    }
                }
            }
            // Four of a kind in the trash falls to a higher four of a kind (judged by
            // compareTuQuy) or to any four-pair run.
            if (isTuQuy(trash.mapCards))
            {
                if (player.isInsertPlay)
                {
                    int doithong = isDoiThong(player.mapSelectCards);
                    if (doithong == 4)
                    {
                        player.isInsertPlay = false;
                        canFight = true;
                        return canFight;
                    }
                }
                if (isTuQuy(player.mapSelectCards))
                {
                    if (compareTuQuy(player.mapSelectCards, trash.mapCards) > 0)
                    {
                        canFight = true;
                        return canFight;
                    }
                }
                else
                {
                    int doithong = isDoiThong(player.mapSelectCards);
                    if (doithong == 4)
                    {
                        canFight = true;
                        return canFight;
                    }
                }

            }
            // A run over a run needs the same number of cards and a higher top card, judged by
            // comapreSanh.
            if (isSanhTang(trash.mapCards) && trash.mapCards.Count == player.mapSelectCards.Count)
            {
                if (isSanhTang(player.mapSelectCards) && comapreSanh(player.mapSelectCards, trash.mapCards) > 0)
                {
                    canFight = true;
                    return canFight;
                }
            }
            // isDoiThong is evaluated once on the trash and reused by the three-pair and four-pair
            // branches below.
            int doiThongTrash = isDoiThong(trash.mapCards);
            // Three consecutive pairs in the trash fall to four of a kind, to any four-pair run,
            // or to a higher three-pair run judged by compareDoiThong.
            if (doiThongTrash == 3)
            {
                if (player.isInsertPlay)
                {
                    int doithong = isDoiThong(player.mapSelectCards);
                    if (doithong == 4)
                    {
                        player.isInsertPlay = false;
                        canFight = true;
                        return canFight;
                    }
                }
                if (isTuQuy(player.mapSelectCards))
                {
                    canFight = true;
                    return canFight;
                }
                else
                {
                    int doiThongMyCard = isDoiThong(player.mapSelectCards);
                    if (doiThongMyCard == 3)
                    {
                        if (compareDoiThong(player.mapSelectCards, trash.mapCards) > 0)
                        {
                            canFight = true;
                            return canFight;
                        }
                    }
                    else if (doiThongMyCard == 4)
                    {
                        canFight = true;
                        return canFight;
                    }
                }

            }
            // Four consecutive pairs in the trash can only be beaten by a higher four-pair run.
            if (doiThongTrash == 4)
            {
                if (isDoiThong(player.mapSelectCards) == 4)
                {
                    if (compareDoiThong(player.mapSelectCards, trash.mapCards) > 0)
                    {
                        canFight = true;
                        return canFight;
                    }
                }
            }
        }
        return canFight;
    }

    /// <summary>
    /// True only for exactly two cards that both have rank 12.
    /// </summary>
    public bool isDoiHeo(Dictionary<int, GameObject> mapCard)
    {
        if (mapCard.Count == 2)
        {
            int rank1 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(mapCard, 0));
            int rank2 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(mapCard, 1));
            if (rank1 == rank2 && rank1 == 12)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Compares the highest card of each map, ranked by rank and then type. Returns 1 if the first
    /// map's card is higher and -1 otherwise, including a tie on both rank and type. Returns 0 only
    /// when either map is empty. Example: top cards rank 7 type 2 against rank 7 type 1 give 1;
    /// rank 6 against rank 7 gives -1.
    /// </summary>
    public int compareDoiThong(Dictionary<int, GameObject> mapCard, Dictionary<int, GameObject> mapCardWith)
    {
        int rank = 0;

        // index1 ends as the card index of the highest card in mapCard; -1 marks that no card has
        // been seen yet.
        int index1 = -1;
        foreach (int i in mapCard.Keys)
        {
            if (index1 < 0)
            {
                index1 = i;
            }
            else
            {
                int rank1 = CardUtils.Instance.getRankCard(i);
                int rank2 = CardUtils.Instance.getRankCard(index1);
                if (rank1 > rank2)
                {
                    index1 = i;
                }
                else if (rank1 == rank2)
                {
                    int type1 = CardUtils.Instance.getTypeCard(i);
                    int type2 = CardUtils.Instance.getTypeCard(index1);
                    if (type1 > type2)
                    {
                        index1 = i;
                    }
                }
            }
        }

        int index2 = -1;

        // The same scan on the second map, producing index2.
        foreach (int i in mapCardWith.Keys)
        {

            if (index2 < 0)
            {
                index2 = i;
            }
            else
            {
                int rank1 = CardUtils.Instance.getRankCard(i);
                int rank2 = CardUtils.Instance.getRankCard(index2);
                if (rank1 > rank2)
                {
                    index2 = i;
                }
                else if (rank1 == rank2)
                {
                    int type1 = CardUtils.Instance.getTypeCard(i);
                    int type2 = CardUtils.Instance.getTypeCard(index2);
                    if (type1 > type2)
                    {
                        index2 = i;
                    }
                }
            }
        }

        if (index1 >= 0 && index2 >= 0)
        {
            int rank1 = CardUtils.Instance.getRankCard(index1);
            int rank2 = CardUtils.Instance.getRankCard(index2);
            if (rank1 > rank2)
            {
                rank = 1;
            }
            else if (rank1 == rank2)
            {
                int type1 = CardUtils.Instance.getTypeCard(index1);
                int type2 = CardUtils.Instance.getTypeCard(index2);
                if (type1 > type2)
                {
                    rank = 1;
                }
                else
                {
                    rank = -1;
                }
            }
            else
            {
                rank = -1;
            }
        }

        return rank;
    }
    /// <summary>
    /// Returns the card index of the highest card, comparing rank first and type on a tie, or -1
    /// for an empty map.
    /// </summary>
    private int getMaxCard(Dictionary<int, GameObject> mapCard)
    {
        int index1 = -1;
        foreach (int i in mapCard.Keys)
        {
            if (index1 < 0)
            {
                index1 = i;
            }
            else
            {
                int rank1 = CardUtils.Instance.getRankCard(index1);
                int rank2 = CardUtils.Instance.getRankCard(i);
                if (rank2 > rank1)
                {
                    index1 = i;
                }
                else if (rank1 == rank2)
                {
                    int type1 = CardUtils.Instance.getTypeCard(index1);
                    int type2 = CardUtils.Instance.getTypeCard(i);
                    if (type2 > type1)
                    {
                        index1 = i;
                    }
                }
            }
        }
        return index1;
    }

    /// <summary>
    /// Returns the number of pairs when the cards form three or more pairs on consecutive group
    /// keys, each group holding exactly two cards, and -1 otherwise. Example: six cards in groups
    /// keyed 3, 4, 5 with two cards each give 3. Groups keyed 3, 4, 6, or any group of three cards,
    /// give -1.
    /// </summary>
    public int isDoiThong(Dictionary<int, GameObject> mapCard)
    {
        int rs = -1;
        // Fewer than six cards cannot make three pairs, so such maps return -1 at once.
        if (mapCard.Count >= 6)
        {
            Dictionary<int, ModelCardGroup> modelGroups = CardUtils.Instance.convertGroupCardSort(mapCard);
            if (modelGroups.Count >= 3)
            {
                bool isDoiThong = true;
                bool isVaoThang = true;
                for (int i = 0; i < modelGroups.Count - 1; i++)
                {
                    int index1 = UtilsGame.getIndexCardByIndex(modelGroups, i);
                    int index2 = UtilsGame.getIndexCardByIndex(modelGroups, i + 1);
                    // Each neighbouring pair of keys must step by exactly one and both groups must
                    // hold two cards. Either failure stops the loop and leads to -1.
                    if (index2 - index1 != 1)
                    {
                        isVaoThang = false;
                        break;
                    }
                    if (modelGroups[index1].countCard != 2 || modelGroups[index2].countCard != 2)
                    {
                        isDoiThong = false;
                        break;
                    }
                }
                if (isDoiThong && isVaoThang)
                {
                    rs = modelGroups.Count;
                }
            }
        }

        return rs;

    }
    /// <summary>
    /// Compares the rank of each map's first card and returns 1 when the first map is higher, -1
    /// otherwise; it never returns 0. Both maps are expected to be four of a kind, so any card
    /// gives the group's rank.
    /// </summary>
    public int compareTuQuy(Dictionary<int, GameObject> mapCard, Dictionary<int, GameObject> mapCardWith)
    {
        int rank = 0;
        int index1 = UtilsGame.getIndexCardByIndex(mapCard, 0);
        int index2 = UtilsGame.getIndexCardByIndex(mapCardWith, 0);
        int rank1 = CardUtils.Instance.getRankCard(index1);
        int rank2 = CardUtils.Instance.getRankCard(index2);

        if (rank1 > rank2)
        {
            rank = 1;
        }
        else
        {
            rank = -1;
        }
        return rank;
    }
    /// <summary>
    /// True only for exactly four cards of one rank.
    /// </summary>
    public bool isTuQuy(Dictionary<int, GameObject> mapCards)
    {
        bool istuquy = false;
        if (mapCards.Count == 4)
        {
            List<int> listCard = convertListSort(mapCards);
            int rank1 = CardUtils.Instance.getRankCard(listCard[0]);
            int rank2 = CardUtils.Instance.getRankCard(listCard[1]);
            int rank3 = CardUtils.Instance.getRankCard(listCard[2]);
            int rank4 = CardUtils.Instance.getRankCard(listCard[3]);
            if (rank1 == rank2 && rank1 == rank3 && rank1 == rank4)
            {
                istuquy = true;
            }
        }
        return istuquy;
    }

    /// <summary>
    /// True only for exactly two cards of one rank.
    /// </summary>
    public bool isDoubleCard(Dictionary<int, GameObject> mapCards)
    {

        List<int> listCard = convertListSort(mapCards);
        bool isDoicu = false;
        if (listCard.Count == 2)
        {
            int rank1 = CardUtils.Instance.getRankCard(listCard[0]);
            int rank2 = CardUtils.Instance.getRankCard(listCard[1]);
            if (rank1 == rank2)
            {
                isDoicu = true;
            }
        }
        return isDoicu;
    }

    /// <summary>
    /// Returns the map's card indices sorted ascending by rank, then by type on equal rank. Each
    /// later element smaller than position i is swapped into it, and the map itself is not changed.
    /// Example: rank/type pairs (5,2), (3,1), (5,0) come out as (3,1), (5,0), (5,2).
    /// </summary>
    public List<int> convertListSort(Dictionary<int, GameObject> mapCard)
    {
        List<int> listCard = new List<int>(mapCard.Keys);
        for (int i = 0; i < listCard.Count - 1; i++)
        {
            for (int j = i + 1; j < listCard.Count; j++)
            {
                bool needSwap = false;
                int rank1 = CardUtils.Instance.getRankCard(listCard[i]);
                int rank2 = CardUtils.Instance.getRankCard(listCard[j]);
                if (rank2 < rank1)
                {
                    needSwap = true;
                }
                else if (rank1 == rank2)
                {
                    int type1 = CardUtils.Instance.getTypeCard(listCard[i]);
                    int type2 = CardUtils.Instance.getTypeCard(listCard[j]);
                    if (type2 < type1)
                    {
                        needSwap = true;
                    }
                }
                if (needSwap)
                {
                    int index = listCard[i];
                    listCard[i] = listCard[j];
                    listCard[j] = index;
                }

            }
        }
        return listCard;
    }

    /// <summary>
    /// Compares the top card of each sorted run by rank, then by type. Returns 1 or -1, or 0 when
    /// both top cards share rank and type. Both maps must hold at least one card.
    /// </summary>
    public int comapreSanh(Dictionary<int, GameObject> mapCards, Dictionary<int, GameObject> mapCardWiths)
    {
        int rs = 0;
        List<int> listCardSort1 = convertListSort(mapCards);
        List<int> listCardSort2 = convertListSort(mapCardWiths);
        // rank1 belongs to the second map and rank2 to the first, so rank2 > rank1 means the first
        // map is higher.
        int rank1 = CardUtils.Instance.getRankCard(listCardSort2[listCardSort2.Count - 1]);
        int rank2 = CardUtils.Instance.getRankCard(listCardSort1[listCardSort1.Count - 1]);
        if (rank2 > rank1)
        {
            rs = 1;
        }
        else
            if (rank2 == rank1)
        {
            int type1 = CardUtils.Instance.getTypeCard(listCardSort2[listCardSort2.Count - 1]);
            int type2 = CardUtils.Instance.getTypeCard(listCardSort1[listCardSort1.Count - 1]);
            if (type2 > type1)
            {
                rs = 1;
            }
            else if (type2 < type1)
            {
                rs = -1;
            }
        }
        else if (rank2 < rank1)
        {
            rs = -1;
        }

        return rs;
    }
    /// <summary>
    /// True for three or more cards whose ranks rise by exactly one at each step, with no card of
    /// rank 12. A repeated rank gives a step of zero and fails. Example: ranks 9, 10, 11 pass; 10,
    /// 11, 12 fail.
    /// </summary>
    public bool isSanhTang(Dictionary<int, GameObject> mapCard)
    {
        if (mapCard.Count >= 3)
        {
            List<int> list = sortCardMapToList(mapCard);
            for (int i = 0; i <= list.Count - 2; i++)
            {
                int rank1 = CardUtils.Instance.getRankCard(list[i]);
                int rank2 = CardUtils.Instance.getRankCard(list[i + 1]);
                if (rank2 - rank1 != 1)
                {
                    return false;
                }
                // Rank 12 is rejected wherever it sits, because both cards of every step are
                // checked.
                if (rank1 == 12 || rank2 == 12)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Produces the same ascending rank-then-type order as convertListSort.
    /// </summary>
    private List<int> sortCardMapToList(Dictionary<int, GameObject> mapCard)
    {
        List<int> listCardSort = new List<int>(mapCard.Keys);
        for (int i = 0; i < listCardSort.Count - 1; i++)
        {
            for (int j = i + 1; j < listCardSort.Count; j++)
            {
                bool needSwap = false;
                int rank1 = CardUtils.Instance.getRankCard(listCardSort[i]);
                int type1 = CardUtils.Instance.getTypeCard(listCardSort[i]);
                int rank2 = CardUtils.Instance.getRankCard(listCardSort[j]);
                int type2 = CardUtils.Instance.getTypeCard(listCardSort[j]);
                if (rank1 > rank2)
                {
                    needSwap = true;
                }
                else if (rank1 == rank2)
                {
                    if (type1 > type2)
                    {
                        needSwap = true;
                    }
                }
                if (needSwap)
                {
                    int index = listCardSort[i];
                    listCardSort[i] = listCardSort[j];
                    listCardSort[j] = index;
                }
            }
        }
        return listCardSort;
    }

    /// <summary>
    /// True only for exactly three cards of one rank.
    /// </summary>
    private bool is3CardSampleRank(Dictionary<int, GameObject> mapCard)
    {
        if (mapCard.Count == 3)
        {
            List<int> list = convertListSort(mapCard);
            int rank1 = CardUtils.Instance.getRankCard(list[0]);
            int rank2 = CardUtils.Instance.getRankCard(list[1]);
            int rank3 = CardUtils.Instance.getRankCard(list[2]);
            if (rank1 == rank2 && rank1 == rank3)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the seat that leads. A seat already flagged isPlayFirst takes it, checked in order 0
    /// to 3. Otherwise the first deck goes to whoever holds card index 0, and later decks go to the
    /// first entry of the previous deck's queueWin. Seat 0 is the default when no seat holds card
    /// index 0.
    /// </summary>
    public int getUserPlayFirst(PlayerController player, AIController player1, AIController player2, AIController player3)
    {
        int indexPlayFirst = Contants.player0;
        if (!player.isPlayFirst && !player1.isPlayFirst && !player2.isPlayFirst && !player3.isPlayFirst)
        {
            if (HistoryDeck.Instance.getIndexDeck() == 1)
            {
                //=> day la van dau tien, user win choi truoc neu chua bat dau van thi user 0
                int indexCardLowest = 0;
                // The four checks are not exclusive; if more than one were true, the last seat
                // checked would be chosen.
                if (player.GetComponent<CardStack>().isContaintCardIndex(indexCardLowest))
                {
                    indexPlayFirst = Contants.player0;
                }
                if (player1.GetComponent<CardStack>().isContaintCardIndex(indexCardLowest))
                {
                    indexPlayFirst = Contants.player1;
                }
                if (player2.GetComponent<CardStack>().isContaintCardIndex(indexCardLowest))
                {
                    indexPlayFirst = Contants.player2;
                }
                if (player3.GetComponent<CardStack>().isContaintCardIndex(indexCardLowest))
                {
                    indexPlayFirst = Contants.player3;
                }
            }
            else
            {
                // queueWin must hold at least one entry here, or the indexer throws.
                indexPlayFirst = HistoryDeck.Instance.getLastDeck().queueWin[0];
            }
        }
        else
        {
            if (player.isPlayFirst)
            {
                indexPlayFirst = Contants.player0;
            }
            else if (player1.isPlayFirst)
            {
                indexPlayFirst = Contants.player1;
            }
            else if (player2.isPlayFirst)
            {
                indexPlayFirst = Contants.player2;
            }
            else if (player3.isPlayFirst)
            {
                indexPlayFirst = Contants.player3;
            }
        }

        return indexPlayFirst;
    }

    /// <summary>
    /// Starting from the seat after userWin, returns the first seat that still holds cards; passes
    /// are not considered here. If every other seat is out, the search wraps back to userWin
    /// itself. With no cards left anywhere, it returns the seat after userWin without searching.
    /// </summary>
    public int getPlayerHuongXai(int userWin, CardStackView player, CardStackView player1, CardStackView player2, CardStackView player3)
    {
        bool ishuong = false;
        int currentPlayer = nextIntPlayer(userWin);
        int total = getTotalUserOnDeck(player, player1, player2, player3);
        // The loop below has no other exit, so the total>0 check is what ensures it reaches a seat
        // with cards within four steps.
        if (total > 0)
        {
            while (!ishuong)
            {
                // The cases assume seats numbered 0 to 3, matching the wrap-around in
                // nextIntPlayer.
                switch (currentPlayer)
                {
                    case Contants.player0:
                        {
                            bool isOut = isPlayerEndRound(player);
                            if (isOut)
                            {
                                currentPlayer = nextIntPlayer(currentPlayer);
                            }
                            else
                            {
                                ishuong = true;
                            }
                            break;
                        }
                    case Contants.player1:
                        {
                            bool isOut = isPlayerEndRound(player1);
                            if (isOut)
                            {
                                currentPlayer = nextIntPlayer(currentPlayer);
                            }
                            else
                            {
                                ishuong = true;
                            }
                            break;
                        }
                    case Contants.player2:
                        {
                            bool isOut = isPlayerEndRound(player2);
                            if (isOut)
                            {
                                currentPlayer = nextIntPlayer(currentPlayer);
                            }
                            else
                            {
                                ishuong = true;
                            }
                            break;
                        }
                    case Contants.player3:
                        {
                            bool isOut = isPlayerEndRound(player3);
                            if (isOut)
                            {
                                currentPlayer = nextIntPlayer(currentPlayer);
                            }
                            else
                            {
                                ishuong = true;
                            }
                            break;
                        }
                }
            }
        }

        return currentPlayer;
    }

    /// <summary>
    /// Returns the next seat after currentPlayer that still holds cards and has not passed. The
    /// search is capped, and the result is never currentPlayer itself.
    /// </summary>
    public int getNextPlayer(int currentPlayer, CardStackView player, CardStackView player1, CardStackView player2, CardStackView player3)
    {
        bool ishuong = false;
        int currentOld = currentPlayer;
        currentPlayer = nextIntPlayer(currentPlayer);
        int total = getTotalUserOnDeck(player, player1, player2, player3);
        if (total > 0)
        {
            // count caps the search at eight steps, because when every seat has passed or is out,
            // no case sets ishuong. After eight skips the scan is back on the seat after
            // currentPlayer, and that seat is returned.
            int count = 0;
            while (!ishuong)
            {
                count++;
                if (count > 8)
                {
                    break;
                }
                switch (currentPlayer)
                {
                    case Contants.player0:
                        {
                            bool isOut = isPlayerEndRound(player);
                            if (isOut || player.isPass)
                            {
                                currentPlayer = nextIntPlayer(currentPlayer);
                            }
                            else
                            {
                                ishuong = true;
                            }
                            break;
                        }
                    case Contants.player1:
                        {
                            bool isOut = isPlayerEndRound(player1);
                            if (isOut || player1.isPass)
                            {
                                currentPlayer = nextIntPlayer(currentPlayer);
                            }
                            else
                            {
                                ishuong = true;
                            }
                            break;
                        }
                    case Contants.player2:
                        {
                            bool isOut = isPlayerEndRound(player2);
                            if (isOut || player2.isPass)
                            {
                                currentPlayer = nextIntPlayer(currentPlayer);
                            }
                            else
                            {
                                ishuong = true;
                            }
                            break;
                        }
                    case Contants.player3:
                        {
                            bool isOut = isPlayerEndRound(player3);
                            if (isOut || player3.isPass)
                            {
                                currentPlayer = nextIntPlayer(currentPlayer);
                            }
                            else
                            {
                                ishuong = true;
                            }
                            break;
                        }
                }
            }
        }

        // If the scan lands on the starting seat, the seat after it is returned instead. Example:
        // currentPlayer 2 with seats 3, 0 and 1 out or passed ends the scan at 2, so 3 is
        // returned.
        if (currentPlayer == currentOld)
        {
            currentPlayer = nextIntPlayer(currentPlayer);
        }
        return currentPlayer;
    }

    /// <summary>
    /// Tells whether mapCard holds a combination that can break the trash. A run of four pairs
    /// answers a single or pair of rank 12, four of a kind, or three consecutive pairs. Four
    /// consecutive pairs need a higher four-pair run. Trash sizes other than 1, 2, 4, 6 and 8
    /// always give false.
    /// </summary>
    public bool isCanBreak(Dictionary<int, GameObject> mapTrash, Dictionary<int, GameObject> mapCard)
    {
        if (mapTrash.Count == 1)
        {

            int rank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(mapTrash, 0));
            if (rank == 12)
            {
                if (isHave4DoiThong(mapCard))
                {
                    return true;
                }
            }
        }
        else if (mapTrash.Count == 2)
        {
            if (isDoiHeo(mapTrash))
            {
                if (isHave4DoiThong(mapCard))
                {
                    return true;
                }
            }
        }
        else if (mapTrash.Count == 4)
        {
            if (isTuQuy(mapTrash))
            {
                if (isHave4DoiThong(mapCard))
                {
                    return true;
                }
            }
        }
        else if (mapTrash.Count == 6)
        {
            if (isDoiThong(mapTrash) == 3)
            {
                if (isHave4DoiThong(mapCard))
                {
                    return true;
                }
            }
        }
        else if (mapTrash.Count == 8)
        {
            if (isDoiThong(mapTrash) == 4)
            {
                if (isHave4DoiThongLonHon(mapTrash, mapCard))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when mapCard contains four consecutive pairs whose highest card beats the highest trash
    /// card by UtilsGame.compare2CardByIndex. The trash must itself be a four-pair run, and the
    /// hand needs at least eight cards.
    /// </summary>
    private bool isHave4DoiThongLonHon(Dictionary<int, GameObject> mapCardTrash, Dictionary<int, GameObject> mapCard)
    {
        int doiThongTrash = Instance.isDoiThong(mapCardTrash);
        if (doiThongTrash == 4 && mapCard.Count >= doiThongTrash * 2)
        {
            Dictionary<int, ModelCardGroup> modelGroups = CardUtils.Instance.convertGroupCardSort(mapCard);
            List<List<int>> listGroup = new List<List<int>>();

            // Collects every run of four or more consecutive group keys with two or more cards
            // each, starting from every position, so overlapping runs are kept. Example: keys 3 to
            // 7 give runs starting at 3 and at 4.
            for (int i = 0; i < modelGroups.Count - 1; i++)
            {
                List<int> listCardOfGroup = new List<int>();
                int indexCardInGroup = UtilsGame.getIndexCardByIndex(modelGroups, i);
                if (modelGroups[indexCardInGroup].countCard >= 2)
                {
                    listCardOfGroup.Add(indexCardInGroup);
                    for (int j = i + 1; j < modelGroups.Count; j++)
                    {
                        int index = UtilsGame.getIndexCardByIndex(modelGroups, j);

                        if (modelGroups[index].countCard >= 2)
                        {
                            if (index - listCardOfGroup[listCardOfGroup.Count - 1] == 1)
                            {
                                listCardOfGroup.Add(index);
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                if (listCardOfGroup.Count >= 4)
                {
                    listGroup.Add(listCardOfGroup);
                }
            }
            if (listGroup.Count > 0)
            {
                Dictionary<int, GameObject> mapCards = new Dictionary<int, GameObject>();
                bool isHaveMax = false;
                for (int i = 0; i < listGroup.Count; i++)
                {
                    mapCards.Clear();
                    // The groups are rebuilt from mapCard for every run, so each run starts from
                    // complete groups regardless of what getCardMinAndRemove took for an earlier
                    // run.
                    modelGroups = CardUtils.Instance.convertGroupCardSort(mapCard);
                    List<int> group = listGroup[i];
                    if (group.Count >= doiThongTrash)
                    {
                        foreach (int rank in group)
                        {
                            if (modelGroups.ContainsKey(rank))
                            {
                                // Two cards are drawn from each group of the run through
                                // getCardMinAndRemove, and their card indices become keys of the
                                // candidate map.
                                GameObject item1 = modelGroups[rank].getCardMinAndRemove();

                                int index1 = item1.GetComponent<CardModel>().cardIndex;
                                GameObject item2 = modelGroups[rank].getCardMinAndRemove();
                                int index2 = item2.GetComponent<CardModel>().cardIndex;
                                mapCards.Add(index1, item1);
                                mapCards.Add(index2, item2);
                                // The check fires only when exactly eight cards have been
                                // collected, so only the first four groups of a run are compared.
                                // Higher windows are covered by the runs that start at later keys.
                                if (mapCards.Count == doiThongTrash * 2)
                                {
                                    int indexLon = getMaxCard(mapCards);
                                    int indexTrashLon = getMaxCard(mapCardTrash);
                                    if (UtilsGame.compare2CardByIndex(indexLon, indexTrashLon) > 0)
                                    {
                                        isHaveMax = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (isHaveMax)
                        {
                            break;
                        }
                    }
                }
                // The search stops at the first run whose top card wins.
                if (isHaveMax && mapCards.Count > 0)
                {
                    return true;
                }
            }

        }
        return false;
    }

    /// <summary>
    /// True when the hand has at least eight cards and a run of four or more consecutive group
    /// keys, each holding two or more cards. Unlike isDoiThong, groups of three or four cards count
    /// here.
    /// </summary>
    private bool isHave4DoiThong(Dictionary<int, GameObject> mapCard)
    {
        bool isHave4 = false;
        if (mapCard.Count >= 8)
        {
            Dictionary<int, ModelCardGroup> modelGroups = CardUtils.Instance.convertGroupCardSort(mapCard);
            List<List<int>> listGroup = new List<List<int>>();

            for (int i = 0; i < modelGroups.Count - 1; i++)
            {
                List<int> listCardOfGroup = new List<int>();
                int indexCardInGroup = UtilsGame.getIndexCardByIndex(modelGroups, i);
                if (modelGroups[indexCardInGroup].countCard >= 2)
                {
                    listCardOfGroup.Add(indexCardInGroup);
                    for (int j = i + 1; j < modelGroups.Count; j++)
                    {
                        int index = UtilsGame.getIndexCardByIndex(modelGroups, j);

                        if (modelGroups[index].countCard >= 2)
                        {
                            if (index - listCardOfGroup[listCardOfGroup.Count - 1] == 1)
                            {
                                listCardOfGroup.Add(index);
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (listCardOfGroup.Count >= 4)
                    {
                        listGroup.Add(listCardOfGroup);
                    }
                }
            }
            if (listGroup.Count > 0)
            {
                isHave4 = true;
            }
        }
        return isHave4;
    }
    /// <summary>
    /// Counts the seats that still hold cards.
    /// </summary>
    private int getTotalUserOnDeck(CardStackView player, CardStackView player1, CardStackView player2, CardStackView player3)
    {
        int total = 0;
        if (player.mapCards.Count > 0)
        {
            total++;
        }
        if (player1.mapCards.Count > 0)
        {
            total++;
        }
        if (player2.mapCards.Count > 0)
        {
            total++;
        }
        if (player3.mapCards.Count > 0)
        {
            total++;
        }

        return total;
    }

    /// <summary>
    /// Moves to the next seat, wrapping from 3 back to 0.
    /// </summary>
    private int nextIntPlayer(int index)
    {
        index++;
        if (index == 4)
        {
            index = 0;
        }
        return index;
    }
    /// <summary>
    /// A seat counts as out once it holds no cards.
    /// </summary>
    private bool isPlayerEndRound(CardStackView player)
    {
        if (player.mapCards.Count == 0)
        {
            return true;
        }
        return false;
    }
}
