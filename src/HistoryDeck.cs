/*
 * Lazily created, process-wide list of ModelDeckStatus entries, newest last. addDeckStatus
 * appends, getCurrentDeck reads the last entry and getLastDeck the one before it.
 */
using System.Collections.Generic;

public class HistoryDeck
{
    static HistoryDeck instance;
    public List<ModelDeckStatus> listDeck;
    private HistoryDeck()
    {
        if (listDeck == null)
        {
            listDeck = new List<ModelDeckStatus>();
        }
    }

    public static HistoryDeck Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HistoryDeck();
            }
            return instance;
        }
    }

    /// <summary>
    /// Equals the position the next added deck will take.
    /// </summary>
    public int getIndexDeck()
    {
        int index = listDeck.Count;
        return index;
    }

    public void clearHistory()
    {
        listDeck.Clear();
    }

    public void addDeckStatus(ModelDeckStatus deckStatus)
    {
        listDeck.Add(deckStatus);
    }

    /// <summary>
    /// Needs at least one entry; on an empty list the index -1 throws.
    /// </summary>
    public ModelDeckStatus getCurrentDeck()
    {
        return listDeck[listDeck.Count - 1];
    }

    public ModelDeckStatus getLastDeck()
    {
        if (listDeck.Count >= 2)
        {
            return listDeck[listDeck.Count - 2];
        }
        return null;
    }
}
