/*
 * Drives the main menu: it shows the chip balance, grants the daily free chips, starts a game and
 * offers rewarded videos for extra chips. Balance changes go through MoneyManager and are
 * announced by PopupNoticeControll, whose callback animates ViewMoneyControll to the new amount
 * once the player confirms. The rewarded-video flow spans AdmodManager: onClickFreeChip shows the
 * video, onEventRewardVideo marks the reward, and onEventCloseVideoAd credits it and requests the
 * next video.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{

    public static MenuManager Instance;

    public ViewMoneyControll viewMoneyControll;

    private bool isRewardVideos = false;
    public PopupNoticeControll popupNoticeControll;

    private string URL_RATE_IOS = "itms-apps://itunes.apple.com/app/id1400099034";

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        onSetData();
    }

    public void onSetData()
    {
        long moneyCurrent = MoneyManager.Instance.getMoney();
        viewMoneyControll.updateMoneyWithAnimation(moneyCurrent);

        long freeMoney = MoneyManager.Instance.getFreeChipDaily();

        // getFreeChipDaily is positive only until today's grant is recorded, so this popup appears
        // at most once per stored date.
        if (freeMoney > 0)
        {
            //da bang tien free ngay hom nay
            moneyCurrent = MoneyManager.Instance.AddMoneyFreeDaily();
            // The lambda captures moneyCurrent after the grant, so the display animates to the new
            // balance only when the popup's button is pressed.
            popupNoticeControll.SetEventCallback(() =>
            {
                viewMoneyControll.updateMoneyWithAnimation(moneyCurrent);
            });
            popupNoticeControll.setDataContent("Chúc Mừng", "Hôm Nay Bạn Nhận Được Free", Contants.moneyDailyLogin);
            popupNoticeControll.onShowPopup();
        }

    }


    public void triggerMenuBehaviour(int i)
    {
        switch (i)
        {
            case 0:
               long moneyC = MoneyManager.Instance.getMoney();
                if (moneyC >= Contants.moneyPerRound)
                {
                    //load scene
                    GameObject go = GameObject.Find("menu");
                    go.SetActive(false);
                    StartCoroutine(AsynchronousLoad("Deck"));
                }
                else
                {
                    popupNoticeControll.setDataContent(string.Empty, "Bạn Đã Hết Chíp, Nhận Chíp Free Bên Dưới Để Chơi Tiếp.", 0);
                    popupNoticeControll.onShowPopup();
                }
            break;
            case 1:
                break;   
        }
    }


    IEnumerator AsynchronousLoad(string scene)
    {
        yield return null;

        //Begin to load the Scene you specify
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        //Don't let the Scene activate until you allow it to
        ao.allowSceneActivation = false;
        while (!ao.isDone)
        {
            // Check if the load has finished
            if (ao.progress == 0.9f)
            {
                // Unity's load progress stops at 0.9 while activation is held back, so that value
                // means loading has finished and the scene may now switch in.
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    public void onClickFreeChip()
    {
        int numberFreeChip = MoneyManager.Instance.getTotalFreeChipReceved();
        bool isEventRun = false;
        // The video is offered only while today's count of rewarded chips is below the daily limit
        // and a video is already loaded. Every other case falls through to the no-reward popup.
        if (numberFreeChip < Contants.totalCountVideoAds)
        {
            if (AdmodManager.Instance.IsLoadedVideo)
            {
                popupNoticeControll.setDataContent(string.Empty, "Xem hết video bạn sẽ nhận được", Contants.moneyVideoAds);
                popupNoticeControll.SetEventCallback(() =>
                {
                    // Clearing the flag before showing means only a reward event from this view
                    // can set it again.
                    isRewardVideos = false;
                    AdmodManager.Instance.ShowRewardBasedVideo();
                });
                popupNoticeControll.onShowPopup();

                isEventRun = true;
            }
        }

        if (!isEventRun)
        {
            popupNoticeControll.setDataContent(string.Empty, "Hiện Không Có Phần Thưởng Để  Nhận", 0);
            popupNoticeControll.onShowPopup();
        }
    }

    public void onEventCloseVideoAd()
    {
        
        // isRewardVideos is set by onEventRewardVideo; closing a video without that event credits
        // nothing and requests no new video.
        if (isRewardVideos)
        {
            isRewardVideos = false;
            long moneyCurrent = MoneyManager.Instance.addMoneyVideoAds();
            popupNoticeControll.SetEventCallback(() =>
            {
                viewMoneyControll.updateMoneyWithAnimation(moneyCurrent);
            });
            popupNoticeControll.setDataContent("Chúc Mừng", "Bạn Nhận Được Phần Thường", Contants.moneyVideoAds);
            popupNoticeControll.onShowPopup();
            AdmodManager.Instance.RequestRewardBasedVideo();

        }
    }

    public void onEventRewardVideo()
    {
        isRewardVideos = true;
    }
}
