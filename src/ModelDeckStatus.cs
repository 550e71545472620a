/*
 * One HistoryDeck entry; PlayerController appends to queueWin and increments countHit.
 */
using System.Collections.Generic;

public class ModelDeckStatus
{
    public int playerHuongXai = Contants.player_NULL;

    public List<int> queueWin;

    public int countHit;
    public int totalPassCurrent;
    public ModelDeckStatus()
    {
        queueWin = new List<int>();
    }

}
