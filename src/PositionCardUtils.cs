/*
 * Builds fixed lookup tables for laying out a fan of up to 13 cards in three views (down, right
 * and left), and serves them from one lazily created shared instance. Each view has three 13-entry
 * tables: resting positions, select positions and z-axis rotations. Callers either address a slot
 * directly by index or pass the hand size, which centres the hand on the middle slot 6. A posIndex
 * equal to Contants.viewDown or Contants.viewRight picks those tables, and every other value falls
 * through to the left tables. Any slot outside 0..12 yields the zero vector rather than throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PositionCardUtils
{
	/// <summary>
	/// Created on the first read of Instance and then shared by every caller, so the tables are
	/// built only once.
	/// </summary>
	private static PositionCardUtils instance;

	/// <summary>
	/// Right-view resting positions. Index 0 sits lowest at (-1.74, -6.82) and the slots climb to
	/// (4.4, -2.027) at index 12.
	/// </summary>
	private List<Vector3> listPos;

	/// <summary>
	/// Right-view select positions, paired index for index with listPos. Each entry has a higher y
	/// than its resting slot, for example -1.74 against -2.027 at index 12.
	/// </summary>
	private List<Vector3> listPosSelect;

	/// <summary>
	/// Right-view Euler rotations, used only on z. They fall from about 73.99 degrees at index 0 to
	/// 0 at index 12, matching the curve of listPos.
	/// </summary>
	private List<Vector3> listRota;

	/// <summary>
	/// Left-view resting positions, roughly the right view mirrored in x and reversed. Index 0 is
	/// at (-4.4, -1.99) and index 12 at (1.65, -6.84).
	/// </summary>
	private List<Vector3> listPosLeft;

	private List<Vector3> listPosSelectLeft;

	/// <summary>
	/// The right-view angles negated and in reverse order, so index 0 is 0 and index 12 is about
	/// -73.99.
	/// </summary>
	private List<Vector3> listRotaLeft;

	/// <summary>
	/// Down-view positions, symmetric about index 6 at (0, -3.5). Entries i and 12 - i differ only
	/// in the sign of x.
	/// </summary>
	private List<Vector3> listPosDown;

	private List<Vector3> listPosSelectDown;

	/// <summary>
	/// Down-view angles run from 47 through 0 at index 6 to -47, giving the fan its mirror
	/// symmetry.
	/// </summary>
	private List<Vector3> listRotaDown;

	public static PositionCardUtils Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PositionCardUtils();
			}
			return instance;
		}
	}

	/// <summary>
	/// Private, so Instance is the only way to get the tables. Every getter bounds its slot by the
	/// literal 13, so each of the nine lists must keep exactly 13 entries. Entry i of each
	/// position, select and rotation list for a view must also describe the same card slot.
	/// </summary>
	private PositionCardUtils()
	{
		listPos = new List<Vector3>();
		listRota = new List<Vector3>();
		listPosSelect = new List<Vector3>();
		listPosLeft = new List<Vector3>();
		listRotaLeft = new List<Vector3>();
		listPosSelectLeft = new List<Vector3>();
		listPosDown = new List<Vector3>();
		listRotaDown = new List<Vector3>();
		listPosSelectDown = new List<Vector3>();
		listPos.Add(new Vector3(-1.74f, -6.82f, 0f));
		listPos.Add(new Vector3(-1.505f, -6.182f, 0f));
		listPos.Add(new Vector3(-1.22f, -5.574f, 0f));
		listPos.Add(new Vector3(-0.874f, -5.002f, 0f));
		listPos.Add(new Vector3(-0.45f, -4.45f, 0f));
		listPos.Add(new Vector3(0.023f, -3.957f, 0f));
		listPos.Add(new Vector3(0.535f, -3.496f, 0f));
		listPos.Add(new Vector3(1.122f, -3.082f, 0f));
		listPos.Add(new Vector3(1.752f, -2.715f, 0f));
		listPos.Add(new Vector3(2.41f, -2.43f, 0f));
		listPos.Add(new Vector3(3.093f, -2.214f, 0f));
		listPos.Add(new Vector3(3.71f, -2.06f, 0f));
		listPos.Add(new Vector3(4.4f, -2.027f, 0f));
		listRota.Add(new Vector3(0f, 0f, 73.98901f));
		listRota.Add(new Vector3(0f, 0f, 68.062f));
		listRota.Add(new Vector3(0f, 0f, 61.709f));
		listRota.Add(new Vector3(0f, 0f, 55.441f));
		listRota.Add(new Vector3(0f, 0f, 49.494f));
		listRota.Add(new Vector3(0f, 0f, 43.871f));
		listRota.Add(new Vector3(0f, 0f, 39.06f));
		listRota.Add(new Vector3(0f, 0f, 33.459f));
		listRota.Add(new Vector3(0f, 0f, 26.619f));
		listRota.Add(new Vector3(0f, 0f, 20.589f));
		listRota.Add(new Vector3(0f, 0f, 13.986f));
		listRota.Add(new Vector3(0f, 0f, 7.133f));
		listRota.Add(new Vector3(0f, 0f, 0f));
		listPosSelect.Add(new Vector3(-2.15f, -6.7f, 0f));
		listPosSelect.Add(new Vector3(-1.93f, -6.01f, 0f));
		listPosSelect.Add(new Vector3(-1.65f, -5.34f, 0f));
		listPosSelect.Add(new Vector3(-1.27f, -4.73f, 0f));
		listPosSelect.Add(new Vector3(-0.82f, -4.14f, 0f));
		listPosSelect.Add(new Vector3(-0.32f, -3.6f, 0f));
		listPosSelect.Add(new Vector3(0.23f, -3.12f, 0f));
		listPosSelect.Add(new Vector3(0.86f, -2.69f, 0f));
		listPosSelect.Add(new Vector3(1.56f, -2.32f, 0f));
		listPosSelect.Add(new Vector3(2.26f, -2.04f, 0f));
		listPosSelect.Add(new Vector3(3f, -1.84f, 0f));
		listPosSelect.Add(new Vector3(3.68f, -1.74f, 0f));
		listPosSelect.Add(new Vector3(4.4f, -1.74f, 0f));
		listPosLeft.Add(new Vector3(-4.4f, -1.99f, 0f));
		listPosLeft.Add(new Vector3(-3.71f, -2.06f, 0f));
		listPosLeft.Add(new Vector3(-3.09f, -2.19f, 0f));
		listPosLeft.Add(new Vector3(-2.4f, -2.42f, 0f));
		listPosLeft.Add(new Vector3(-1.76f, -2.71f, 0f));
		listPosLeft.Add(new Vector3(-1.13f, -3.09f, 0f));
		listPosLeft.Add(new Vector3(-0.56f, -3.52f, 0f));
		listPosLeft.Add(new Vector3(-0.05f, -3.99f, 0f));
		listPosLeft.Add(new Vector3(0.44f, -4.47f, 0f));
		listPosLeft.Add(new Vector3(0.84f, -5.03f, 0f));
		listPosLeft.Add(new Vector3(1.17f, -5.6f, 0f));
		listPosLeft.Add(new Vector3(1.45f, -6.2f, 0f));
		listPosLeft.Add(new Vector3(1.65f, -6.84f, 0f));
		listRotaLeft.Add(new Vector3(0f, 0f, 0f));
		listRotaLeft.Add(new Vector3(0f, 0f, -7.133f));
		listRotaLeft.Add(new Vector3(0f, 0f, -13.986f));
		listRotaLeft.Add(new Vector3(0f, 0f, -20.589f));
		listRotaLeft.Add(new Vector3(0f, 0f, -26.619f));
		listRotaLeft.Add(new Vector3(0f, 0f, -33.459f));
		listRotaLeft.Add(new Vector3(0f, 0f, -39.06f));
		listRotaLeft.Add(new Vector3(0f, 0f, -43.871f));
		listRotaLeft.Add(new Vector3(0f, 0f, -49.494f));
		listRotaLeft.Add(new Vector3(0f, 0f, -55.441f));
		listRotaLeft.Add(new Vector3(0f, 0f, -61.709f));
		listRotaLeft.Add(new Vector3(0f, 0f, -68.062f));
		listRotaLeft.Add(new Vector3(0f, 0f, -73.98901f));
		listPosSelectLeft.Add(new Vector3(-4.4f, -1.72f, 0f));
		listPosSelectLeft.Add(new Vector3(-3.67f, -1.74f, 0f));
		listPosSelectLeft.Add(new Vector3(-3.01f, -1.85f, 0f));
		listPosSelectLeft.Add(new Vector3(-2.27f, -2.06f, 0f));
		listPosSelectLeft.Add(new Vector3(-1.58f, -2.35f, 0f));
		listPosSelectLeft.Add(new Vector3(-0.9f, -2.74f, 0f));
		listPosSelectLeft.Add(new Vector3(-0.28f, -3.18f, 0f));
		listPosSelectLeft.Add(new Vector3(0.27f, -3.66f, 0f));
		listPosSelectLeft.Add(new Vector3(0.76f, -4.2f, 0f));
		listPosSelectLeft.Add(new Vector3(1.2f, -4.78f, 0f));
		listPosSelectLeft.Add(new Vector3(1.58f, -5.38f, 0f));
		listPosSelectLeft.Add(new Vector3(1.86f, -6.04f, 0f));
		listPosSelectLeft.Add(new Vector3(2.1f, -6.71f, 0f));
		listPosDown.Add(new Vector3(-4f, -5f, 0f));
		listPosDown.Add(new Vector3(-3.48f, -4.53f, 0f));
		listPosDown.Add(new Vector3(-2.88f, -4.13f, 0f));
		listPosDown.Add(new Vector3(-2.18f, -3.83f, 0f));
		listPosDown.Add(new Vector3(-1.46f, -3.66f, 0f));
		listPosDown.Add(new Vector3(-0.73f, -3.53f, 0f));
		listPosDown.Add(new Vector3(0f, -3.5f, 0f));
		listPosDown.Add(new Vector3(0.73f, -3.53f, 0f));
		listPosDown.Add(new Vector3(1.46f, -3.66f, 0f));
		listPosDown.Add(new Vector3(2.18f, -3.83f, 0f));
		listPosDown.Add(new Vector3(2.88f, -4.13f, 0f));
		listPosDown.Add(new Vector3(3.48f, -4.53f, 0f));
		listPosDown.Add(new Vector3(4f, -5f, 0f));
		listRotaDown.Add(new Vector3(0f, 0f, 47f));
		listRotaDown.Add(new Vector3(0f, 0f, 38f));
		listRotaDown.Add(new Vector3(0f, 0f, 27f));
		listRotaDown.Add(new Vector3(0f, 0f, 20f));
		listRotaDown.Add(new Vector3(0f, 0f, 14f));
		listRotaDown.Add(new Vector3(0f, 0f, 7f));
		listRotaDown.Add(new Vector3(0f, 0f, 0f));
		listRotaDown.Add(new Vector3(0f, 0f, -7f));
		listRotaDown.Add(new Vector3(0f, 0f, -14f));
		listRotaDown.Add(new Vector3(0f, 0f, -20f));
		listRotaDown.Add(new Vector3(0f, 0f, -27f));
		listRotaDown.Add(new Vector3(0f, 0f, -38f));
		listRotaDown.Add(new Vector3(0f, 0f, -47f));
		listPosSelectDown.Add(new Vector3(-4.42f, -4.61f, 0f));
		listPosSelectDown.Add(new Vector3(-3.83f, -4.08f, 0f));
		listPosSelectDown.Add(new Vector3(-3.14f, -3.63f, 0f));
		listPosSelectDown.Add(new Vector3(-2.37f, -3.31f, 0f));
		listPosSelectDown.Add(new Vector3(-1.61f, -3.07f, 0f));
		listPosSelectDown.Add(new Vector3(-0.8f, -2.93f, 0f));
		listPosSelectDown.Add(new Vector3(0f, -2.88f, 0f));
		listPosSelectDown.Add(new Vector3(0.8f, -2.92f, 0f));
		listPosSelectDown.Add(new Vector3(1.61f, -3.06f, 0f));
		listPosSelectDown.Add(new Vector3(2.37f, -3.31f, 0f));
		listPosSelectDown.Add(new Vector3(3.14f, -3.62f, 0f));
		listPosSelectDown.Add(new Vector3(3.81f, -4.1f, 0f));
		listPosSelectDown.Add(new Vector3(4.37f, -4.65f, 0f));
	}

	public Vector3 getPosByIndex(int index, int posIndex)
	{
		// The index is used as the slot directly, with no centring.
		if (index >= 0 && index < 13)
		{
			// The checks run in order: down first, then right, and any other posIndex value
			// returns the left table.
			if (posIndex == Contants.viewDown)
			{
				return listPosDown[index];
			}
			if (posIndex == Contants.viewRight)
			{
				return listPos[index];
			}
			return listPosLeft[index];
		}
		// default(Vector3) is (0, 0, 0), and no position table contains that value.
		return default(Vector3);
	}

	/// <summary>
	/// Maps a card's index within a hand of totalCard cards onto the 13 slots so that the hand sits
	/// around slot 6, and returns that slot's resting position.
	/// </summary>
	public Vector3 getPosByIndexAndTotalCard(int index, int totalCard, int posIndex)
	{
		// Integer division truncates. With 5 cards, halfCount is 2 and the offset is 4, so indices
		// 0..4 land on slots 4..8, centred on 6. With 4 cards the offset is also 4, giving slots
		// 4..7.
		int halfCount = totalCard / 2;
		// With 13 cards the offset is 0 and all slots 0..12 are used. With 14 cards the offset is
		// -1, so index 0 maps to slot -1 and gets the zero vector.
		int offset = 6 - halfCount;
		int slot = index + offset;
		// Guards both ends. A large index or a small hand can push the slot past 12, and a hand of
		// more than 13 cards can push it below 0.
		if (slot >= 0 && slot < 13)
		{
			if (posIndex == Contants.viewDown)
			{
				return listPosDown[slot];
			}
			if (posIndex == Contants.viewRight)
			{
				return listPos[slot];
			}
			return listPosLeft[slot];
		}
		return default(Vector3);
	}

	/// <summary>
	/// Same direct lookup as getPosByIndex, but it reads the select tables.
	/// </summary>
	public Vector3 getPosSelectByIndex(int index, int posIndex)
	{
		if (index >= 0 && index < 13)
		{
			if (posIndex == Contants.viewDown)
			{
				return listPosSelectDown[index];
			}
			if (posIndex == Contants.viewRight)
			{
				return listPosSelect[index];
			}
			return listPosSelectLeft[index];
		}
		return default(Vector3);
	}

	/// <summary>
	/// Uses the same centring arithmetic as getPosByIndexAndTotalCard, so a card's select slot
	/// lines up with its resting slot.
	/// </summary>
	public Vector3 getPosSelectByIndexAndTotalCard(int index, int totalCard, int posIndex)
	{
		int halfCount = totalCard / 2;
		int offset = 6 - halfCount;
		int slot = index + offset;
		if (slot >= 0 && slot < 13)
		{
			if (posIndex == Contants.viewDown)
			{
				return listPosSelectDown[slot];
			}
			if (posIndex == Contants.viewRight)
			{
				return listPosSelect[slot];
			}
			return listPosSelectLeft[slot];
		}
		return default(Vector3);
	}

	/// <summary>
	/// Returns Euler angles rather than a position. Only z is non-zero in every table.
	/// </summary>
	public Vector3 getRotaByIndex(int index, int posIndex)
	{
		if (index >= 0 && index < 13)
		{
			if (posIndex == Contants.viewDown)
			{
				return listRotaDown[index];
			}
			if (posIndex == Contants.viewRight)
			{
				return listRota[index];
			}
			return listRotaLeft[index];
		}
		// A zero vector is also a real table value here: right index 12, left index 0 and down
		// index 6. So an out-of-range result looks the same as a valid upright card.
		return default(Vector3);
	}

	/// <summary>
	/// Centres the hand the same way as the other TotalCard getters. For a 5-card right-view hand,
	/// index 2 maps to slot 6, which is 39.06 degrees.
	/// </summary>
	public Vector3 getRotaByIndexAndTotalCard(int index, int totalCard, int posIndex)
	{
		int halfCount = totalCard / 2;
		int offset = 6 - halfCount;
		int slot = index + offset;
		if (slot >= 0 && slot < 13)
		{
			if (posIndex == Contants.viewDown)
			{
				return listRotaDown[slot];
			}
			if (posIndex == Contants.viewRight)
			{
				return listRota[slot];
			}
			return listRotaLeft[slot];
		}
		return default(Vector3);
	}
}
