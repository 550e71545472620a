/*
 * MenuScenes: the splash over the inactive menu panel, chips and their popup, the services that
 * live on (money, ads, billing, push, sound), and the menu's buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    [Scene("MenuScenes")]
    static void MenuScenes()
    {
        Camera();
        GameObject music = Make("music");
        AudioSource bg = Add<AudioSource>(music);
        bg.clip = new AudioClip("music");
        bg.loop = bg.playOnAwake = true;
        GameObject audio = Make("audio");
        SoundCard sound = Add<SoundCard>(audio);
        Add<AudioSource>(audio);
        sound.sourceBg = bg;
        sound.soundTouchPass = new AudioClip("pass");
        sound.soundPostCard = new AudioClip("deal");

        Add<MoneyManager>(Make("MoneyManager"));
        AdmodManager ads = Add<AdmodManager>(Make("AdmodManager"));
        ads.androidAppid = "app-menu";
        ads.androidbanner = "banner-menu";
        ads.androidUnitIds = "interstitial-menu";
        ads.androidVideo = "video-menu";
        Add<Purchaser>(Make("Purchaser"));
        IAPManager iap = Add<IAPManager>(Make("IAPManager"));
        Add<OneSignalController>(Make("OneSignalController"));

        GameObject menu = Make("menu");
        menu.SetActive(false);
        Picture("splash").gameObject.AddComponent<FlashGS5>().menu = menu;

        MenuManager manager = Add<MenuManager>(Make("MenuManager"));
        manager.viewMoneyControll = MoneyView();
        manager.popupNoticeControll = Popup();
        Button("play", menu, () => manager.triggerMenuBehaviour(0));
        Button("freechip", menu, manager.onClickFreeChip);
        SettingSound setting = null;
        GameObject soundButton = Button("sound", menu, () => setting.onClickSetingSound()).gameObject;
        Add<Image>(soundButton);
        setting = Add<SettingSound>(soundButton);
        setting.soundOn = new Sprite("sound on");
        setting.soundOff = new Sprite("sound off");
        Button("noads", menu, iap.onClickBuyNoAds);
        Button("restore", menu, iap.onClickRestoreNoAds);

        GameObject news = Make("news", menu);
        Add<RectTransform>(news);
        GameObject announcement = Make("announcement");
        Add<Canvas>(announcement).enabled = false;
        AnnouncementCanvas canvas = Add<AnnouncementCanvas>(announcement);
        canvas.hideTrans = news.GetComponent<RectTransform>();
        Button("announce", menu, canvas.OnShow);
        Button("close", announcement, canvas.OnHide);
    }
}
