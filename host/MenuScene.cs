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
        Audio();

        // Ads here makes the AdmodManager that the Deck builder looks for through
        // AdmodManager.Instance before making its own.
        Add<MoneyManager>(Make("MoneyManager"));
        Ads();
        Add<Purchaser>(Make("Purchaser"));
        IAPManager iap = Add<IAPManager>(Make("IAPManager"));
        Add<OneSignalController>(Make("OneSignalController"));

        GameObject menu = Make("menu");
        // The menu and all buttons under it start inactive, so Session's press and look skip them
        // until menu is activated; FlashGS5 on the splash is handed the menu object.
        menu.SetActive(false);
        Picture("splash").gameObject.AddComponent<FlashGS5>().menu = menu;

        MenuManager manager = Add<MenuManager>(Make("MenuManager"));
        // The money view and popup get no parent, so they stay shown while menu is inactive.
        manager.viewMoneyControll = MoneyView();
        manager.popupNoticeControll = Popup();
        Button("play", menu, () => manager.triggerMenuBehaviour(0));
        Button("freechip", menu, manager.onClickFreeChip);
        SoundButton(menu);
        Button("noads", menu, iap.onClickBuyNoAds);
        Button("restore", menu, iap.onClickRestoreNoAds);

        GameObject news = Make("news", menu);
        Add<RectTransform>(news);
        GameObject announcement = Make("announcement");
        // The disabled canvas hides close from look and press until the canvas is enabled.
        Add<Canvas>(announcement).enabled = false;
        AnnouncementCanvas canvas = Add<AnnouncementCanvas>(announcement);
        canvas.hideTrans = news.GetComponent<RectTransform>();
        Button("announce", menu, canvas.OnShow);
        Button("close", announcement, canvas.OnHide);
    }
}
