using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class IAPManager : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void onClickBuyNoAds()
    {
        Purchaser.Instance.BuyNoAd();
    }

    public void onClickRestoreNoAds()
    {
        Purchaser.Instance.BuyNoAd();
    }
}
