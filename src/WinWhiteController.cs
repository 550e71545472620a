/*
 * Plays a computer player's whole instant-win hand in one move. fightWinWhite tests the hand's
 * card keys against the rule checks in a fixed priority order. The first check that matches fills
 * the CardStackView selection, made up of mapSelectCards and listSelectCardSort, through
 * addCardSelect. fightListCardNotCheck then moves every selected card to the trash and records
 * this player in the current deck's win queue. Start must run before fightWinWhite, because it
 * looks up the CardStackView.
 */
using System.Collections.Generic;
using UnityEngine;

public class WinWhiteController : MonoBehaviour
{
    private CardStackView cardListComponent;
    public GameObject Trash;

    /// <summary>
    /// indexAI is the value added to the win queue when this player's cards are played.
    /// </summary>
    public int indexAI = 0;

    // Start is called before the first frame update
    void Start()
    {
        cardListComponent = this.GetComponent<CardStackView>();
    }

    public void fightWinWhite()
    {
        List<int> currentListCard =
            new List<int>(cardListComponent.mapCards.Keys);

        // Only the first matching rule is applied; if no rule matches, nothing is selected and the
        // final call does nothing.
        if (RuleGameUtils.Instance.isSanhDragon(currentListCard))
        {
            cardListComponent.mapSelectCards.Clear();
            cardListComponent.listSelectCardSort.Clear();

            // In this case every card in the hand is selected.
            foreach (int key in cardListComponent.mapCards.Keys)
            {
                cardListComponent.addCardSelect(key, cardListComponent.mapCards[key]);
            }
        } else if (RuleGameUtils.Instance.isDoiThongToiTrang(currentListCard) != null)
        {
            getDoiThongLonNhat();
        }
        else if (RuleGameUtils.Instance.isHaveTuQuyHeo(currentListCard))
        {
            getTuQuyHeo();
        }
        else if (RuleGameUtils.Instance.isHave6Doi(currentListCard))
        {
            get6Doi();
        }

        fightListCardNotCheck();
    }

    private void get6Doi()
    {
        Dictionary<int, ModelCardGroup> cardGroup = CardUtils.Instance.convertGroupCardSort(cardListComponent.mapCards);
        int num6Doi = 0;
        cardListComponent.mapSelectCards.Clear();
        cardListComponent.listSelectCardSort.Clear();

        foreach (int key in cardGroup.Keys)
        {
            // Each group with at least two cards gives its two lowest cards as one pair.
            if (cardGroup[key].countCard >= 2 && num6Doi <= 6)
            {
                GameObject card1 = cardGroup[key].getCardMinAndRemove();
                int cardIndex1 = card1.GetComponent<CardModel>().cardIndex;

                GameObject card2 = cardGroup[key].getCardMinAndRemove();
                int cardIndex2 = card2.GetComponent<CardModel>().cardIndex;

                cardListComponent.addCardSelect(cardIndex1, card1);
                cardListComponent.addCardSelect(cardIndex2, card2);

                num6Doi++;
            }
        }
    }

    private void getTuQuyHeo()
    {
        int indexCard1 = 12;
        int indexCard2 = 25;
        int indexCard3 = 38;
        int indexCard4 = 51;

        // The hand is selected only when all four fixed card keys are present; otherwise the
        // selection is left unchanged.
        if (cardListComponent.mapCards.ContainsKey(indexCard1) && cardListComponent.mapCards.ContainsKey(indexCard2)
            && cardListComponent.mapCards.ContainsKey(indexCard3) && cardListComponent.mapCards.ContainsKey(indexCard4))
        {
            cardListComponent.mapSelectCards.Clear();
            cardListComponent.listSelectCardSort.Clear();

            cardListComponent.addCardSelect(indexCard1, cardListComponent.mapCards[indexCard1]);
            cardListComponent.addCardSelect(indexCard2, cardListComponent.mapCards[indexCard2]);
            cardListComponent.addCardSelect(indexCard3, cardListComponent.mapCards[indexCard3]);
            cardListComponent.addCardSelect(indexCard4, cardListComponent.mapCards[indexCard4]);
        }
    }

    private void fightListCardNotCheck()
    {
        // An empty selection plays nothing and records no win.
        if (cardListComponent.mapSelectCards.Count > 0)
        {
            TrashController trash = Trash.GetComponent<TrashController>();
            // One target position is requested for each selected card, and the positions are used
            // in listSelectCardSort order.
            List<Vector3> postionDesTrash = trash.getPostionDesTrash(cardListComponent.mapSelectCards.Count);
            Dictionary<int, GameObject> newMapTrash = new Dictionary<int, GameObject>();
            int indexFight = 0;
            foreach (int keyCard in cardListComponent.listSelectCardSort)
            {
                Vector3 newPos = postionDesTrash[indexFight];
                // The card object is captured before RemoveCard, so it can still be passed to the
                // trash afterwards.
                GameObject cardObj = cardListComponent.mapSelectCards[keyCard];
                SpriteRenderer cardSpr = cardObj.GetComponent<SpriteRenderer>();
                cardSpr.enabled = true;
                cardListComponent.mapSelectCards[keyCard].GetComponent<CardModel>().ToggleFace(true);

                cardListComponent.mapSelectCards[keyCard].GetComponent<CardMove>().moveCardAndRotationAndScale(newPos, trash.scaleCard);
                cardListComponent.RemoveCard(keyCard);

                newMapTrash.Add(keyCard, cardObj);
                indexFight++;
            }

            Trash.GetComponent<TrashController>().addCardToTrash(newMapTrash);

            // The selection is cleared only after the cards have been handed to the trash.
            cardListComponent.mapSelectCards.Clear();
            cardListComponent.listSelectCardSort.Clear();
            HistoryDeck.Instance.getCurrentDeck().queueWin.Add(indexAI);
        }
    }

    private void getDoiThongLonNhat()
    {
        // Builds every run of at least five groups that each hold two or more cards and whose keys
        // rise by exactly 1. It then selects the two lowest cards from each group in the longest
        // runs.
        Dictionary<int, ModelCardGroup> convertMapCards = CardUtils.Instance.convertGroupCardSort(cardListComponent.mapCards);

        List<List<int>> listDoiThong = new List<List<int>>();
        int sizeMaxList = 0;
        // Each start position begins a new run; for example, keys 3–7 each holding pairs give a
        // run of five from key 3, while the run from key 4, which has only four groups, is
        // dropped.
        for (int i = 0; i < convertMapCards.Count - 1; i++)
        {
            List<int> arrDoiThong = new List<int>();
            int keyGroup1 = UtilsGame.getIndexCardByIndex(convertMapCards, i);
            if (convertMapCards[keyGroup1].countCard >= 2)
            {
                arrDoiThong.Add(keyGroup1);

                for (int j = i + 1; j < convertMapCards.Count; j++)
                {
                    int keyGroup2 = UtilsGame.getIndexCardByIndex(convertMapCards, j);
                    if (convertMapCards[keyGroup2].countCard >= 2)
                    {
                        // A gap in the keys or a group with fewer than two cards ends the run.
                        if (keyGroup2 - arrDoiThong[arrDoiThong.Count - 1] == 1)
                        {
                            arrDoiThong.Add(keyGroup2);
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

            if (arrDoiThong.Count >= 5)
            {
                if (arrDoiThong.Count > sizeMaxList)
                {
                    sizeMaxList = arrDoiThong.Count;
                }

                listDoiThong.Add(arrDoiThong);
            }
        }

        if (listDoiThong.Count > 0)
        {
            for (int i = 0; i < listDoiThong.Count; i++)
            {
                List<int> arrayGroup = listDoiThong[i];
                // Only runs whose length equals the longest one found are selected.
                if (arrayGroup.Count == sizeMaxList)
                {
                    foreach (int item in arrayGroup)
                    {
                        GameObject card1 = convertMapCards[item].getCardMinAndRemove();
                        int cardIndex1 = card1.GetComponent<CardModel>().cardIndex;

                        GameObject card2 = convertMapCards[item].getCardMinAndRemove();
                        int cardIndex2 = card2.GetComponent<CardModel>().cardIndex;

                        cardListComponent.addCardSelect(cardIndex1, card1);
                        cardListComponent.addCardSelect(cardIndex2, card2);
                    }
                }
            }
        }
    }
}
