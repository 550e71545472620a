using System.Collections.Generic;
using UnityEngine;

public class AvatarManager : MonoBehaviour
{
	public Sprite[] faces;
	public List<int> selectAvatar;

	private void Awake()
	{
		selectAvatar = new List<int>();
	}

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
