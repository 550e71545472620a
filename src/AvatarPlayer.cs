/*
 * Gives each avatar a face from the shared AvatarManager pool that no other avatar has claimed,
 * and runs a countdown on sliderStroke. loadCountDown fills the slider and drains it frame by
 * frame. stopCountDown stops the last drain it started and empties the slider.
 * loadCountDownWithDeltatime runs one countdown for a set delay and then stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarPlayer : MonoBehaviour
{
	public GameObject gameManager;
	public Slider sliderStroke;

	int indexAvatar;
	SpriteRenderer sprite;
	IEnumerator coroutineCountDown;

	private void Awake()
	{
		AvatarManager avatarManager = gameManager.GetComponent<AvatarManager>();
		indexAvatar = Random.Range(0, avatarManager.faces.Length);

		// Draws again until an index not yet in selectAvatar comes up, so the loop ends only when
		// such an index is drawn; the index is then claimed so later avatars skip it.
		while (true)
		{
			if (!avatarManager.selectAvatar.Contains(indexAvatar))
			{
				avatarManager.selectAvatar.Add(indexAvatar);
				sprite = GetComponent<SpriteRenderer>();
				sprite.enabled = true;
				sprite.sprite = avatarManager.faces[indexAvatar];
				break;
			}
			else
			{
				indexAvatar = Random.Range(0, avatarManager.faces.Length);
			}
		}
	}

	public void loadCountDown(float time)
	{
		sliderStroke.maxValue = time;
		sliderStroke.value = time;
		coroutineCountDown = processLoadStroke(sliderStroke, time);
		StartCoroutine(coroutineCountDown);
	}

	public void stopCountDown()
	{
		if (null != coroutineCountDown)
		{
			StopCoroutine(coroutineCountDown);
		}
		sliderStroke.value = 0;
	}

	IEnumerator processLoadStroke(Slider slider, float time)
	{
		while (time > 0)
		{
			// Frame time is subtracted each frame, so a time of 3 empties the slider after about 3
			// seconds.
			time = time - Time.deltaTime;
			slider.value = time;
			yield return new WaitForEndOfFrame();
		}
	}

	public void loadCountDownWithDeltatime(float timeTotal, float timedelay)
	{
		StartCoroutine(processLoadDelta(timeTotal, timedelay));
	}

	IEnumerator processLoadDelta(float timeTotal, float timedelay)
	{
		this.loadCountDown(timeTotal);
		yield return new WaitForSeconds(timedelay);
		this.stopCountDown();
	}
}
