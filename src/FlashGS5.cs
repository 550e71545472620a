using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlashGS5 : MonoBehaviour
{
	public GameObject menu;

	// Use this for initialization
	void Start()
	{
		StartCoroutine(delpayRun());
	}

	// Update is called once per frame
	void Update()
	{

	}

	IEnumerator delpayRun()
	{
		yield return new WaitForSeconds(2);
		this.gameObject.SetActive(false);
		menu.SetActive(true);
	}
}
