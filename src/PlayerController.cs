/*
 * Drives the local player's hand, held in the CardStackView on the same object. While
 * isAlowTouchGame is set, a press picks the topmost hand card under the pointer and toggles its
 * selection, raising or lowering it. onFightCard asks RuleGameUtils whether the selection may be
 * played. It then moves the cards to trash positions, removes them from the hand, passes them to
 * the trash and records the play in the current HistoryDeck entry. While isDrag is set, a drag
 * path reorders cards.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CardStackView))]
public class PlayerController : MonoBehaviour
{
    public Swipe swipeController;
    CardStackView cardListComponent;

    /// <summary>
    /// onSortDrag runs each frame while isDrag is true and needs cardSelectDrag to be set;
    /// processOnUp resets both.
    /// </summary>
    bool isDrag;
    CardModel cardSelectDrag;

    public GameObject Trash;

    /// <summary>
    /// Set by onFightCard after a successful play and cleared by Reset.
    /// </summary>
    public bool isPlayerFight;
    /// <summary>
    /// Gates all input handling in Update.
    /// </summary>
    public bool isAlowTouchGame;

    /// <summary>
    /// World-space lift of a selected card, applied again when a dragged card snaps back.
    /// </summary>
    public float offsetSelectedY = 0.5f;
    public bool isPlayFirst = true;
    void Start()
    {
        cardListComponent = GetComponent<CardStackView>();
    }

    private void Update()
    {
        if (isAlowTouchGame)
        {
            if (Input.GetMouseButtonDown(0))
            {
                processOnDown(Input.mousePosition);
            }

            if (Input.touches.Length > 0)
            {
                // A touch start counts only when more than two frame times have passed since that
                // touch last changed; a touch end finishes any drag.
                if (Input.touches[0].phase == TouchPhase.Began && Input.touches[0].deltaTime > Time.deltaTime * 2)
                {
                    processOnDown(Input.touches[0].position);
                }
                else if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    processOnUp();
                }
            }

            if (isDrag)
            {
                onSortDrag();
            }
        }
    }

    /// <summary>
    /// On release a dragged card returns to the slot for its cardIndexLocal, still raised if it is
    /// selected. Drag state is cleared even when nothing was dragged.
    /// </summary>
    void processOnUp()
    {
        if (isDrag)
        {
            Vector3 posNew = cardListComponent.getPosWithindex(cardSelectDrag.cardIndexLocal);
            if (cardSelectDrag.isSelected)
            {
                posNew.y += offsetSelectedY;
            }
            cardListComponent.mapCards[cardSelectDrag.cardIndex].transform.position = posNew;
        }
        isDrag = false;
        if (cardSelectDrag != null)
        {
            cardSelectDrag.setIsMoving(false);
            cardSelectDrag = null;
        }
    }

    void processOnDown(Vector3 touchPos)
    {
        getCardSelect(touchPos);
    }

    /// <summary>
    /// When totalUserOnDeck is 1 and cards remain, every hand card not yet selected is selected and
    /// true is returned; otherwise nothing changes.
    /// </summary>
    public bool userEndRound(int totalUserOnDeck)
    {
        if (totalUserOnDeck == 1 && cardListComponent.mapCards.Count > 0)
        {
            foreach (int tempKey in cardListComponent.mapCards.Keys)
            {
                if (!cardListComponent.mapSelectCards.ContainsKey(tempKey))
                    cardListComponent.addCardSelect(tempKey, cardListComponent.mapCards[tempKey]);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing with an empty selection or when RuleGameUtils rejects it; a HistoryDeck entry
    /// must exist before a play.
    /// </summary>
    public void onFightCard(int totalUserOnDeck)
    {
        if (cardListComponent.mapSelectCards.Count > 0)
        {
            TrashController trashController = Trash.GetComponent<TrashController>();
            if (RuleGameUtils.Instance.isPlayerCanFight(cardListComponent, trashController, totalUserOnDeck))
            {
                List<Vector3> posDesTrash = Trash.GetComponent<TrashController>().getPostionDesTrash(cardListComponent.mapSelectCards.Count);
                Dictionary<int, GameObject> mapAddToTrash = new Dictionary<int, GameObject>();
                int indexPos = 0;
                // Cards go in listSelectCardSort order, so the i-th selected card gets the i-th
                // trash position. E.g. three cards land at -cardOffset, 0 and +cardOffset from the
                // trash centre.
                foreach (int tempkey in cardListComponent.listSelectCardSort)
                {
                    Vector3 posCardMove = posDesTrash[indexPos];
                    // The GameObject is read before RemoveCard so it can still be passed to the
                    // trash.
                    GameObject cardMove = cardListComponent.mapSelectCards[tempkey];
                    cardListComponent.mapSelectCards[tempkey].GetComponent<CardMove>().moveCardAndRotationAndScale(posCardMove, trashController.scaleCard);
                    cardListComponent.RemoveCard(tempkey);

                    mapAddToTrash.Add(tempkey, cardMove);
                    indexPos++;
                }

                // addCardToTrash empties mapAddToTrash after copying it.
                Trash.GetComponent<TrashController>().addCardToTrash(mapAddToTrash);

                cardListComponent.mapSelectCards.Clear();
                cardListComponent.listSelectCardSort.Clear();
                cardListComponent.reView();
                // An emptied hand queues player0 in the current deck's queueWin before the hit is
                // counted.
                if (cardListComponent.mapCards.Count == 0)
                {
                    HistoryDeck.Instance.getCurrentDeck().queueWin.Add(Contants.player0);
                }
                HistoryDeck.Instance.getCurrentDeck().countHit++;
                isPlayerFight = true;
            }
        }
    }
    void onSortDrag()
    {
        Vector3 posDefault = cardListComponent.mapCards[cardSelectDrag.cardIndex].transform.position;
        // Subtracts the grab offset from the pointer and converts to world space, then keeps the
        // card's own y and z so it slides only horizontally.
        Vector3 posNew = new Vector3(Input.mousePosition.x - cardSelectDrag.getPosXDrag(), Input.mousePosition.y - cardSelectDrag.getPosYDrag(), cardSelectDrag.getDistDrag().z);
        Vector3 posWordl = Camera.main.ScreenToWorldPoint(posNew);
        posWordl.z = posDefault.z;
        posWordl.y = posDefault.y;
        GameObject cardLeft = null;
        GameObject cardRight = null;

        // Neighbours come from listCardsSort around cardIndexLocal; the first card has only a
        // right neighbour and the last only a left one.
        if (cardListComponent.mapCards.Count > 1)
        {
            if (cardSelectDrag.cardIndexLocal == 0)
            {
                cardRight = cardListComponent.mapCards[cardListComponent.listCardsSort[1]];
            }
            else if (cardSelectDrag.cardIndexLocal == cardListComponent.listCardsSort.Count - 1)
            {
                cardLeft = cardListComponent.mapCards[cardListComponent.listCardsSort[cardListComponent.listCardsSort.Count - 2]];
            }
            else
            {
                cardLeft = cardListComponent.mapCards[cardListComponent.listCardsSort[cardSelectDrag.cardIndexLocal - 1]];
                cardRight = cardListComponent.mapCards[cardListComponent.listCardsSort[cardSelectDrag.cardIndexLocal + 1]];
            }
        }

        // Passing a neighbour's x swaps the two cards' order through changeSortCard before the
        // card moves to the pointer.
        if (cardLeft != null)
        {
            float posx = cardLeft.transform.position.x;
            if (posWordl.x <= posx)
            {
                cardListComponent.changeSortCard(cardLeft, cardListComponent.mapCards[cardSelectDrag.cardIndex], offsetSelectedY);
            }
        }

        if (cardRight != null)
        {
            float posx = cardRight.transform.position.x;
            if (posWordl.x >= posx)
            {
                cardListComponent.changeSortCard(cardRight, cardListComponent.mapCards[cardSelectDrag.cardIndex], offsetSelectedY);
            }
        }
        cardListComponent.mapCards[cardSelectDrag.cardIndex].transform.position = posWordl;
    }

    CardModel getCardSelect(Vector3 positionClick)
    {
        CardModel cardSelect = null;
        Vector2 worldPoint = Camera.main.ScreenToWorldPoint(positionClick);
        // At most 13 colliders under the point are examined.
        Collider2D[] results = new Collider2D[13];
        var count = Physics2D.OverlapPointNonAlloc(worldPoint, results);
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                CardModel cardModel = results[i].GetComponent<CardModel>();
                if (cardListComponent.mapCards.ContainsKey(cardModel.cardIndex))
                {
                    if (cardSelect == null)
                    {
                        cardSelect = cardModel;
                    }
                    else
                    {
                        // Among hits that belong to this hand, the one with the highest
                        // cardIndexLocal wins.
                        if (cardModel.cardIndexLocal > cardSelect.cardIndexLocal)
                        {
                            cardSelect = cardModel;
                        }
                    }
                }
            }

            if (cardSelect != null)
            {
                // Toggles selection. The card's position in mapCards, found by
                // UtilsGame.getIndexOfKey, is passed to PositionCardUtils to get either the raised
                // or the resting spot.
                if (!cardListComponent.mapSelectCards.ContainsKey(cardSelect.cardIndex))
                {
                    cardListComponent.addCardSelect(cardSelect.cardIndex, cardListComponent.mapCards[cardSelect.cardIndex]);
                    int temIndexSelect = UtilsGame.getIndexOfKey(cardListComponent.mapCards, cardSelect.cardIndex);
                    Vector3 posSelect = PositionCardUtils.Instance.getPosSelectByIndexAndTotalCard(temIndexSelect, cardListComponent.mapCards.Count, cardListComponent.posIndexView);
                    cardListComponent.mapCards[cardSelect.cardIndex].transform.position = posSelect;
                }
                else
                {
                    cardListComponent.removeCardSelect(cardSelect.cardIndex);
                    int temIndexSelect = UtilsGame.getIndexOfKey(cardListComponent.mapCards, cardSelect.cardIndex);
                    Vector3 posnotSelect = PositionCardUtils.Instance.getPosByIndexAndTotalCard(temIndexSelect, cardListComponent.mapCards.Count, cardListComponent.posIndexView);
                    cardListComponent.mapCards[cardSelect.cardIndex].transform.position = posnotSelect;
                }
            }
        }
        return cardSelect;
    }

    /// <summary>
    /// True once the hand holds no cards.
    /// </summary>
    public bool isUserWin()
    {
        if (cardListComponent.mapCards.Count == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears only the flags; the hand and selection are untouched.
    /// </summary>
    public void Reset()
    {
        isPlayerFight = false;
        isAlowTouchGame = false;
    }
}
