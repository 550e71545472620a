/*
 * Keeps an ordered list of card indices. A game deck is filled with 0–51 in shuffled order on
 * Awake and on Reset, while other stacks are just cleared on Reset. Pop takes the front card and
 * raises CardRemoved with its index, and Push adds a card at the back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public delegate void CardRemovedEventHandler(object source, CardRemovedEventArgs args);

public class CardRemovedEventArgs : EventArgs
{
	public CardRemovedEventArgs(int cardIndex)
	{
		this.CardIndex = cardIndex;
	}

	public int CardIndex { get; private set; }
}

public class CardStack : MonoBehaviour
{
	List<int> cards;
	public bool isGameDeck;
	public float duration = 0.5f;
	public float speedRotation = 0.5f;
	public float speedMove = 0.5f;

	private const int TOTAL_CARDS = 52;

	public event CardRemovedEventHandler CardRemoved;

	public bool HasCards
	{
		get { return cards != null && cards.Count > 0; }
	}

	public int CardCount
	{
		get
		{
			if (cards == null)
			{
				return 0;
			}

			return cards.Count;
		}
	}

	public IEnumerable<int> GetCards()
	{
		foreach (int card in cards)
		{
			yield return card;
		}
	}

	public int Pop()
	{
		// On an empty list the indexer throws ArgumentOutOfRangeException.
		int card = cards[0];
		cards.RemoveAt(0);

		if (CardRemoved != null)
		{
			CardRemoved(this, new CardRemovedEventArgs(card));
		}

		return card;
	}

	public void Remove(int cardIndex)
	{
		cards.Remove(cardIndex);
	}

	public void RemoveAll()
	{
		cards.Clear();
	}

	public void Push(int card)
	{
		cards.Add(card);
	}

	public bool isContaintCardIndex(int cardIndex)
	{
		return cards.Contains(cardIndex);
	}

	public int getCardNotInList(List<int> listNotGet)
	{
		// Returns the first card in stack order that is not in listNotGet, or -1 if every card is
		// excluded or the stack is empty.
		foreach (int cardIndex in cards)
		{
			if (!listNotGet.Contains(cardIndex))
			{
				return cardIndex;
			}
		}
		return -1;
	}

	public List<int> getListCard()
	{
		// The live list is returned, so any change the caller makes changes this stack.
		return cards;
	}

	public void CreateDeck()
	{
		cards.Clear();

		for (int c = 0; c < TOTAL_CARDS; c++)
		{
			cards.Add(c);
		}

		int n = cards.Count;
		// This is a Fisher–Yates shuffle. On the first pass n is 51 and k is drawn from 0–51,
		// because Random.Range excludes its integer upper bound; slot 51 then swaps with slot k.
		while (n > 1)
		{
			n--;
			int k = UnityEngine.Random.Range(0, n + 1);
			int temp = cards[k];
			cards[k] = cards[n];
			cards[n] = temp;
		}
	}

	private void Awake()
	{
		cards = new List<int>();
		if (isGameDeck)
		{
			CreateDeck();
		}
	}

	public void Reset()
	{
		if (isGameDeck)
		{
			CreateDeck();
		}
		else
		{
			cards.Clear();
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}
