/*
 * Plays the dealing animation, in which 52 face-down card objects fly from the origin to four
 * players in turn. The objects are then hidden while the game manager shows its own sprites, a
 * marker is placed at player1, player2 and player3, and the main player's hand is fanned out. The
 * card objects are created once and reused on later deals. isEndAnimation becomes true only when
 * the whole sequence ends. Reset must run between deals because each marker key can be added only
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(GameManager))]
public class DistributeCard : MonoBehaviour
{
	/// <summary>
	/// Awake sets this to the most recently awakened instance, so other code can reach it without a
	/// reference.
	/// </summary>
	public static DistributeCard Instance;
	public GameObject cardPrefab;

	private Dictionary<int, GameObject> mapCards;
	public bool isEndAnimation;
	public GameObject postCardAIPrefab;
	private Dictionary<int, GameObject>
		listPostCardAI = new Dictionary<int, GameObject>();
	private GameManager gameManager;

	public AnimationCurve scaleCurve;

	public float timedeltaCard = 0.05f;
	public float timeDeltaStack = 0.5f;
	public float speedMove = 0.2f;
	public float speedPost = 0.02f;

	private void Awake()
	{
		Instance = this;
		mapCards = new Dictionary<int, GameObject>();
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
	}

	public void animationDistributeCard()
	{
		isEndAnimation = false;
		gameManager = GetComponent<GameManager>();

		// The first deal creates all 52 objects; later deals only reactivate them and return them
		// to the origin at the trash scale.
		if (mapCards.Count == 0)
		{
			for (int i = 0; i < 52; i++)
			{
				GameObject cardCopy = Instantiate(cardPrefab);

				CardModel cardModel = cardCopy.GetComponent<CardModel>();
				cardModel.cardIndex = i;
				cardModel.ToggleFace(false);
				cardModel.transform.position = new Vector3();

				Vector3 locaScale = gameManager.Trash.GetComponent<TrashController>().scaleCard;
				cardCopy.transform.localScale = locaScale;
				mapCards.Add(i, cardCopy);
			}
		}
		else
		{
			foreach (int cardIndex in mapCards.Keys)
			{
				mapCards[cardIndex].SetActive(true);
				CardModel cardModel = mapCards[cardIndex].GetComponent<CardModel>();
				cardModel.transform.position = new Vector3();
				Vector3 locaScale = gameManager.Trash.GetComponent<TrashController>().scaleCard;
				mapCards[cardIndex].transform.localScale = locaScale;
			}
		}

		StartCoroutine(animationStackCard());
	}

	IEnumerator animationStackCard()
	{
		yield return new WaitForSeconds(0.09f);
		SoundCard soundTrash = gameManager.audioManager.GetComponent<SoundCard>();
		soundTrash.startPostCardAniamtion();

		// Card i goes to player i % 4, so card 51 goes to player 3 and card 48 to player 0. Player
		// 0's target is slot 0 of its fan rather than a stack start point.
		for (int i = 51; i >= 0; i--)
		{
			int card2Player = i % 4;
			CardStackView cardStackPlay = gameManager.player.GetComponent<CardStackView>();
			Vector3 posDes = PositionCardUtils.Instance.getPosByIndex(0, cardStackPlay.posIndexView);
			Vector3 scaleDes = cardStackPlay.localScaleCard;

			switch (card2Player)
			{
				case 1:
					cardStackPlay = gameManager.player1.GetComponent<CardStackView>();
					posDes = cardStackPlay.start;
					scaleDes = cardStackPlay.localScaleCard;
					break;
				case 2:
					cardStackPlay = gameManager.player2.GetComponent<CardStackView>();
					posDes = cardStackPlay.start;
					scaleDes = cardStackPlay.localScaleCard;
					break;
				case 3:
					cardStackPlay = gameManager.player3.GetComponent<CardStackView>();
					posDes = cardStackPlay.start;
					scaleDes = cardStackPlay.localScaleCard;
					break;
				default:

					break;
			}
			// Each card flies in its own coroutine, and the next card starts timedeltaCard seconds
			// later, so the flights overlap.
			StartCoroutine(animationOneCard(i, posDes, scaleDes));
			yield return new WaitForSeconds(timedeltaCard);
		}

		yield return new WaitForEndOfFrame();

		// All 52 objects are hidden one frame after the last flight starts, and the game manager's
		// sprites are shown in their place.
		foreach (int cardIndex in mapCards.Keys)
		{
			mapCards[cardIndex].SetActive(false);
		}

		gameManager.showCardSprite();

		StartCoroutine(endPostCardAI(1, gameManager.player1.transform.position));
		StartCoroutine(endPostCardAI(2, gameManager.player2.transform.position));
		StartCoroutine(endPostCardAI(3, gameManager.player3.transform.position));

		CardStackView cardStackView = gameManager.player.GetComponent<CardStackView>();

		// Pass i moves every card from position i onward to slot i. With 13 cards, pass 1 moves
		// cards 1–12 and pass 12 moves only card 12, which leaves card j at slot j.
		for (int i = 1; i < cardStackView.mapCards.Count; i++)
		{
			for (int j = i; j < cardStackView.mapCards.Count; j++)
			{
				Vector3 posDes = PositionCardUtils.Instance.getPosByIndex(i, cardStackView.posIndexView);
				Vector3 rota = PositionCardUtils.Instance.getRotaByIndex(i, cardStackView.posIndexView);
				int cardIndex = UtilsGame.getIndexCardByIndex(cardStackView.mapCards, j);
				cardStackView.mapCards[cardIndex].transform.position = posDes;
				cardStackView.mapCards[cardIndex].transform.rotation = new Quaternion();
				cardStackView.mapCards[cardIndex].transform.Rotate(rota);
			}

			// Each step waits 1 / speedPost times the current delta time, which is 50 times it
			// when speedPost is 0.02.
			yield return new WaitForSeconds((1 / speedPost) * Time.deltaTime);
		}

		soundTrash.stopPlayAudio();
		isEndAnimation = true;
	}

	IEnumerator endPostCardAI(int playerIndex, Vector3 posDes)
	{
		GameObject postCardAICopy = Instantiate(postCardAIPrefab);
		postCardAICopy.transform.position = posDes;
		// Dictionary.Add throws ArgumentException if this player already has a marker, which is
		// why Reset is needed before the next deal.
		listPostCardAI.Add(playerIndex, postCardAICopy);
		yield return null;
	}

	IEnumerator animationOneCard(int cardIndex, Vector3 posDes, Vector3 scaleDes)
	{
		if (mapCards.ContainsKey(cardIndex))
		{
			float time = 0;
			GameObject cardCopy = mapCards[cardIndex];
			Vector3 localScaleStart = cardCopy.transform.localScale;
			Vector3 posStartCard = cardCopy.transform.position;

			Vector3 vectorKhoangCachTotal = posDes - posStartCard;
			// Squared lengths are used, so the scale fraction is the squared share of distance
			// covered: at half the straight-line distance, a quarter of the scale change is
			// applied.
			float khoangCachTotal = Vector3.SqrMagnitude(vectorKhoangCachTotal);
			while (time <= 1)
			{
				float scale = scaleCurve.Evaluate(time);
				// With a speedMove of 0.2, time needs about 5 seconds of accumulated delta time to
				// pass 1.
				time += Time.deltaTime * speedMove;

				// The result is stored through a Vector2, so the card's z position is set to 0 at
				// each step.
				Vector2 nextPosition = UtilsGame.Parabola(posStartCard, posDes, 2f, time);
				cardCopy.transform.position = nextPosition;

				Vector3 vectorTemp = cardCopy.transform.position - posStartCard;
				float khoangCach = Vector3.SqrMagnitude(vectorTemp);

				float deltaScale = khoangCach / khoangCachTotal;

				float scaleDeltaX = Mathf.Abs(scaleDes.x - localScaleStart.x);
				float scaleDeltaY = Mathf.Abs(scaleDes.y - localScaleStart.y);
				scaleDeltaX *= deltaScale;
				scaleDeltaY *= deltaScale;

				Vector3 scaleToUp = Vector3.zero;
				if (scaleDes.x > localScaleStart.x)
				{
					scaleToUp = new Vector3(localScaleStart.x + scaleDeltaX,
						localScaleStart.y + scaleDeltaY,
						localScaleStart.z);
				}
				else
				{
					scaleToUp = new Vector3(localScaleStart.x - scaleDeltaX,
						localScaleStart.y - scaleDeltaY,
						localScaleStart.z);
				}
				cardCopy.transform.localScale = scaleToUp;
				yield return new WaitForFixedUpdate();
			}
		}
		yield return null;
	}

	public void Reset()
	{
		foreach (GameObject postCard in listPostCardAI.Values)
		{
			Destroy(postCard);
		}
		listPostCardAI.Clear();
	}

	public void removeCardStack(int playerIndex)
	{
		// Destroys one player's marker if it exists; a player with no marker is ignored.
		if (listPostCardAI.ContainsKey(playerIndex))
		{
			GameObject postCard = listPostCardAI[playerIndex];
			Destroy(postCard);
			listPostCardAI.Remove(playerIndex);
		}
	}
}
