/*
 * Chooses and plays cards for a computer-controlled hand that lives in a CardStackView on the same
 * GameObject. fightCard is the entry point. It calls processChoseCard, which empties the selection
 * and, depending on how many cards lie in the trash, runs one or more private search helpers.
 * fightCard then asks RuleGameUtils whether the selection may be played, and either moves the
 * cards into the trash or records a pass in the current HistoryDeck deck. The helpers hand their
 * results back only by writing into cardListComponent's mapSelectCards and listSelectCardSort, so
 * the order in which they run and whether they clear the selection first matter. Start must run
 * before fightCard, because it caches the hand component.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIController : MonoBehaviour
{

	/// <summary>
	/// Seat index of this hand. It is added to the current deck's queueWin and passed to
	/// DistributeCard.removeCardStack when the hand runs out of cards.
	/// </summary>
	public int indexAI;
	/// <summary>
	/// Cached in Start. Every helper reads mapCards from it and writes the chosen cards into its
	/// selection collections.
	/// </summary>
	CardStackView cardListComponent;
	/// <summary>
	/// Object carrying the TrashController. Its mapCards holds the cards currently played, and
	/// their count decides which search processChoseCard runs.
	/// </summary>
	public GameObject Trash;
	public GameObject audioManager;
	public bool isPlayFirst = false;

	private void Start()
	{
		// The hand component must be attached to this same GameObject. If it is missing,
		// GetComponent returns null and every later method fails.
		cardListComponent = GetComponent<CardStackView>();
	}

	/// <summary>
	/// Plays one turn. If processChoseCard selected cards and isPlayerCanFight accepts them, they
	/// are moved to the trash. If nothing was selected or the rules reject the selection, the hand
	/// is marked as passed and totalPassCurrent rises by one.
	/// </summary>
	public void fightCard(int totalPass, int totalUserOnDeck)
	{
		// Leaves its choice in mapSelectCards. An empty map means no helper found a candidate, and
		// the hand will pass.
		processChoseCard(totalUserOnDeck);

		if (cardListComponent.mapSelectCards.Count > 0)
		{
			TrashController trashController = Trash.GetComponent<TrashController>();
			if (RuleGameUtils.Instance.isPlayerCanFight(cardListComponent, trashController, totalUserOnDeck))
			{
				// Asks for one trash position per selected card. Entry i is used for the i-th card
				// of listSelectCardSort, so that list must be no longer than mapSelectCards.
				List<Vector3> posDesTrash = Trash.GetComponent<TrashController>().getPostionDesTrash(cardListComponent.mapSelectCards.Count);
				Dictionary<int, GameObject> cardDict = new Dictionary<int, GameObject>();
				int index = 0;
				// Walking the sorted selection sends the i-th card in sort order to the i-th trash
				// position.
				foreach (var item in cardListComponent.listSelectCardSort)
				{
					Vector3 desPos = posDesTrash[index];
					GameObject card = cardListComponent.mapSelectCards[item];
					SpriteRenderer sprite = card.GetComponent<SpriteRenderer>();
					// Makes the card visible and turns it face up before it animates toward the
					// trash with the trash's scale.
					sprite.enabled = true;
					cardListComponent.mapSelectCards[item].GetComponent<CardModel>().ToggleFace(true);
					cardListComponent.mapSelectCards[item].GetComponent<CardMove>().moveCardAndRotationAndScale(desPos, trashController.scaleCard);
					// The card is removed from the hand only after its object has been read into
					// card, so cardDict can still hand it to the trash.
					cardListComponent.RemoveCard(item);
					cardDict.Add(item, card);
					index++;
				}
				// The trash receives every played card in one call, keyed by card index.
				Trash.GetComponent<TrashController>().addCardToTrash(cardDict);
				// Empties the selection so the next turn starts clean, although processChoseCard
				// also clears it.
				cardListComponent.mapSelectCards.Clear();
				cardListComponent.listSelectCardSort.Clear();

				// An empty hand after a play means this seat has finished. Its index is added to
				// queueWin, so the order of entries follows the order in which hands emptied.
				if (cardListComponent.mapCards.Count == 0)
				{
					HistoryDeck.Instance.getCurrentDeck().queueWin.Add(indexAI);
					DistributeCard.Instance.removeCardStack(indexAI);
				}

				// countHit counts plays within the current deck. While it is 0 on deck index 1,
				// processChoseCard treats the lead as the opening play.
				HistoryDeck.Instance.getCurrentDeck().countHit++;
				audioManager.GetComponent<SoundCard>().soundTouchPassButton();

				cardListComponent.showIconHabai();
			}
			else
			{
				// Selection was rejected by the rules, so the hand passes instead of playing.
				cardListComponent.setIsPass(true);
				HistoryDeck.Instance.getCurrentDeck().totalPassCurrent += 1;
			}
		}
		else
		{
			// Same pass bookkeeping when no helper selected anything.
			cardListComponent.setIsPass(true);
			HistoryDeck.Instance.getCurrentDeck().totalPassCurrent += 1;
		}
	}

	/// <summary>
	/// True exactly when the hand holds no cards.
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
	/// Fills the selection according to how many cards are in the trash. With 0 cards it leads: it
	/// tries three lead searches in random order, then falls back to a single card. With 1 card it
	/// beats that card. With 2 it looks for a higher matching pair. With 3 or more it answers by
	/// the pattern found in the trash. With only one seat left it selects the whole hand.
	/// </summary>
	private void processChoseCard(int totalUserOnDeck)
	{
		TrashController trashController = Trash.GetComponent<TrashController>();
		// Every helper starts from an empty selection. Helpers such as getDoiLonHon and
		// getTuQuyLonHon only add cards, so they rely on this clear.
		cardListComponent.mapSelectCards.Clear();
		cardListComponent.listSelectCardSort.Clear();
		// When totalUserOnDeck is 1, every card in the hand is selected. Whether that is allowed
		// is left to isPlayerCanFight in fightCard.
		if (totalUserOnDeck == 1)
		{
			//DANH CHONG 1 KHI CON 1 NGUOI
			foreach (int key in cardListComponent.mapCards.Keys)
			{
				cardListComponent.addCardSelect(key, cardListComponent.mapCards[key]);
			}
		}
		else
		{
			// Computed once here. Cards in this list are avoided by the lead helpers and by the
			// single-card response.
			List<int> listCardKeep = getCardIndexKeepChatHeo();
			if (trashController.mapCards.Count == 0)
			{
				bool isFirstDeck = false;
				// True only on deck index 1 before any play has been counted. On that opening
				// play, the lead helpers accept only sets that start at or contain rank 0.
				if (HistoryDeck.Instance.getIndexDeck() == 1 && HistoryDeck.Instance.getCurrentDeck().countHit == 0)
				{
					isFirstDeck = true;
				}
				// Each value 0, 1 or 2 picks a search. The order of the returned list decides
				// which search is tried first, and the first one that selects cards ends the
				// method.
				List<int> listIndexRandom = AIUtils.Instance.getListIndexRandom(3);
				foreach (var item in listIndexRandom)
				{
					if (item == 0)
					{
						if (getSanh(isFirstDeck, listCardKeep))
						{
							return;
						}
					}
					else if (item == 1)
					{
						if (get3ConGiongNhauNhoNhat(isFirstDeck, listCardKeep))
						{
							return;
						}
					}
					else if (item == 2)
					{
						if (getDoiNhoNhat(isFirstDeck, listCardKeep))
						{
							return;
						}
					}
				}
				// Reached only when none of the randomly ordered searches selected anything, so a
				// single card is always chosen here.
				getCardNhoNhat(isFirstDeck, listCardKeep);
			}
			else if (trashController.mapCards.Count == 1)
			{
				// Rank of the card at position 0 of the trash, which is its only card in this
				// branch.
				int rank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trashController.mapCards, 0));
				// Rank 12 in the trash gets special handling: larger card groups are tried before
				// a single higher card.
				if (rank == 12)
				{
					// When isInsertPlay is set, only a run of four consecutive pair ranks is
					// tried. The flag is reset whether or not one was found.
					if (cardListComponent.isInsertPlay)
					{
						getDoiThongNhoNhat(4);
						cardListComponent.isInsertPlay = false;
					}
					else
					{

						// Tried in order: a rank held four times, then three consecutive pair
						// ranks, then four. Each one returns as soon as it selects cards.
						if (getTuQuyNhoNhat())
						{
							return;
						}
						if (getDoiThongNhoNhat(3))
						{
							return;
						}
						if (getDoiThongNhoNhat(4))
						{
							return;
						}
						// Selects the first card in listCardsSort that compare2CardByIndex ranks
						// above the trash card.
						for (int i = 0; i < cardListComponent.listCardsSort.Count; i++)
						{
							int indexCard = cardListComponent.listCardsSort[i];
							int indexCardTrash = UtilsGame.getIndexCardByIndex(trashController.mapCards, 0);
							int comapre = UtilsGame.compare2CardByIndex(indexCard, indexCardTrash);
							if (comapre > 0)
							{
								cardListComponent.addCardSelect(indexCard, cardListComponent.mapCards[indexCard]);
								return;
							}
						}
					}

				}
				else
				{
					for (int i = 0; i < cardListComponent.listCardsSort.Count; i++)
					{
						int indexCard = cardListComponent.listCardsSort[i];
						int indexCardTrash = UtilsGame.getIndexCardByIndex(trashController.mapCards, 0);
						int comapre = UtilsGame.compare2CardByIndex(indexCard, indexCardTrash);
						if (comapre > 0)
						{
							// If all cards but one are in the keep list, the first beating card is
							// played even when it is kept. For example, with 5 cards and 4 kept,
							// the condition holds. Otherwise kept cards are skipped.
							if (listCardKeep.Count + 1 == cardListComponent.mapCards.Count)
							{
								cardListComponent.addCardSelect(indexCard, cardListComponent.mapCards[indexCard]);
								break;
							}
							else if (!listCardKeep.Contains(indexCard))
							{
								cardListComponent.addCardSelect(indexCard, cardListComponent.mapCards[indexCard]);
								break;
							}
						}
					}
				}
			}
			else if (trashController.mapCards.Count == 2)
			{
				// Tries a higher pair first. Only if nothing was selected and the trash rank is 12
				// does it fall back to a rank held four times, or a run of four pair ranks.
				getDoiLonHon();
				if (cardListComponent.mapSelectCards.Count == 0)
				{
					int rank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trashController.mapCards, 0));
					if (rank == 12)
					{
						if (getTuQuyNhoNhat())
						{
							return;
						}
						if (getDoiThongNhoNhat(4))
						{
							return;
						}
					}
				}

			}
			else if (trashController.mapCards.Count >= 3)
			{
				//danh co ban
				if (trashController.mapCards.Count == 3 && isRankSampleInTrash(trashController))
				{
					// These four checks are separate ifs, not else-ifs. getSanhLonHon and
					// getDoiThongLonHon clear the selection before writing, while the equal-rank
					// helpers only add to it.
					get3ConGiongNhauLonHon(trashController);
				}
				if (trashController.mapCards.Count == 4 && isRankSampleInTrash(trashController))
				{
					getTuQuyLonHon(trashController);
				}

				if (RuleGameUtils.Instance.isSanhTang(trashController.mapCards))
				{
					getSanhLonHon(trashController);
				}

				// isDoiThong returns how many pairs the trash holds. Three or more sends the hand
				// to the matching search.
				if (RuleGameUtils.Instance.isDoiThong(trashController.mapCards) >= 3)
				{
					getDoiThongLonHon(trashController.mapCards);
				}
			}
		}
	}

	/// <summary>
	/// Groups the hand by rank with convertGroupCardSort and, from each start group with at least
	/// two cards, extends a run over the following groups. Each added group must also have two or
	/// more cards and a key exactly one higher. Only runs of exactly doiThong length are kept. For
	/// example, with groups at keys 3,4,5,6 and doiThong 3, start 3 gives a run of length 4 and is
	/// rejected, while start 4 gives 4,5,6 and is kept. The first kept run is selected, two cards
	/// per group.
	/// </summary>
	private bool getDoiThongNhoNhat(int doiThong)
	{
		// A run of doiThong pairs needs at least doiThong*2 cards in the hand.
		if (cardListComponent.mapCards.Count >= doiThong * 2)
		{
			Dictionary<int, ModelCardGroup> mapCards = CardUtils.Instance.convertGroupCardSort(cardListComponent.mapCards);
			List<List<int>> listDoiThong = new List<List<int>>();
			for (int i = 0; i < mapCards.Count - 1; i++)
			{
				List<int> listCardDoi = new List<int>();
				int indexRank1 = UtilsGame.getIndexCardByIndex(mapCards, i);
				if (mapCards[indexRank1].countCard >= 2)
				{
					listCardDoi.Add(indexRank1);
					for (int j = i + 1; j < mapCards.Count; j++)
					{
						int indexRank2 = UtilsGame.getIndexCardByIndex(mapCards, j);

						if (mapCards[indexRank2].countCard >= 2)
						{
							if ((indexRank2 - listCardDoi[listCardDoi.Count - 1]) == 1)
							{
								listCardDoi.Add(indexRank2);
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
				if (listCardDoi.Count == doiThong)
				{
					listDoiThong.Add(listCardDoi);
				}
			}
			if (listDoiThong.Count > 0)
			{
				cardListComponent.mapSelectCards.Clear();
				cardListComponent.listSelectCardSort.Clear();
				List<int> listChoseCard = listDoiThong[0];
				foreach (var cardIndex in listChoseCard)
				{
					if (mapCards.ContainsKey(cardIndex))
					{
						// Two successive calls on the same group pull two of its cards for the
						// pair.
						GameObject card0 = mapCards[cardIndex].getCardMinAndRemove();
						int cardIndex0 = card0.GetComponent<CardModel>().cardIndex;
						GameObject card1 = mapCards[cardIndex].getCardMinAndRemove();
						int cardIndex1 = card1.GetComponent<CardModel>().cardIndex;
						cardListComponent.addCardSelect(cardIndex0, card0);
						cardListComponent.addCardSelect(cardIndex1, card1);
					}
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Answers a trash run of 3 or 4 consecutive pairs. Other lengths return without selecting.
	/// Every run of at least three pair ranks is gathered, and the runs are tried in order.
	/// </summary>
	private void getDoiThongLonHon(Dictionary<int, GameObject> mapCardWith)
	{
		cardListComponent.sortCard();
		int indexTrash = RuleGameUtils.Instance.isDoiThong(mapCardWith);
		if (indexTrash == 3 || indexTrash == 4)
		{
			if (cardListComponent.mapCards.Count >= indexTrash * 2)
			{
				Dictionary<int, ModelCardGroup> mapCards = CardUtils.Instance.convertGroupCardSort(cardListComponent.mapCards);
				List<List<int>> listDoiThong = new List<List<int>>();
				for (int i = 0; i < mapCards.Count - 1; i++)
				{
					List<int> listCardDoi = new List<int>();
					int indexRank1 = UtilsGame.getIndexCardByIndex(mapCards, i);
					if (mapCards[indexRank1].countCard >= 2)
					{
						listCardDoi.Add(indexRank1);
						for (int j = i + 1; j < mapCards.Count; j++)
						{
							int indexRank2 = UtilsGame.getIndexCardByIndex(mapCards, j);

							if (mapCards[indexRank2].countCard >= 2)
							{
								if ((indexRank2 - listCardDoi[listCardDoi.Count - 1]) == 1)
								{
									listCardDoi.Add(indexRank2);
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
					if (listCardDoi.Count >= 3)
					{
						listDoiThong.Add(listCardDoi);
					}
				}
				if (listDoiThong.Count > 0)
				{
					Dictionary<int, GameObject> mapChoseCard = new Dictionary<int, GameObject>();
					bool isChose = false;
					for (int i = 0; i < listDoiThong.Count; i++)
					{
						// Reset for each candidate run, so cards from a rejected run never carry
						// over.
						mapChoseCard.Clear();
						List<int> listChoseCard = listDoiThong[i];
						if (listChoseCard.Count >= indexTrash)
						{
							foreach (var cardIndex in listChoseCard)
							{
								if (mapCards.ContainsKey(cardIndex))
								{
									GameObject card0 = mapCards[cardIndex].getCardMinAndRemove();
									int cardIndex0 = card0.GetComponent<CardModel>().cardIndex;
									GameObject card1 = mapCards[cardIndex].getCardMinAndRemove();
									int cardIndex1 = card1.GetComponent<CardModel>().cardIndex;
									mapChoseCard.Add(cardIndex0, card0);
									mapChoseCard.Add(cardIndex1, card1);
									// When the gathered cards reach the trash size, the run is
									// accepted only if its highest card (by getMaxCard) beats the
									// trash's highest. If it does not, the next pair is added, and
									// the first count above indexTrash*2 is accepted without a
									// comparison.
									if (mapChoseCard.Count == indexTrash * 2)
									{
										int max1 = getMaxCard(mapChoseCard);
										int max2 = getMaxCard(mapCardWith);
										int compare = UtilsGame.compare2CardByIndex(max1, max2);
										if (compare > 0)
										{
											isChose = true;
											break;
										}
									}
									else if (mapChoseCard.Count > indexTrash * 2)
									{
										isChose = true;
										break;
									}
								}
							}
						}
						if (isChose)
						{
							break;
						}
					}
					// The selection is written only when a run was accepted, and it replaces
					// anything selected before.
					if (isChose && mapChoseCard.Count > 0)
					{
						cardListComponent.mapSelectCards.Clear();
						cardListComponent.listSelectCardSort.Clear();
						foreach (var key in mapChoseCard.Keys)
						{
							cardListComponent.addCardSelect(key, mapChoseCard[key]);
						}
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the key with the highest rank, with ties broken by the higher type. For example,
	/// between two rank-5 cards of types 1 and 3, the type-3 card wins. An empty map returns -1.
	/// </summary>
	private int getMaxCard(Dictionary<int, GameObject> mapCard)
	{
		int cardIndexReturn = -1;
		foreach (var indexCard in mapCard.Keys)
		{
			if (cardIndexReturn < 0)
			{
				cardIndexReturn = indexCard;
			}
			else
			{
				int rank1 = CardUtils.Instance.getRankCard(cardIndexReturn);
				int rank2 = CardUtils.Instance.getRankCard(indexCard);
				if (rank2 > rank1)
				{
					cardIndexReturn = indexCard;
				}
				else if (rank2 == rank1)
				{
					int type1 = CardUtils.Instance.getTypeCard(cardIndexReturn);
					int type2 = CardUtils.Instance.getTypeCard(indexCard);
					if (type2 > type1)
					{
						cardIndexReturn = indexCard;
					}
				}
			}
		}
		return cardIndexReturn;
	}


	/// <summary>
	/// Beats a trash run of consecutive ranks. The hand is grouped by rank, and from each start
	/// group it collects later keys that are exactly one above the last collected key. It stops
	/// once the run matches the trash's length. The candidates are tried in order, using the lowest
	/// card of each group, and the first that comapreSanh rates higher is selected.
	/// </summary>
	private void getSanhLonHon(TrashController trashController)
	{
		cardListComponent.sortCard();
		int maxSanh = -1;
		foreach (var indexCard in trashController.mapCards.Keys)
		{
			int rank = CardUtils.Instance.getRankCard(indexCard);
			if (rank > maxSanh)
			{
				maxSanh = rank;
			}
		}
		// The highest trash rank must be above 0 before any search is made.
		if (maxSanh > 0)
		{
			// The hand must hold strictly more cards than the trash.
			if (cardListComponent.mapCards.Count > trashController.mapCards.Count)
			{
				Dictionary<int, ModelCardGroup> mapTest = CardUtils.Instance.convertGroupCardSort(cardListComponent.mapCards);
				List<List<int>> listSanhTest = new List<List<int>>();
				if (mapTest.Count >= trashController.mapCards.Count)
				{
					for (int i = 0; i < mapTest.Count; i++)
					{
						List<int> listCardSanh = new List<int>();
						int indexCard = UtilsGame.getIndexCardByIndex(mapTest, i);
						listCardSanh.Add(indexCard);
						for (int j = i + 1; j < mapTest.Count; j++)
						{
							int indexCardOther = UtilsGame.getIndexCardByIndex(mapTest, j);
							if ((indexCardOther - listCardSanh[listCardSanh.Count - 1]) == 1)
							{
								listCardSanh.Add(indexCardOther);
							}
							if (listCardSanh.Count == trashController.mapCards.Count)
							{
								listSanhTest.Add(listCardSanh);
								break;
							}
						}
					}
					if (listSanhTest.Count > 0)
					{
						Dictionary<int, GameObject> mapSanhSelect = new Dictionary<int, GameObject>();
						for (int i = 0; i < listSanhTest.Count; i++)
						{
							mapSanhSelect.Clear();
							List<int> listSanhChild = listSanhTest[i];
							for (int j = 0; j < listSanhChild.Count; j++)
							{
								int indexCardRank = listSanhChild[j];
								if (mapTest.ContainsKey(indexCardRank))
								{
									GameObject cardSolt = mapTest[indexCardRank].getCardMin();
									int indexCard = mapTest[indexCardRank].getCardIndexMin();
									mapSanhSelect.Add(indexCard, cardSolt);
								}
							}
							// A positive result means the candidate run beats the trash. It
							// replaces the current selection, and the search stops.
							int compare = RuleGameUtils.Instance.comapreSanh(mapSanhSelect, trashController.mapCards);
							if (compare > 0)
							{
								cardListComponent.mapSelectCards.Clear();
								cardListComponent.listSelectCardSort.Clear();
								foreach (var key in mapSanhSelect.Keys)
								{
									cardListComponent.addCardSelect(key, mapSanhSelect[key]);
								}
								break;
							}
						}

					}
				}
			}
		}
	}

	/// <summary>
	/// True when the trash holds at least three cards and each position's rank is exactly one more
	/// than the previous one. Ranks 4,5,6 pass, while 4,6,7 fail at the first step.
	/// </summary>
	private bool isSanhTang(TrashController trashController)
	{
		if (trashController.mapCards.Count >= 3)
		{
			for (int i = 0; i <= trashController.mapCards.Count - 2; i++)
			{
				int rank1 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trashController.mapCards, i));
				int rank2 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trashController.mapCards, i + 1));
				if ((rank2 - rank1) != 1)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Finds the lowest-keyed rank group holding exactly four cards and selects all four. It
	/// returns false if no group has four cards or the hand has fewer than four.
	/// </summary>
	private bool getTuQuyNhoNhat()
	{
		if (cardListComponent.mapCards.Count >= 4)
		{

			Dictionary<int, ModelCardGroup> mapCardGroup = CardUtils.Instance.convertGroupCardSort(cardListComponent.mapCards);
			ModelCardGroup tuQuyChose = null;
			foreach (var cardGroup in mapCardGroup.Keys)
			{
				if (mapCardGroup[cardGroup].countCard == 4)
				{
					if (tuQuyChose == null)
					{
						tuQuyChose = mapCardGroup[cardGroup];
					}
					else
					{
						int cardIndexRank0 = CardUtils.Instance.getRankCard(tuQuyChose.cardIndex0);
						// The group key is compared with a rank, so keys of the grouped map are
						// treated as ranks here.
						if (cardGroup < cardIndexRank0)
						{
							tuQuyChose = mapCardGroup[cardGroup];
						}
					}
				}
			}
			if (tuQuyChose != null)
			{
				cardListComponent.mapSelectCards.Clear();
				cardListComponent.listSelectCardSort.Clear();
				cardListComponent.addCardSelect(tuQuyChose.cardIndex0, tuQuyChose.card0);
				cardListComponent.addCardSelect(tuQuyChose.cardIndex1, tuQuyChose.card1);
				cardListComponent.addCardSelect(tuQuyChose.cardIndex2, tuQuyChose.card2);
				cardListComponent.addCardSelect(tuQuyChose.cardIndex3, tuQuyChose.card3);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Looks for four adjacent cards of equal rank in the sorted hand. A later match overwrites an
	/// earlier one, so the last window found is the one tested. It is added to the selection only
	/// if its rank is above the trash's rank.
	/// </summary>
	private void getTuQuyLonHon(TrashController trashController)
	{
		int cardTrashRank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trashController.mapCards, 0));
		cardListComponent.sortCard();
		int cardIndex0, cardIndex1, cardIndex2, cardIndex3;
		cardIndex0 = cardIndex1 = cardIndex2 = cardIndex3 = -1;
		if (cardListComponent.mapCards.Count >= 4)
		{
			// The bound Count-4 keeps i+3 inside the hand.
			for (int i = 0; i <= cardListComponent.mapCards.Count - 4; i++)
			{
				int rank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i));
				int rank1 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 1));
				int rank2 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 2));
				int rank3 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 3));
				if (rank == rank1 && rank == rank2 && rank == rank3)
				{
					cardIndex0 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i);
					cardIndex1 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 1);
					cardIndex2 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 2);
					cardIndex3 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 3);
				}
			}
		}
		if (cardIndex0 >= 0 && cardIndex1 >= 0 && cardIndex2 >= 0 && cardIndex3 >= 0)
		{
			int cardNewRank = CardUtils.Instance.getRankCard(cardIndex0);
			if (cardNewRank > cardTrashRank)
			{
				cardListComponent.addCardSelect(cardIndex0, cardListComponent.mapCards[cardIndex0]);
				cardListComponent.addCardSelect(cardIndex1, cardListComponent.mapCards[cardIndex1]);
				cardListComponent.addCardSelect(cardIndex2, cardListComponent.mapCards[cardIndex2]);
				cardListComponent.addCardSelect(cardIndex3, cardListComponent.mapCards[cardIndex3]);
			}
		}
	}
	/// <summary>
	/// Same approach for three adjacent cards of equal rank. Four equal cards at positions 0 to 3
	/// match twice, and the second window, positions 1 to 3, is the one kept.
	/// </summary>
	private void get3ConGiongNhauLonHon(TrashController trashController)
	{
		int cardTrashRank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trashController.mapCards, 0));
		cardListComponent.sortCard();
		int cardIndex0, cardIndex1, cardIndex2;
		cardIndex0 = cardIndex1 = cardIndex2 = -1;
		for (int i = 0; i <= cardListComponent.mapCards.Count - 3; i++)
		{
			int rank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i));
			int rank1 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 1));
			int rank2 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 2));
			if (rank == rank1 && rank1 == rank2)
			{
				cardIndex0 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i);
				cardIndex1 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 1);
				cardIndex2 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 2);
			}
		}
		if (cardIndex0 >= 0 && cardIndex1 >= 0 && cardIndex2 >= 0)
		{
			int cardNewRank = CardUtils.Instance.getRankCard(cardIndex0);
			if (cardNewRank > cardTrashRank)
			{
				cardListComponent.addCardSelect(cardIndex0, cardListComponent.mapCards[cardIndex0]);
				cardListComponent.addCardSelect(cardIndex1, cardListComponent.mapCards[cardIndex1]);
				cardListComponent.addCardSelect(cardIndex2, cardListComponent.mapCards[cardIndex2]);
			}
		}
	}
	/// <summary>
	/// True when every trash card has the same rank as the card at position 0.
	/// </summary>
	private bool isRankSampleInTrash(TrashController trashController)
	{
		int count = 0;
		int rankFirst = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trashController.mapCards, 0));
		foreach (var cardIndex in trashController.mapCards.Keys)
		{
			if (CardUtils.Instance.getRankCard(cardIndex) == rankFirst) count++;
		}
		if (count == trashController.mapCards.Count)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks every pair of equal-rank cards in the sorted hand. A pair of higher rank than the
	/// trash is accepted. A pair of equal rank is accepted only if either card has type 3. Each
	/// accepted pair overwrites the previous one, so the last one found is selected.
	/// </summary>
	private void getDoiLonHon()
	{
		cardListComponent.sortCard();
		int card0 = -1; int card1 = -1;
		TrashController trashController = Trash.GetComponent<TrashController>();
		for (int i = 0; i < cardListComponent.mapCards.Count - 1; i++)
		{
			int cardRank0 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i));
			for (int j = i + 1; j < cardListComponent.mapCards.Count; j++)
			{
				int cardRank1 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, j));
				if (cardRank0 == cardRank1)
				{
					int cardTrashRank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(trashController.mapCards, 0));
					if (cardRank0 == cardTrashRank)
					{
						int typeCard0 = CardUtils.Instance.getTypeCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i));
						int typeCard1 = CardUtils.Instance.getTypeCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, j));
						if (typeCard0 == 3 || typeCard1 == 3)
						{
							card0 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i);
							card1 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, j);
						}
					}
					else if (cardRank0 > cardTrashRank)
					{
						card0 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i);
						card1 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, j);
					}
				}
			}
		}

		if (card0 >= 0 && card1 >= 0)
		{

			cardListComponent.addCardSelect(card0, cardListComponent.mapCards[card0]);
			cardListComponent.addCardSelect(card1, cardListComponent.mapCards[card1]);
		}
	}

	/// <summary>
	/// On the opening play it picks the first rank-0 card. Otherwise it picks the first card not in
	/// the keep list.
	/// </summary>
	private void getCardNhoNhat(bool isFirstDeck, List<int> listIndexCardKeep)
	{
		cardListComponent.sortCard();
		for (int i = 0; i < cardListComponent.mapCards.Count; i++)
		{
			int indexCard = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i);
			bool isChoseCard = false;
			if (isFirstDeck)
			{
				int rank = CardUtils.Instance.getRankCard(indexCard);
				if (rank == 0)
				{
					isChoseCard = true;
				}
			}
			else
			{
				if (!listIndexCardKeep.Contains(indexCard))
				{
					isChoseCard = true;
				}
			}
			if (isChoseCard)
			{
				cardListComponent.addCardSelect(indexCard, cardListComponent.mapCards[indexCard]);
				break;
			}
		}
		// If nothing qualified, the card at position 0 of the sorted hand is played anyway, so
		// this method always selects one card when the hand is not empty.
		if (cardListComponent.mapSelectCards.Count == 0)
		{
			int indexCard = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, 0);
			cardListComponent.addCardSelect(indexCard, cardListComponent.mapCards[indexCard]);
		}
	}

	/// <summary>
	/// Builds the list of cards to hold back. This happens only when isNotEnoughtHeo returns true
	/// for the hand. getDoiThongMax is asked first, and getTuQuyAll is used only if it returns
	/// nothing. Otherwise the list is empty and nothing is held back.
	/// </summary>
	private List<int> getCardIndexKeepChatHeo()
	{
		List<int> listIndexKeep = new List<int>();
		TrashController trashController = Trash.GetComponent<TrashController>();
		List<int> listCard = new List<int>(cardListComponent.mapCards.Keys);
		if (trashController.isNotEnoughtHeo(listCard))
		{
			Dictionary<int, ModelCardGroup> mapCardGroup = CardUtils.Instance.convertGroupCardSort(cardListComponent.mapCards);
			List<List<int>> listSanh = getMapListSanh(mapCardGroup);

			listIndexKeep = AIUtils.Instance.getDoiThongMax(mapCardGroup, listSanh);

			if (listIndexKeep.Count > 0)
			{
				return listIndexKeep;
			}

			// The group map is rebuilt before the second query rather than reusing the one passed
			// to getDoiThongMax.
			mapCardGroup = CardUtils.Instance.convertGroupCardSort(cardListComponent.mapCards);

			listIndexKeep = AIUtils.Instance.getTuQuyAll(mapCardGroup);
		}
		return listIndexKeep;
	}

	/// <summary>
	/// From each start group, it collects later keys that are exactly one above the last one
	/// collected, and stops as soon as three are found. Every run returned is exactly three long.
	/// For example, keys 2,3,4,5 give 2,3,4 and 3,4,5.
	/// </summary>
	private List<List<int>> getMapListSanh(Dictionary<int, ModelCardGroup> mapCardGroup)
	{
		List<List<int>> listSanh = new List<List<int>>();
		if (mapCardGroup.Count >= 3)
		{
			for (int i = 0; i < mapCardGroup.Count - 2; i++)
			{
				List<int> sanh = new List<int>();
				int rank = UtilsGame.getIndexCardByIndex(mapCardGroup, i);
				sanh.Add(rank);
				for (int j = i + 1; j < mapCardGroup.Count; j++)
				{
					int rank1 = UtilsGame.getIndexCardByIndex(mapCardGroup, j);
					if ((rank1 - sanh[sanh.Count - 1]) == 1)
					{
						sanh.Add(rank1);
					}
					if (sanh.Count >= 3)
					{
						listSanh.Add(sanh);
						break;
					}
				}
			}
		}
		return listSanh;
	}

	/// <summary>
	/// Selects the first two adjacent equal-rank cards in the sorted hand that are not in the keep
	/// list. On the opening play the pair must be of rank 0. It returns true only when a pair was
	/// selected.
	/// </summary>
	private bool getDoiNhoNhat(bool isFirstDeck, List<int> listCardKeep)
	{
		cardListComponent.sortCard();
		int card0 = -1; int card1 = -1;
		for (int i = 0; i <= cardListComponent.mapCards.Count - 2; i++)
		{
			int rank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i));
			int rank1 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 1));
			if (rank == rank1)
			{
				card0 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i);
				card1 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 1);
				if (!listCardKeep.Contains(card0) && !listCardKeep.Contains(card1))
				{
					break;
				}
				else
				{
					// Clears a kept pair so that, if the loop ends without a free pair, nothing is
					// selected.
					card0 = card1 = -1;
				}
			}
		}
		if (card0 >= 0 && card1 >= 0)
		{
			bool chose = false;
			if (isFirstDeck)
			{
				int cardRank = CardUtils.Instance.getRankCard(card0);
				if (cardRank == 0)
				{
					chose = true;
				}
			}
			else
			{
				chose = true;
			}
			if (chose)
			{
				cardListComponent.addCardSelect(card0, cardListComponent.mapCards[card0]);
				cardListComponent.addCardSelect(card1, cardListComponent.mapCards[card1]);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Finds runs of consecutive rank keys of length three or more and selects the lowest card of
	/// each group in the chosen run. It returns true only if a run was selected.
	/// </summary>
	private bool getSanh(bool isFirstDeck, List<int> listCardIndexKeep)
	{
		cardListComponent.sortCard();
		if (cardListComponent.mapCards.Count >= 3)
		{
			Dictionary<int, ModelCardGroup> mapCardGroup = CardUtils.Instance.convertGroupCardSort(cardListComponent.mapCards);
			List<List<int>> listSanh = new List<List<int>>();
			if (mapCardGroup.Count >= 3)
			{
				for (int i = 0; i < mapCardGroup.Count - 2; i++)
				{
					List<int> sanh = new List<int>();
					int indexCard = UtilsGame.getIndexCardByIndex(mapCardGroup, i);
					sanh.Add(indexCard);
					for (int j = i + 1; j < mapCardGroup.Count; j++)
					{
						int indexcard1 = UtilsGame.getIndexCardByIndex(mapCardGroup, j);
						if ((indexcard1 - sanh[sanh.Count - 1]) == 1)
						{
							sanh.Add(indexcard1);
						}
						// There is no break here, so the same list object is added again for each
						// further match and keeps growing. For keys 2,3,4,5, start 0 adds a single
						// list twice, and it ends as 2,3,4,5.
						if (sanh.Count >= 3)
						{
							listSanh.Add(sanh);
						}
					}
				}
				if (listSanh.Count > 0)
				{
					List<int> sanhChose = null;
					foreach (var sanhChild in listSanh)
					{
						// On the opening play, only runs containing key 0 with no kept cards
						// qualify, and the longest one wins. At other times the first run without
						// kept cards is taken.
						if (isFirstDeck)
						{
							if (sanhChild.Contains(0))
							{
								if (!CardUtils.Instance.isContantListCardKeep(sanhChild, mapCardGroup, listCardIndexKeep))
								{
									if (sanhChose == null)
									{
										sanhChose = sanhChild;
									}
									else
									{
										if (sanhChild.Count > sanhChose.Count)
										{
											sanhChose = sanhChild;
										}
									}
								}
							}
						}
						else
						{
							if (!CardUtils.Instance.isContantListCardKeep(sanhChild, mapCardGroup, listCardIndexKeep))
							{
								sanhChose = sanhChild;
								break;
							}
						}
					}

					if (sanhChose != null)
					{
						cardListComponent.mapSelectCards.Clear();
						cardListComponent.listSelectCardSort.Clear();
						foreach (var indexCardRank in sanhChose)
						{
							if (mapCardGroup.ContainsKey(indexCardRank))
							{
								GameObject cardSelect = mapCardGroup[indexCardRank].getCardMin();
								int indexCard = cardSelect.GetComponent<CardModel>().cardIndex;
								cardListComponent.addCardSelect(indexCard, cardSelect);
							}
						}
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Selects the first three adjacent equal-rank cards in the sorted hand with none in the keep
	/// list. On the opening play they must be of rank 0.
	/// </summary>
	private bool get3ConGiongNhauNhoNhat(bool isFirstDeck, List<int> listCardIndexKeep)
	{
		cardListComponent.sortCard();
		int card0 = -1; int card1 = -1; int card2 = -1;
		for (int i = 0; i <= cardListComponent.mapCards.Count - 3; i++)
		{
			int rank = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i));
			int rank1 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 1));
			int rank2 = CardUtils.Instance.getRankCard(UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 2));
			if (rank == rank1 && rank1 == rank2)
			{
				card0 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i);
				card1 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 1);
				card2 = UtilsGame.getIndexCardByIndex(cardListComponent.mapCards, i + 2);
				if (!listCardIndexKeep.Contains(card0) && !listCardIndexKeep.Contains(card1) && !listCardIndexKeep.Contains(card2))
				{
					break;
				}
				else
				{
					// Clears a kept match so that it is not selected after the loop ends.
					card0 = card1 = card2 = -1;
				}
			}
		}
		if (card0 >= 0 && card1 >= 0 && card2 >= 0)
		{
			bool chose = false;
			if (isFirstDeck)
			{
				int cardRank = CardUtils.Instance.getRankCard(card0);
				if (cardRank == 0)
				{
					chose = true;
				}
			}
			else
			{
				chose = true;
			}
			if (chose)
			{
				cardListComponent.addCardSelect(card0, cardListComponent.mapCards[card0]);
				cardListComponent.addCardSelect(card1, cardListComponent.mapCards[card1]);
				cardListComponent.addCardSelect(card2, cardListComponent.mapCards[card2]);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the hand holds at least two cards of rank 0.
	/// </summary>
	private bool isHaveDoi3()
	{
		bool having = false;
		int countBich = 0;
		foreach (var key in cardListComponent.mapCards.Keys)
		{
			if (CardUtils.Instance.getRankCard(key) == 0)
			{
				countBich++;
			}
		}
		if (countBich >= 2)
		{
			having = true;
		}
		return having;
	}

	/// <summary>
	/// Adds rank-0 cards to the selection until two are chosen. A further rank-0 card replaces any
	/// selected card whose type is higher than its own.
	/// </summary>
	private void getDoiCo3Bich()
	{
		foreach (var key in cardListComponent.mapCards.Keys)
		{
			int rank = CardUtils.Instance.getRankCard(key);
			if (rank == 0)
			{
				if (cardListComponent.mapSelectCards.Count < 2)
				{
					cardListComponent.addCardSelect(key, cardListComponent.mapCards[key]);
				}
				else if (cardListComponent.mapSelectCards.Count == 2)
				{
					int indexType = CardUtils.Instance.getTypeCard(key);
					foreach (var indexCard in cardListComponent.listSelectCardSort)
					{
						int type = CardUtils.Instance.getTypeCard(indexCard);
						if (indexType < type)
						{
							cardListComponent.removeCardSelect(indexCard);
							cardListComponent.addCardSelect(key, cardListComponent.mapCards[key]);
						}
					}
				}
			}
		}
	}
}
