/*
 * Shared constants: view slots, player ids with player_NULL (-1) for no player, and position and
 * rotation values for the pass and play buttons in each view. It also holds PlayerPrefs key
 * strings and money amounts.
 */
using UnityEngine;

public static class Contants
{
    public const int viewDown = 0;
    public const int viewRight = 1;
    public const int viewLeft = 2;

    /// <summary>
    /// Default value of ModelDeckStatus.playerHuongXai.
    /// </summary>
    public const int player_NULL = -1;
    public const int player0 = 0;
    public const int player1 = 1;
    public const int player2 = 2;
    public const int player3 = 3;

    //only Tala
    public static Vector3 posBtPassRight = new Vector3(52f, -268.1f, 0.0f);
    /// <summary>
    /// The left-side values mirror the right-side ones with x and z negated.
    /// </summary>
    public static Vector3 rotaBtPassRight = new Vector3(0.0f, 0.0f, 3.09f);
    public static Vector3 posBtPlayRight = new Vector3(143.9f, -256.1f, 0.0f);
    public static Vector3 rotaBtPlayRight = new Vector3(0.0f, 0.0f, 11.3f);

    public static Vector3 posBtPassLeft = new Vector3(-52f, -268.1f, 0.0f);
    public static Vector3 rotaBtPassLeft = new Vector3(0.0f, 0.0f, -3.09f);
    public static Vector3 posBtPlayLeft = new Vector3(-143.9f, -256.1f, 0.0f);
    public static Vector3 rotaBtPlayLeft = new Vector3(0.0f, 0.0f, -11.3f);

    public static Vector3 posBtPassDown = new Vector3(59.0f, -200.0f, 0);
    public static Vector3 rotaBtPassDown = new Vector3(0.0f, 0.0f, 3.09f);
    public static Vector3 posBtPlayDown = new Vector3(-59.0f, -200.0f, 0);
    public static Vector3 rotaBtPlayDown = new Vector3(0.0f, 0.0f, -4.234f);


    /// <summary>
    /// Key names for saved settings; SoundCard reads key_sound_setting from PlayerPrefs, so
    /// renaming it loses the value already saved under it.
    /// </summary>
    public static string key_sound_setting = "key_sound_setting";
    public static string key_purchase_noads = "key_penwinpurchase_noads";
    public static string key_money_current = "key_djktuant38awh2uhehfu";
    public static string key_total_video_by_date = "key_total_video_by_date";
    public static string key_free_chip_by_date = "key_free_chip_by_date";
    //money
    public static long moneyDailyLogin = 5000;
    public static long moneyVideoAds = 5000;
    public static long moneyPerRound = 1000;
    public static int totalCountVideoAds = 20;
    public static long moneyWin1 = 6000;
    public static long moneyWin2 = 2000;
    public static long moneyWin3 = 4000;
    public static long moneyWin4 = 6000;
}
