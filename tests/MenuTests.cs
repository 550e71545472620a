/*
 * Tests the menu scene: the splash, the daily gift, the stake check before Deck loads, rewarded
 * videos, the sound switch, the no-ads purchase, push, the announcement and MoneyManager's rules.
 * Tests that must see state survive a restart give each Session the same temp prefs file, open a
 * second Session on it and delete it at the end. Menu skips the splash and takes the gift so a
 * test can start from a settled menu.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>
    /// The rewarded-video count is stored under a key that ends in this date, so each day counts on
    /// its own.
    /// </summary>
    static string Today => DateTime.Today.ToString("yyyy-MM-dd");

    /// <summary>The menu after the splash, with the daily gift taken.</summary>
    static Session Menu(string prefs = null)
    {
        var game = new Session(prefs: prefs);
        // The wait covers the two-second splash. "ok" then closes the daily-gift popup.
        game.Wait(3);
        game.Do("press ok");
        game.Wait(1);
        return game;
    }

    [Fact]
    public void SplashShowsThenTheMenuAfterTwoSeconds()
    {
        var game = new Session();
        Assert.Contains("sprite splash", game.Do("look"));
        Assert.DoesNotContain("button play", game.Do("look"));
        game.Wait(2.1f);
        string screen = game.Do("look");
        Assert.DoesNotContain("sprite splash", screen);
        Assert.Contains("button play", screen);
    }

    [Fact]
    public void DailyGiftComesOnceADay()
    {
        // GetTempFileName creates a new empty file, so the session starts with no saved prefs and
        // is offered the gift.
        string prefs = Path.GetTempFileName();
        var game = new Session(prefs: prefs);
        string screen = game.Do("look");
        Assert.Contains("text title: Chúc Mừng", screen);
        Assert.Contains("text message: Hôm Nay Bạn Nhận Được Free", screen);
        Assert.Contains("text chips: 5,000 Chíp", screen);
        game.Do("press ok");
        game.Wait(1);
        Assert.Contains("text money: $ 10,000", game.Do("look"));

        // The same prefs on a new start keep the 10,000 chips and do not offer the gift again that
        // day.
        var again = new Session(prefs: prefs);
        again.Wait(1);
        screen = again.Do("look");
        Assert.Contains("text money: $ 10,000", screen);
        Assert.DoesNotContain("Hôm Nay", screen);
        File.Delete(prefs);
    }

    [Fact]
    public void PlayNeedsTheStakeThenLoadsDeck()
    {
        var game = Menu();
        // Money is stored as a float. 999 is refused with the out-of-chips message, and the scene
        // stays on the menu.
        PlayerPrefs.SetFloat(Contants.key_money_current, 999);
        game.Do("press play");
        Assert.Contains("text message: Bạn Đã Hết Chíp, Nhận Chíp Free Bên Dưới Để Chơi Tiếp.", game.Do("look"));
        Assert.Equal("MenuScenes", Engine.SceneName);

        game.Do("press ok");
        PlayerPrefs.SetFloat(Contants.key_money_current, 1000);
        game.Do("press play");
        // With 1000 the menu object is gone at once, and Deck is the scene 0.2 s later.
        Assert.Null(GameObject.Find("menu"));
        game.Wait(0.2f);
        Assert.Equal("Deck", Engine.SceneName);
    }

    [Fact]
    public void RewardedVideoGivesChipsAndLoadsTheNext()
    {
        var game = Menu();
        for (int video = 1; video <= 2; video++)
        {
            game.Do("press freechip");
            Assert.Contains("text message: Xem hết video bạn sẽ nhận được", game.Do("look"));
            Assert.Contains("rewarded video shown", game.Do("press ok"));
            game.Wait(0.5f);
            Assert.Contains("text message: Bạn Nhận Được Phần Thường", game.Do("look"));
            game.Do("press ok");
            game.Wait(1);
            // Each video adds 5000: 10,000 becomes 15,000, then 20,000.
            Assert.Contains($"text money: $ {10 + 5 * video},000", game.Do("look"));
        }
        Assert.Equal(2, PlayerPrefs.GetInt(Contants.key_total_video_by_date + Today));
    }

    [Fact]
    public void NoRewardWithoutAVideoOrPastTwentyADay()
    {
        var game = Menu();
        // An empty video id makes the next request find no video, so no reward is offered.
        AdmodManager.Instance.androidVideo = "";
        AdmodManager.Instance.RequestRewardBasedVideo();
        game.Wait(0.1f);
        game.Do("press freechip");
        Assert.Contains("text message: Hiện Không Có Phần Thưởng Để  Nhận", game.Do("look"));

        game = Menu();
        // A count at the daily limit for today also refuses the reward.
        PlayerPrefs.SetInt(Contants.key_total_video_by_date + Today, Contants.totalCountVideoAds);
        game.Do("press freechip");
        Assert.Contains("text message: Hiện Không Có Phần Thưởng Để  Nhận", game.Do("look"));
    }

    [Fact]
    public void SoundSwitchIsSavedAndStopsTheMusic()
    {
        string prefs = Path.GetTempFileName();
        var game = Menu(prefs);
        Assert.Contains("sound music (loop)", game.Do("look"));
        game.Do("press sound");
        string screen = game.Do("look");
        Assert.Contains("image sound: sound off", screen);
        Assert.DoesNotContain("sound music", screen);

        var again = new Session(prefs: prefs);
        again.Wait(3);
        screen = again.Do("look");
        Assert.Contains("image sound: sound off", screen);
        Assert.DoesNotContain("sound music", screen);
        // With sound off, sound effects are silent as well. TakeOutput drains what was logged, so
        // each check sees only the call just made.
        SoundCard.Instance.soundTouchPassButton();
        Assert.DoesNotContain("sound: pass", again.TakeOutput());
        again.Do("press sound");
        Assert.Contains("sound music (loop)", again.Do("look"));
        SoundCard.Instance.soundTouchPassButton();
        Assert.Contains("sound: pass", again.TakeOutput());
        File.Delete(prefs);
    }

    [Fact]
    public void NoAdsIsRefusedUnpaidAndRemovesAdsWhenPaid()
    {
        string prefs = Path.GetTempFileName();
        var game = Menu(prefs);
        Assert.Contains("OnPurchaseFailed", game.Do("press noads") + game.Do("wait 0.1"));
        Assert.Contains("OnPurchaseFailed", game.Do("press restore") + game.Do("wait 0.1"));
        Assert.NotEqual(100, PlayerPrefs.GetInt(Contants.key_purchase_noads));

        var menu = MenuManager.Instance;
        // This feeds a paid no-ads product straight into ProcessPurchase. It stores 100 under the
        // no-ads key and removes the banner.
        var paid = new PurchaseEventArgs(new Product(new ProductDefinition(Purchaser.productNoAd, ProductType.NonConsumable)));
        Assert.Equal(PurchaseProcessingResult.Complete, Purchaser.Instance.ProcessPurchase(paid));
        Assert.Equal(100, PlayerPrefs.GetInt(Contants.key_purchase_noads));
        Assert.Contains("banner removed", game.TakeOutput());
        game.Wait(0.1f);
        // The old MenuManager compares equal to null once destroyed, and a new one exists, so the
        // menu scene has been reloaded.
        Assert.True(menu == null && MenuManager.Instance != null);

        var again = new Session(prefs: prefs);
        again.Wait(3);
        again.Do("press ok");
        // After restart the banner is not shown and the free-chip video is not offered.
        Assert.DoesNotContain("banner shown", again.TakeOutput());
        again.Do("press freechip");
        Assert.Contains("Hiện Không Có Phần Thưởng", again.Do("look"));
        File.Delete(prefs);
    }

    [Fact]
    public void PushStartsWithTheMenu()
    {
        var game = new Session();
        string started = game.TakeOutput();
        Assert.Contains("Push: notifications started", started);
        Assert.DoesNotContain("ERROR", started);
    }

    [Fact]
    public void AnnouncementShowsAndCloses()
    {
        var game = Menu();
        game.Do("press announce");
        Assert.True(GameObject.Find("announcement").GetComponent<Canvas>().enabled);
        Assert.Null(GameObject.Find("news"));
        Assert.Contains("button close", game.Do("look"));
        game.Do("press close");
        Assert.Null(GameObject.Find("announcement"));
    }

    [Fact]
    public void MoneyRulesKeepChipsAndCountVideosByDate()
    {
        var game = Menu();
        // Taking 20000 from 10000 leaves 10000 unchanged, while taking 1000 leaves 9000.
        Assert.Equal(10000, MoneyManager.Instance.SubMoney(20000));
        Assert.Equal(9000, MoneyManager.Instance.SubMoney(1000));
        // A count under another date is ignored, so today's count stays 0. The next video adds
        // 5000, giving 14000, and raises the count to 1.
        PlayerPrefs.SetInt(Contants.key_total_video_by_date + "2000-01-01", 20);
        Assert.Equal(0, MoneyManager.Instance.getTotalFreeChipReceved());
        Assert.Equal(14000, MoneyManager.Instance.addMoneyVideoAds());
        Assert.Equal(1, MoneyManager.Instance.getTotalFreeChipReceved());
    }
}
