/*
 * Keeps a sound on/off button in step with the setting stored in PlayerPrefs. Start shows the
 * matching sprite, and each click flips the stored value, swaps the sprite and notifies SoundCard.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingSound : MonoBehaviour
{

    public Sprite soundOn;
    public Sprite soundOff;
    // Use this for initialization
    void Start()
    {
        // A missing key reads as -1 and is stored as 1, so a first run starts with sound on.
        if (PlayerPrefs.GetInt(Contants.key_sound_setting, -1) == -1)
        {
            PlayerPrefs.SetInt(Contants.key_sound_setting, 1);
        }
        if (PlayerPrefs.GetInt(Contants.key_sound_setting) == 1)
        {
            setOnBt();

        }
        else
        {
            setOffBt();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Needs an Image on the same GameObject.
    /// </summary>
    public void setOnBt()
    {
        Image bt = GetComponent<Image>();
        bt.sprite = soundOn;
    }
    public void setOffBt()
    {
        Image bt = GetComponent<Image>();
        bt.sprite = soundOff;
    }
    public void onClickSetingSound()
    {

        if (PlayerPrefs.GetInt(Contants.key_sound_setting, -1) == -1)
        {
            PlayerPrefs.SetInt(Contants.key_sound_setting, 1);
        }
        // Any stored value other than 1 counts as off, so a click then turns sound on.
        if (PlayerPrefs.GetInt(Contants.key_sound_setting) == 1)
        {
            PlayerPrefs.SetInt(Contants.key_sound_setting, 0);
            setOffBt();
            SoundCard.Instance.onChangeSoundSetting(false);
        }
        else
        {
            PlayerPrefs.SetInt(Contants.key_sound_setting, 1);
            setOnBt();
            SoundCard.Instance.onChangeSoundSetting(true);

        }
    }
}
