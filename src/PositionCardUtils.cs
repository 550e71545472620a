public class PositionCardUtils
{
	private static PositionCardUtils instance;

	private System.Collections.Generic.List<UnityEngine.Vector3> listPos;

	private System.Collections.Generic.List<UnityEngine.Vector3> listPosSelect;

	private System.Collections.Generic.List<UnityEngine.Vector3> listRota;

	private System.Collections.Generic.List<UnityEngine.Vector3> listPosLeft;

	private System.Collections.Generic.List<UnityEngine.Vector3> listPosSelectLeft;

	private System.Collections.Generic.List<UnityEngine.Vector3> listRotaLeft;

	private System.Collections.Generic.List<UnityEngine.Vector3> listPosDown;

	private System.Collections.Generic.List<UnityEngine.Vector3> listPosSelectDown;

	private System.Collections.Generic.List<UnityEngine.Vector3> listRotaDown;

	public static PositionCardUtils Instance
	{
		get
		{
			if (PositionCardUtils.instance == null)
			{
				PositionCardUtils.instance = new PositionCardUtils();
			}
			return PositionCardUtils.instance;
		}
	}

	private PositionCardUtils()
	{
		this.listPos = new System.Collections.Generic.List<UnityEngine.Vector3>();
		this.listRota = new System.Collections.Generic.List<UnityEngine.Vector3>();
		this.listPosSelect = new System.Collections.Generic.List<UnityEngine.Vector3>();
		this.listPosLeft = new System.Collections.Generic.List<UnityEngine.Vector3>();
		this.listRotaLeft = new System.Collections.Generic.List<UnityEngine.Vector3>();
		this.listPosSelectLeft = new System.Collections.Generic.List<UnityEngine.Vector3>();
		this.listPosDown = new System.Collections.Generic.List<UnityEngine.Vector3>();
		this.listRotaDown = new System.Collections.Generic.List<UnityEngine.Vector3>();
		this.listPosSelectDown = new System.Collections.Generic.List<UnityEngine.Vector3>();
		this.listPos.Add(new UnityEngine.Vector3(-1.74f, -6.82f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(-1.505f, -6.182f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(-1.22f, -5.574f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(-0.874f, -5.002f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(-0.45f, -4.45f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(0.023f, -3.957f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(0.535f, -3.496f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(1.122f, -3.082f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(1.752f, -2.715f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(2.41f, -2.43f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(3.093f, -2.214f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(3.71f, -2.06f, 0f));
		this.listPos.Add(new UnityEngine.Vector3(4.4f, -2.027f, 0f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 73.98901f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 68.062f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 61.709f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 55.441f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 49.494f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 43.871f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 39.06f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 33.459f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 26.619f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 20.589f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 13.986f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 7.133f));
		this.listRota.Add(new UnityEngine.Vector3(0f, 0f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(-2.15f, -6.7f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(-1.93f, -6.01f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(-1.65f, -5.34f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(-1.27f, -4.73f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(-0.82f, -4.14f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(-0.32f, -3.6f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(0.23f, -3.12f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(0.86f, -2.69f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(1.56f, -2.32f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(2.26f, -2.04f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(3f, -1.84f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(3.68f, -1.74f, 0f));
		this.listPosSelect.Add(new UnityEngine.Vector3(4.4f, -1.74f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(-4.4f, -1.99f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(-3.71f, -2.06f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(-3.09f, -2.19f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(-2.4f, -2.42f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(-1.76f, -2.71f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(-1.13f, -3.09f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(-0.56f, -3.52f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(-0.05f, -3.99f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(0.44f, -4.47f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(0.84f, -5.03f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(1.17f, -5.6f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(1.45f, -6.2f, 0f));
		this.listPosLeft.Add(new UnityEngine.Vector3(1.65f, -6.84f, 0f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, 0f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -7.133f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -13.986f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -20.589f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -26.619f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -33.459f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -39.06f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -43.871f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -49.494f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -55.441f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -61.709f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -68.062f));
		this.listRotaLeft.Add(new UnityEngine.Vector3(0f, 0f, -73.98901f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(-4.4f, -1.72f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(-3.67f, -1.74f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(-3.01f, -1.85f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(-2.27f, -2.06f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(-1.58f, -2.35f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(-0.9f, -2.74f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(-0.28f, -3.18f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(0.27f, -3.66f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(0.76f, -4.2f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(1.2f, -4.78f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(1.58f, -5.38f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(1.86f, -6.04f, 0f));
		this.listPosSelectLeft.Add(new UnityEngine.Vector3(2.1f, -6.71f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(-4f, -5f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(-3.48f, -4.53f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(-2.88f, -4.13f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(-2.18f, -3.83f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(-1.46f, -3.66f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(-0.73f, -3.53f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(0f, -3.5f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(0.73f, -3.53f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(1.46f, -3.66f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(2.18f, -3.83f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(2.88f, -4.13f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(3.48f, -4.53f, 0f));
		this.listPosDown.Add(new UnityEngine.Vector3(4f, -5f, 0f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, 47f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, 38f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, 27f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, 20f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, 14f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, 7f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, 0f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, -7f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, -14f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, -20f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, -27f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, -38f));
		this.listRotaDown.Add(new UnityEngine.Vector3(0f, 0f, -47f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(-4.42f, -4.61f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(-3.83f, -4.08f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(-3.14f, -3.63f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(-2.37f, -3.31f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(-1.61f, -3.07f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(-0.8f, -2.93f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(0f, -2.88f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(0.8f, -2.92f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(1.61f, -3.06f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(2.37f, -3.31f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(3.14f, -3.62f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(3.81f, -4.1f, 0f));
		this.listPosSelectDown.Add(new UnityEngine.Vector3(4.37f, -4.65f, 0f));
	}

	public UnityEngine.Vector3 getPosByIndex(int index, int posIndex)
	{
		if (index >= 0 && index < 13)
		{
			if (posIndex == 0)
			{
				return this.listPosDown[index];
			}
			if (posIndex == 1)
			{
				return this.listPos[index];
			}
			return this.listPosLeft[index];
		}
		return default(UnityEngine.Vector3);
	}

	public UnityEngine.Vector3 getPosByIndexAndTotalCard(int index, int totalCard, int posIndex)
	{
		int halfCount = totalCard / 2;
		int offset = 6 - halfCount;
		int slot = index + offset;
		if (slot >= 0 && slot < 13)
		{
			if (posIndex == 0)
			{
				return this.listPosDown[slot];
			}
			if (posIndex == 1)
			{
				return this.listPos[slot];
			}
			return this.listPosLeft[slot];
		}
		return default(UnityEngine.Vector3);
	}

	public UnityEngine.Vector3 getPosSelectByIndex(int index, int posIndex)
	{
		if (index >= 0 && index < 13)
		{
			if (posIndex == 0)
			{
				return this.listPosSelectDown[index];
			}
			if (posIndex == 1)
			{
				return this.listPosSelect[index];
			}
			return this.listPosSelectLeft[index];
		}
		return default(UnityEngine.Vector3);
	}

	public UnityEngine.Vector3 getPosSelectByIndexAndTotalCard(int index, int totalCard, int posIndex)
	{
		int halfCount = totalCard / 2;
		int offset = 6 - halfCount;
		int slot = index + offset;
		if (slot >= 0 && slot < 13)
		{
			if (posIndex == 0)
			{
				return this.listPosSelectDown[slot];
			}
			if (posIndex == 1)
			{
				return this.listPosSelect[slot];
			}
			return this.listPosSelectLeft[slot];
		}
		return default(UnityEngine.Vector3);
	}

	public UnityEngine.Vector3 getRotaByIndex(int index, int posIndex)
	{
		if (index >= 0 && index < 13)
		{
			if (posIndex == 0)
			{
				return this.listRotaDown[index];
			}
			if (posIndex == 1)
			{
				return this.listRota[index];
			}
			return this.listRotaLeft[index];
		}
		return default(UnityEngine.Vector3);
	}

	public UnityEngine.Vector3 getRotaByIndexAndTotalCard(int index, int totalCard, int posIndex)
	{
		int halfCount = totalCard / 2;
		int offset = 6 - halfCount;
		int slot = index + offset;
		if (slot >= 0 && slot < 13)
		{
			if (posIndex == 0)
			{
				return this.listRotaDown[slot];
			}
			if (posIndex == 1)
			{
				return this.listRota[slot];
			}
			return this.listRotaLeft[slot];
		}
		return default(UnityEngine.Vector3);
	}
}
