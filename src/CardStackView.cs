/*
 * Keeps one GameObject per card of the CardStack on the same object, and lays those objects out on
 * screen. Start builds the collections and creates views through ShowCards and AddCard. Update
 * rebuilds when the deck's count changes, and the CardRemoved handler destroys the views of
 * removed cards. sortCard and changeSortCard rewrite listCardsSort and re-add mapCards in that
 * order, so list position, sortingOrder and each CardModel's cardIndexLocal agree. Selected cards
 * live in a separate map and list kept in rank order. Non-user stacks also show pass, habai and
 * loading animations above the stack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start reads the deck with GetComponent, so this attribute makes sure a CardStack is present.
/// </summary>
[RequireComponent(typeof(CardStack))]
public class CardStackView : MonoBehaviour {

	/// <summary>
	/// Contains the card deck represented by this view
	/// </summary>
	private CardStack deck;

	/// <summary>
	/// Contains the cards in the view by their cardIndex
	/// </summary>
	public Dictionary<int, GameObject> mapCards;
	/// <summary>
	/// Selected card objects keyed by card index; Add throws on a duplicate key.
	/// </summary>
	public Dictionary<int, GameObject> mapSelectCards;
	/// <summary>
	/// Keys of mapSelectCards, ordered by sortCardSelect ascending by rank, then by type.
	/// </summary>
	public List<int> listSelectCardSort;
	/// <summary>
	/// Card indices in display order; after sortCard or changeSortCard, entry i has sortingOrder i
	/// and cardIndexLocal i.
	/// </summary>
	public List<int> listCardsSort;
	/// <summary>
	/// Contains the last card count in the deck
	/// </summary>
	private int lastCount;

	/// <summary>
	/// describe position start bai
	/// </summary>
	public Vector3 start;

	/// <summary>
	/// Applied as localScale to every card created by AddCard.
	/// </summary>
	public Vector3 localScaleCard;

	/// <summary>
	/// Distance between neighbouring cards in the non-user layout and in getPosWithindex.
	/// </summary>
	public float cardOffset;

	/// <summary>
	/// AddCard passes the negation of this to ToggleFace.
	/// </summary>
	public bool faceUp;

	/// <summary>
	/// When set, AddCard gives earlier cards higher sortingOrder (51 - positionalIndex).
	/// </summary>
	public bool isLayerUp;

	/// <summary>
	/// Z rotation given to each new card; when its absolute value is 90, non-user cards spread
	/// along y instead of x.
	/// </summary>
	public float rotaValue;

	/// <summary>
	/// User stacks use PositionCardUtils slots for layout and show no pass or habai icons.
	/// </summary>
	public bool  isUser;

	public float gocCardOffset;
	public float alphaCardOffset;

	/// <summary>
	/// Passed to PositionCardUtils to pick which seat's slots to use.
	/// </summary>
	public int posIndexView;

	/// <summary>
	/// Polled by Update to create or destroy the loading animation.
	/// </summary>
	public bool isActiveLoading;

	public GameObject cardPrefab;

	public GameObject loadingPrefab;
	GameObject loadingAni;

	public GameObject boluotPrefab;
	GameObject boluotAnimation;

	public GameObject habaiPrefab;
	GameObject habaiAnimation;

	public bool isPass;

	public bool isInsertPlay;

	public bool isPass4DoiThong;

	public bool isWinWhile;

	/// <summary>
	/// When false, user cards are created with their renderers disabled; showSpriteCard only acts
	/// when true.
	/// </summary>
	public bool isShowSprite;

	public AvatarPlayer avatarController;

	/// <summary>
	/// The collections must exist before ShowCards, since AddCard writes into them. lastCount is
	/// taken afterwards so the first Update does not rebuild.
	/// </summary>
	void Start() {
		mapCards = new Dictionary<int, GameObject>();
		mapSelectCards = new Dictionary<int, GameObject>();
		listCardsSort = new List<int>();
		listSelectCardSort = new List<int>();
		deck = GetComponent<CardStack>();
        ShowCards();
        lastCount = deck.CardCount;
        deck.CardRemoved += deck_CardRemoved;
		isShowSprite = false;
    }

	/// <summary>
	/// Event handler for card removed events from the deck
	/// This let us know when a (non empty) deck has had a card removed
	/// Then we can remove the view for that card
	/// </summary>
	/// <param name="sender">object raising the event</param>
	/// <param name="e">event args including the card that has been removed</param>
	void deck_CardRemoved(object sender, CardRemovedEventArgs e) {
		// Indices that are no longer shown are ignored.
		if(mapCards.ContainsKey(e.CardIndex)) {
			Destroy(mapCards[e.CardIndex]);
			mapCards.Remove(e.CardIndex);
			listCardsSort.Remove(e.CardIndex);
		}
    }

    /// <summary>
    /// ShowCards skips indices already in mapCards, so a count change only creates views for new
    /// cards before re-sorting and re-laying out all of them.
    /// </summary>
    void Update() {
        // check if the card count has changed
        if(lastCount != deck.CardCount) {
            lastCount = deck.CardCount;
            ShowCards();
        }

		if(isActiveLoading) {
			if(loadingAni == null) {
				// The animation is only created once a card is shown; until then this is retried
				// every frame.
				if(mapCards.Count > 0) {
					var animation = Instantiate(loadingPrefab);
					animation.transform.position = transform.position;
					loadingAni = animation;
				}
			}
		} else {
			if(loadingAni != null) {
				Destroy(loadingAni);
				loadingAni = null;
			}
		}
	}

	/// <summary>
	/// Clears both status icons before starting the avatar countdown.
	/// </summary>
	public void onCountDown(float timeDelay) {
		if(habaiAnimation != null) {
			Destroy(habaiAnimation);
			habaiAnimation = null;
		}
		if(boluotAnimation != null) {
			Destroy(boluotAnimation);
			boluotAnimation = null;
		}
		avatarController.loadCountDownWithDeltatime(6f, timeDelay);
	}

	/// <summary>
	/// Pass and habai icons are exclusive: passing removes habai and shows boluot 3.1 up and 0.5
	/// right of the stack. Clearing the pass only removes boluot.
	/// </summary>
	public void setIsPass(bool Pass) {
		isPass = Pass;
		if(!isUser) {
			if(isPass) {
				if(habaiAnimation != null) {
					Destroy(habaiAnimation);
					habaiAnimation = null;
				}
				if(boluotAnimation == null) {
					var animation = Instantiate(boluotPrefab);
					Vector3 pos = this.transform.position;
					pos.y += 3.1f;
					pos.x += 0.5f;
					animation.transform.position = pos;
					boluotAnimation = animation;
				}
			} else {
				if(boluotAnimation != null) {
					Destroy(boluotAnimation);
					boluotAnimation = null;
				}
			}
		}
	}
	/// <summary>
	/// Removes both icons whatever isUser is.
	/// </summary>
	private void onDestroyStatusUser() {
		if(boluotAnimation != null) {
			Destroy(boluotAnimation);
			boluotAnimation = null;
		}
		if(habaiAnimation != null) {
			Destroy(habaiAnimation);
			habaiAnimation = null;
		}
	}
	/// <summary>
	/// Mirrors setIsPass: removes boluot and shows habai at the same offset, only for non-user
	/// stacks.
	/// </summary>
	public void showIconHabai() {
		if(!isUser) {
			if(boluotAnimation != null) {
				Destroy(boluotAnimation);
				boluotAnimation = null;
			}
			if(habaiAnimation == null) {
				var animation = Instantiate(habaiPrefab);
				Vector3 pos = this.transform.position;
				pos.y += 3.1f;
				pos.x += 0.5f;
				animation.transform.position = pos;
				habaiAnimation = animation;
			}
		}
	}
	public void RemoveCard(int cardIndex) {
		deck.Remove(cardIndex);
		mapCards.Remove(cardIndex);
		listCardsSort.Remove(cardIndex);
		// An emptied non-user stack also hides its own SpriteRenderer.
		if(mapCards.Count == 0 && !isUser) {
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if(r != null) {
				r.enabled = false;
			}
		}
	}

    /// <summary>
    /// Keys are copied first because removing from a Dictionary while enumerating its Keys throws.
    /// </summary>
    public void RemoveAllCard() {
		deck.RemoveAll();
		List<int> listValues = new List<int>(mapCards.Keys);
		foreach(int card in listValues) {
			Destroy(mapCards[card]);
			mapCards.Remove(card);
		}
		listCardsSort.Clear();
	}

	/// <summary>
	/// Method dung de doi thu tu layer cua la bai
	/// </summary>
	public void changeSortCard(GameObject cardModelMove, GameObject cardModelCurrent, float offsetSelectedY) {
		// A copy is needed because mapCards is cleared and refilled from it.
		Dictionary<int, GameObject> tempMap = new Dictionary<int, GameObject> (mapCards);
		listCardsSort = new List<int>(tempMap.Keys);
		// Both cardIndexLocal values must be valid indices into the rebuilt list.
		int posTemp = listCardsSort[cardModelMove.GetComponent<CardModel>().cardIndexLocal];
		listCardsSort [cardModelMove.GetComponent<CardModel> ().cardIndexLocal] = listCardsSort [cardModelCurrent.GetComponent<CardModel> ().cardIndexLocal];
		listCardsSort [cardModelCurrent.GetComponent<CardModel> ().cardIndexLocal] = posTemp;

		mapCards.Clear ();
		for (int i = 0; i < listCardsSort.Count; i++) {
			if(tempMap.ContainsKey(listCardsSort[i])) {
				GameObject cardElement = tempMap [listCardsSort[i]];
				SpriteRenderer imgSpriteRenderer = cardElement.GetComponent<SpriteRenderer>();
				imgSpriteRenderer.sortingOrder = i;
				CardModel model = cardElement.GetComponent<CardModel>();
				model.cardIndexLocal = i;
				mapCards.Add(listCardsSort[i], cardElement);
			}

		}
		Vector3 pos = getPosWithindex (cardModelMove.GetComponent<CardModel>().cardIndexLocal);
		// A selected card keeps its raised offset after the move.
		if (cardModelMove.GetComponent<CardModel> ().isSelected) {
			pos.y += offsetSelectedY;
		}
		cardModelMove.transform.position = pos;
	}

	/// <summary>
	/// Every index in listCardsSort must be a key of mapCards, or the lookup throws.
	/// </summary>
	public void reView() {
		canhGiuaLaBai();
		for(int j = 0; j < listCardsSort.Count; j ++) {
			int value = listCardsSort[j];
			mapCards[value].GetComponent<CardModel>().cardIndexLocal = j;
		}
	}

	/// <summary>
	/// Stacks all user cards on slot 0 with that slot's rotation and makes them visible.
	/// </summary>
	public void showSpriteCard() {
		if(isUser && isShowSprite) {
			Vector3 pos = PositionCardUtils.Instance.getPosByIndex(0, posIndexView);
			Vector3 pointDirection = PositionCardUtils.Instance.getRotaByIndex(0, posIndexView);
			foreach (int key in mapCards.Keys) {
				mapCards[key].transform.position = pos;
				mapCards[key].transform.rotation = new Quaternion();
				mapCards[key].transform.Rotate(pointDirection);
				SpriteRenderer r = mapCards[key].GetComponent<SpriteRenderer>();
				r.enabled = true;
			}
		}

	}

	/// <summary>
	/// Each user card's slot comes from its position among mapCards' keys, as returned by
	/// UtilsGame.getIndexOfKey, and the current card total.
	/// </summary>
	public void changeViewCard() {
		if(isUser) {
			foreach (int key in mapCards.Keys) {
				int indexLocal = UtilsGame.getIndexOfKey(mapCards, key);
				Vector3 pos = PositionCardUtils.Instance.getPosByIndexAndTotalCard(indexLocal,mapCards.Count, posIndexView);
				mapCards [key].transform.position = pos;
				Vector3 pointDirection = PositionCardUtils.Instance.getRotaByIndexAndTotalCard(indexLocal, mapCards.Count, posIndexView);
				mapCards[key].transform.rotation = new Quaternion();
				mapCards[key].transform.Rotate(pointDirection);
			}
		}
	}

	/// <summary>
	/// Sorts the card.
	/// </summary>
	public void sortCard() {
		Dictionary<int, GameObject> tempMap = new Dictionary<int, GameObject>(mapCards);
		listCardsSort = new List<int>(tempMap.Keys);
		for (int i = 0; i < listCardsSort.Count - 1; i++) {
			for(int j = i + 1; j < listCardsSort.Count; j ++) {
				bool needSwap = false;
				int rankI = CardUtils.Instance.getRankCard(listCardsSort[i]);
				int typeI = CardUtils.Instance.getTypeCard(listCardsSort[i]);
				int rankJ = CardUtils.Instance.getRankCard(listCardsSort[j]);
				int typeJ = CardUtils.Instance.getTypeCard(listCardsSort[j]);
				if(rankI > rankJ) {
					needSwap = true;
				} else if(rankI == rankJ) {
					if(typeI > typeJ) {
						needSwap = true;
					}
				}
				if(needSwap) {
					int temp  = listCardsSort[i];
					listCardsSort[i] = listCardsSort[j];
					listCardsSort[j] = temp;
				}
			}
		}
		mapCards.Clear();
		for (int itemIndex = 0; itemIndex < listCardsSort.Count; itemIndex++) {
			if(tempMap.ContainsKey(listCardsSort[itemIndex])) {
				GameObject cardElement = tempMap [listCardsSort[itemIndex]];
				SpriteRenderer imgSpriteRenderer = cardElement.GetComponent<SpriteRenderer>();
				imgSpriteRenderer.sortingOrder = itemIndex;
				CardModel model = cardElement.GetComponent<CardModel>();
				model.cardIndexLocal = itemIndex;
				mapCards.Add(listCardsSort[itemIndex], cardElement);
			}
		}
	}

	/// <summary>
	/// Keeps the selection list sorted after each insert.
	/// </summary>
	public void addCardSelect(int cardIndex, GameObject card) {
		mapSelectCards.Add(cardIndex, card);
		listSelectCardSort.Add(cardIndex);
		sortCardSelect();
	}

	/// <summary>
	/// Removing an index that is not selected changes nothing.
	/// </summary>
	public void removeCardSelect(int cardIndex) {
		mapSelectCards.Remove(cardIndex);
		listSelectCardSort.Remove(cardIndex);
		sortCardSelect();
	}
	/// <summary>
	/// Same ordering as sortCard; types are only looked up when ranks tie.
	/// </summary>
	public void sortCardSelect() {
		for (int i = 0; i < listSelectCardSort.Count - 1; i++) {
			for(int j = i + 1; j < listSelectCardSort.Count; j ++) {
				bool needSwap = false;
				int rankI = CardUtils.Instance.getRankCard(listSelectCardSort[i]);
				int rankJ = CardUtils.Instance.getRankCard(listSelectCardSort[j]);
				if(rankI > rankJ) {
					needSwap = true;
				} else if(rankI == rankJ) {
					int typeI = CardUtils.Instance.getTypeCard(listSelectCardSort[i]);
					int typeJ = CardUtils.Instance.getTypeCard(listSelectCardSort[j]);
					if(typeI > typeJ) {
						needSwap = true;
					}
				}
				if(needSwap) {
					int temp  = listSelectCardSort[i];
					listSelectCardSort[i] = listSelectCardSort[j];
					listSelectCardSort[j] = temp;
				}
			}
		}
	}

	/// <summary>
	/// positionalIndex counts every deck card, including ones already shown. sortCard then
	/// reassigns sortingOrder by sorted position.
	/// </summary>
	private void ShowCards() {
		int positionalIndex = 0;
		if(deck.HasCards) {
			foreach (int cardIndex in deck.GetCards()) {
				AddCard(cardIndex, positionalIndex);
				positionalIndex++;
			}
			sortCard();
			canhGiuaLaBai();
		}
	}

	//tu vi tri xac dinh vi tri quan bai
	public Vector3 getPosWithindex(int indexLocal) {
		Vector3 pos;
		pos = new Vector3();
		int count = mapCards.Count;
		int countleft = count/2;
		if(indexLocal < countleft) {
			int countRight = (countleft - indexLocal);
			float LocalCardOffset = cardOffset * countRight;
			Vector3 offset = new Vector3(LocalCardOffset, 0, 0);
			pos = start - offset;
		} else {
			int countRight = (indexLocal - countleft);
			float LocalCardOffset = cardOffset * countRight;
			Vector3 offset = new Vector3(LocalCardOffset, 0, 0);
			pos = start + offset;

		}
		return pos;
	}

	/// <summary>
	/// Positions cards in mapCards' enumeration order, which sortCard and changeSortCard set by
	/// re-adding entries.
	/// </summary>
	private void canhGiuaLaBai() {
			int count = mapCards.Count;
			int countleft = count/2;
			int positionIndexNow = 0;
			foreach (var it in mapCards.Keys) {
				GameObject cardElement = mapCards[it];
				if(isUser) {
					// Shifts slots so the middle card lands on slot 6: with 13 cards the slots are
					// 0..12, and with 5 cards (countleft 2) they are 4..8.
					int offsetIndex = 6 - countleft;
					int newindexView = positionIndexNow + offsetIndex;
					Vector3 pos = PositionCardUtils.Instance.getPosByIndex(newindexView, posIndexView);
					Vector3 pointDirection = PositionCardUtils.Instance.getRotaByIndex(newindexView, posIndexView);
					cardElement.transform.position = pos;
					cardElement.transform.eulerAngles = pointDirection;
				} else {
					if(positionIndexNow < countleft) {
						int countRight = (countleft - positionIndexNow);
						float LocalCardOffset = cardOffset * countRight;
						Vector3 offset = new Vector3(LocalCardOffset, 0, 0);
						// Side seats rotated by 90 spread their cards vertically.
						if(Mathf.Abs(rotaValue) == 90) {
							offset = new Vector3(0, LocalCardOffset, 0);
						}
						Vector3 pos = start - offset;
						cardElement.transform.position = pos;
					} else {
						int countRight = (positionIndexNow - countleft);
						float LocalCardOffset = cardOffset * countRight;
						Vector3 offset = new Vector3(LocalCardOffset, 0, 0);
						if(Mathf.Abs(rotaValue) == 90) {
							offset = new Vector3(0, LocalCardOffset, 0);
						}
						Vector3 pos = start + offset;
						cardElement.transform.position = pos;

					}
				}
				positionIndexNow ++;
			}
	}

	/// <summary>
	/// Add a card to the view
	/// </summary>
	/// <param name="cardIndex">the cards index in the deck</param>
	/// <param name="positionalIndex">where in the visible stack of cards this should go</param>
	private void AddCard(int cardIndex, int positionalIndex) {
		// if we already have this card nothing to do
		if(mapCards.ContainsKey(cardIndex)) {
			// Returning here lets ShowCards run repeatedly without duplicating views.
			return;
		}
		// create a new card object
		var card = Instantiate(cardPrefab);
		card.transform.Rotate(new Vector3 (0, 0, rotaValue));
		CardModel model = card.GetComponent<CardModel>();
		model.cardIndex = cardIndex;
		// normally the card is face down, but this can be toggled if needed
		model.ToggleFace(!faceUp);

		// how deep in the sorting order is this
		SpriteRenderer r = card.GetComponent<SpriteRenderer>();
		// position the card

		card.transform.localScale = localScaleCard;
		if(isLayerUp) {
			// 51 minus the index keeps values non-negative for up to 52 cards.
			r.sortingOrder = 51 - positionalIndex;
		} else {
			r.sortingOrder = positionalIndex;
		}

		// Cards start hidden, except on a user stack with isShowSprite set.
		if(!isUser) {
			r.enabled = false;
		} else {
			if(!isShowSprite) {
				r.enabled = false;
			}
		}

		// add the view to the map with the cardIndex as key
		mapCards.Add(cardIndex, card);
		listCardsSort.Add(cardIndex);

		// Each card's movement uses the deck's duration and speed settings.
		card.GetComponent<CardMove>().setConfig(deck.duration, deck.speedRotation, deck.speedMove);

	}

	/// <summary>
	/// Destroys all card views and clears selection and flags; the deck and any habai icon are left
	/// as they are.
	/// </summary>
	public void Reset() {
		setIsPass(false);
		isInsertPlay = false;
		isPass4DoiThong = false;
		isWinWhile = false;
		isShowSprite = false;
		foreach(GameObject card in mapCards.Values) Destroy(card);
		mapCards.Clear();
        mapSelectCards.Clear();
		listCardsSort.Clear();
		listSelectCardSort.Clear();

	}

	/// <summary>
	/// Clears per-round flags and both icons but keeps cards, isWinWhile and isShowSprite.
	/// </summary>
	public void ResetRound() {
		setIsPass(false);
		isInsertPlay = false;
		isPass4DoiThong = false;
        onDestroyStatusUser();
	}
}
