/*
 * Turns a card over by squeezing its x scale along scaleCurve and swapping the sprite halfway
 * through. When the flip ends, it updates the CardModel's index and face state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardFlipper : MonoBehaviour
{
	private SpriteRenderer spriteRenderer;
	public AnimationCurve scaleCurve;
	public float duration = 0.5f;

	private CardModel model;

	public void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		model = GetComponent<CardModel>();
	}

	public void OpenCard()
	{

	}

	public void FlipCard(Sprite startImage, Sprite endImage, int cardIndex)
	{
		// Stops any flip still running so that two flips do not both drive the scale and sprite.
		StopAllCoroutines();
		StartCoroutine(Flip(startImage, endImage, cardIndex));
	}

	IEnumerator Flip(Sprite startImage, Sprite endImage, int cardIndex)
	{
		spriteRenderer.sprite = startImage;
		float time = 0;

		while (time <= 1)
		{
			float scale = scaleCurve.Evaluate(time);
			// time grows by Time.deltaTime / duration, so with a duration of 0.5 the curve runs
			// from 0 to 1 in about half a second.
			time += Time.deltaTime / duration;

			Vector3 localScale = transform.localScale;
			localScale.x = scale;
			transform.localScale = localScale;

			if (time >= 0.5f)
			{
				spriteRenderer.sprite = endImage;
			}

			yield return new WaitForFixedUpdate();
		}

		// -1 leaves the back showing; any other value becomes the model's index and shows that
		// face.
		if (cardIndex == -1)
		{
			model.ToggleFace(false);
		}
		else
		{
			model.cardIndex = cardIndex;
			model.ToggleFace(true);
		}
	}
}
