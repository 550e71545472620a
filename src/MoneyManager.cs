/*
 * Keeps the player's chip balance and daily reward counters in PlayerPrefs, reached through a
 * lazily created singleton that survives scene loads. The balance is stored as a float under one
 * key and read back as a long. The free-chip and video counters use keys suffixed with the date
 * captured in Start, so each calendar day starts a new count. Every method that changes money
 * reads the balance through getMoney, changes it and writes it back, returning the new value.
 */
using UnityEngine;

public class MoneyManager : MonoBehaviour
{
    private static MoneyManager m_Instance;

    private string dateStrCurrent = string.Empty;

    public static MoneyManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // When no instance exists yet, a new GameObject hosting the component is created;
                // its Awake then assigns m_Instance and keeps it across scenes.
                m_Instance = new GameObject("MoneyManager").AddComponent(typeof(MoneyManager)) as MoneyManager;

            }
            return m_Instance;
        }
    }

    void Awake()
    {

        m_Instance = this;
        DontDestroyOnLoad(this);
    }

    // Start is called before the first frame update
    void Start()
    {
        System.DateTime today = System.DateTime.Today;
        dateStrCurrent = today.ToString("yyyy-MM-dd");
    }

	// Update is called once per frame
	void Update()
	{
		
	}

    public long getMoney(){
		// -1 marks a missing key: the first read seeds the balance with the daily-login amount and
		// stores it.
		long moneyCurrent = (long) PlayerPrefs.GetFloat(Contants.key_money_current, -1);
		if(moneyCurrent < 0){
			moneyCurrent = Contants.moneyDailyLogin;
			PlayerPrefs.SetFloat(Contants.key_money_current, moneyCurrent);
		}
		
		return moneyCurrent;
		
	}

    public long addMoneyVideoAds(){
		long moneyCurrent = getMoney();
		moneyCurrent += Contants.moneyVideoAds;
    	PlayerPrefs.SetFloat(Contants.key_money_current, moneyCurrent);
    	
    	//set len tong so lan da tra thuong trong ngay
    	int totalCountAdsReceved = getTotalFreeChipReceved();
    	totalCountAdsReceved ++;
    	string key_total_video_today = Contants.key_total_video_by_date + dateStrCurrent;
    	PlayerPrefs.SetInt(key_total_video_today, totalCountAdsReceved);
    	
    	return moneyCurrent;
    }
    
    public int getTotalFreeChipReceved()
    {
    	string key_total_video_today = Contants.key_total_video_by_date + dateStrCurrent;
    	int countAdsReceved = PlayerPrefs.GetInt(key_total_video_today, 0);
    	// A missing counter is written as 0 so today's key exists from the first read.
    	if(countAdsReceved == 0)
    	{
    		PlayerPrefs.SetInt(key_total_video_today, countAdsReceved);	
    	}
    	
    	return countAdsReceved;
    }

    public long getFreeChipDaily(){
       
        string key_free_chip_today = Contants.key_free_chip_by_date + dateStrCurrent;

        int countAdsReceved = PlayerPrefs.GetInt(key_free_chip_today, 0);
            if (countAdsReceved == 0)
            {
            return Contants.moneyDailyLogin;
        }

        return 0;
    }

    public long AddMoneyFreeDaily(){
        long moneyCurrent = getMoney();

        long moneyFree = getFreeChipDaily();

        if(moneyFree > 0)
        {
            moneyCurrent += moneyFree;
            
            PlayerPrefs.SetFloat(Contants.key_money_current, moneyCurrent);


            string key_free_chip_today = Contants.key_free_chip_by_date + dateStrCurrent;
            // The flag 1 makes getFreeChipDaily return 0 for the rest of the day, so a second call
            // adds nothing and returns the unchanged balance.
            PlayerPrefs.SetInt(key_free_chip_today, 1);
        }

        return moneyCurrent;
    }

    public long SubMoney(long moneySub)
    {
        long moneyCurrent = getMoney();

        // A deduction larger than the balance is ignored: with 500 chips, SubMoney(700) stores
        // nothing and returns 500.
        if (moneyCurrent >= moneySub) {
            moneyCurrent -= moneySub;
            if (moneyCurrent <= 0) moneyCurrent = 0;

            PlayerPrefs.SetFloat(Contants.key_money_current, moneyCurrent);
        }

        return moneyCurrent;
    }

    public long AddMoney(long moneyAdd)
    {

        long moneyCurrent = getMoney();
        moneyCurrent += moneyAdd;

        PlayerPrefs.SetFloat(Contants.key_money_current, moneyCurrent);

        return moneyCurrent;
    }
}
