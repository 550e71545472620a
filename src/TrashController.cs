/*
 * Keeps the played cards in two layers: mapCards holds the latest play, and mapCardsOld holds the
 * play before it, dimmed and raised. listCardIndexAll records every index passed in since the last
 * Reset. addCardToTrash rotates the layers and sets sorting orders, and getPostionDesTrash lays
 * out where a new play lands. isNotEnoughtHeo checks rank 12 cards against that record.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrashController : MonoBehaviour
{
    public List<int> listCardIndexAll;
    public Dictionary<int, GameObject> mapCards;
    public Dictionary<int, GameObject> mapCardsOld;
    public GameObject cardMaster;


    public List<int> listSortSprite;

    public Color colorHideCard;

    public Vector3 scaleCard;
    public float cardOffset = 0.5f;
    public float deltaYUp = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        // The collections exist only after Start, so addCardToTrash and Reset must not run
        // earlier.
        mapCards = new Dictionary<int, GameObject>();
        mapCardsOld = new Dictionary<int, GameObject>();
        listSortSprite = new List<int>();
        listCardIndexAll = new List<int>();
    }

    public void addCardToTrash(Dictionary<int, GameObject> mapAdd)
    {
        // Cards from two plays back are destroyed, then the current play becomes the old layer and
        // the new cards become current.
        foreach (int tempKey in mapCardsOld.Keys)
        {
            Destroy(mapCardsOld[tempKey]);
        }

        listSortSprite.Clear();
        mapCardsOld.Clear();

        foreach (int tempKey in mapCards.Keys)
        {
            mapCardsOld.Add(tempKey, mapCards[tempKey]);
            mapCardsOld[tempKey].GetComponent<SpriteRenderer>().color = colorHideCard;
            listSortSprite.Add(tempKey);
        }
        mapCards.Clear();

        foreach (int tempKey in mapAdd.Keys)
        {
            mapCards.Add(tempKey, mapAdd[tempKey]);
            listSortSprite.Add(tempKey);
            listCardIndexAll.Add(tempKey);
        }

        // Empties the caller's dictionary.
        mapAdd.Clear();
        foreach (int tempkey in mapCardsOld.Keys)
        {
            Vector3 posUp = mapCardsOld[tempkey].transform.position;
            posUp.y += deltaYUp;
            mapCardsOld[tempkey].transform.position = posUp;
        }

        // Old cards come first in listSortSprite, so they get the lower orders and the new play
        // draws on top. E.g. two old and three new cards get 0 to 1 and 2 to 4.
        for (int i = 0; i < listSortSprite.Count; i++)
        {
            if (mapCardsOld.ContainsKey(listSortSprite[i]))
            {
                SpriteRenderer renderer = mapCardsOld[listSortSprite[i]].GetComponent<SpriteRenderer>();
                renderer.sortingOrder = i;
            }

            if (mapCards.ContainsKey(listSortSprite[i]))
            {
                SpriteRenderer renderer = mapCards[listSortSprite[i]].GetComponent<SpriteRenderer>();
                renderer.sortingOrder = i;
            }
        }
    }

    /// <summary>
    /// Spreads total positions left to right around this transform, cardOffset apart, with the
    /// centre slot at index total/2. E.g. total 4 with offset 0.5 gives x offsets -1, -0.5, 0, 0.5;
    /// a total of zero gives an empty list.
    /// </summary>
    public List<Vector3> getPostionDesTrash(int total)
    {
        List<Vector3> listPos = new List<Vector3>();
        int mid = total / 2;
        for (int i = 0; i < total; i++)
        {
            if (i < mid)
            {
                int indexon = mid - i;
                float offset = cardOffset * indexon;
                Vector3 posOffset = new Vector3(offset, 0);
                Vector3 posNew = transform.position - posOffset;
                listPos.Add(posNew);
            }
            else
            {
                int indexon = i - mid;
                float offset = cardOffset * indexon;
                Vector3 posOffset = new Vector3(offset, 0);
                Vector3 posNew = transform.position + posOffset;
                listPos.Add(posNew);
            }
        }
        return listPos;
    }

    public void Reset()
    {
        foreach (int tempKey in mapCards.Keys)
        {
            Destroy(mapCards[tempKey]);
        }
        mapCards.Clear();

        foreach (int tempKey in mapCardsOld.Keys)
        {
            Destroy(mapCardsOld[tempKey]);
        }
        mapCardsOld.Clear();

        listSortSprite.Clear();
        listCardIndexAll.Clear();
    }

    public bool isEmtyTrash()
    {
        if (mapCards.Count == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts from the four rank 12 indices and drops those in listCard. Returns true if any of the
    /// rest has not been added since Reset. E.g. listCard [12] with 25 and 38 played gives true,
    /// because 51 is missing.
    /// </summary>
    public bool isNotEnoughtHeo(List<int> listCard)
    {
        bool result = false;
        List<int> listAllHeo = new List<int>();
        listAllHeo.Add(12);
        listAllHeo.Add(25);
        listAllHeo.Add(38);
        listAllHeo.Add(51);

        foreach (int tempKey in listCard)
        {
            if (listAllHeo.Contains(tempKey))
            {
                listAllHeo.Remove(tempKey);
            }
        }

        foreach (int tempKey in listAllHeo)
        {
            if (!listCardIndexAll.Contains(tempKey))
            {
                result = true;
                break;
            }
        }

        return result;
    }
}
