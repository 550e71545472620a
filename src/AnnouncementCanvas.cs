/*
 * Shows an announcement by enabling the Canvas on this GameObject and deactivating hideTrans's
 * object; hiding destroys the whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnnouncementCanvas : MonoBehaviour
{
    public RectTransform hideTrans;

    public void OnShow()
    {
        GetComponent<Canvas>().enabled = true;
        hideTrans.gameObject.SetActive(false);
    }

    public void OnHide()
    {
        Debug.LogError("*** OnHide");
        Destroy(gameObject);
    }
}
