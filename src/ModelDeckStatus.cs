using System.Collections.Generic;

public class ModelDeckStatus
{
    public int playerHuongXai = -1;

    public List<int> queueWin;

    public int countHit;
    public int totalPassCurrent;
    public ModelDeckStatus()
    {
        queueWin = new List<int>();
    }

}
