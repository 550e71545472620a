/*
 * Holds one card's index, face sprites and drag state, and derives rank and suit from the index so
 * that two cards can be compared. The drag getters and setters only store and return values that
 * other code sets.
 */
using UnityEngine;

public class CardModel : MonoBehaviour
{
	SpriteRenderer spriteRender;
	public Sprite[] faces;
	public Sprite cardBack;
	public int cardIndex;
	public int cardIndexLocal;

	public bool isSelected;

	private bool isMoving;
	private Vector3 dist;
	private float posX;
	private float posY;

	public bool getIsMoving()
	{
		return isMoving;
	}

	public void setIsMoving(bool isMoving)
	{
		this.isMoving = isMoving;
	}

	public void setRootDrag(Vector3 dist, float posX, float posY)
	{
		this.dist = dist;
		this.posX = posX;
		this.posY = posY;
	}

	public float getPosXDrag()
	{
		return posX;
	}

	public float getPosYDrag()
	{
		return posY;
	}

	public Vector3 getDistDrag()
	{
		return dist;
	}

	public void ToggleFace(bool showFace)
	{
		if (showFace == true)
		{
			// cardIndex must be a valid position in faces, or the array access throws.
			spriteRender.sprite = faces[cardIndex];
		}
		else
		{
			spriteRender.sprite = cardBack;
		}
	}

	public int getRankCard()
	{
		int rank = -1;

		if (cardIndex >= 0 && cardIndex <= 51)
		{
			// A 0–51 index splits into 13-card blocks: index 27 gives rank 27 % 13 = 1 and suit 27
			// / 13 = 2, and an index outside that range gives -1.
			rank = cardIndex % 13;
		}

		return rank;
	}

	public int getTypeCard()
	{
		int type = -1;

		if (cardIndex >= 0 && cardIndex <= 51)
		{
			type = cardIndex / 13;
		}

		return type;
	}

	private void Awake()
	{
		spriteRender = GetComponent<SpriteRenderer>();
	}

	public int compareWithOneCard(CardModel cardWith)
	{
		// The higher rank wins, and on equal rank the higher suit value wins, so the result is
		// always 1 or -1.
		int typeCompareTo = 0;

		if (getRankCard() > cardWith.getRankCard())
		{
			typeCompareTo = 1;
		}
		else if (getRankCard() == cardWith.getRankCard())
		{
			if (getTypeCard() > cardWith.getTypeCard())
			{
				typeCompareTo = 1;
			}
			else
			{
				typeCompareTo = -1;
			}
		}
		else
		{
			typeCompareTo = -1;
		}

		return typeCompareTo;
	}
}
