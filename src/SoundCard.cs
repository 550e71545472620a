/*
 * Static access point for sound: Awake publishes the latest instance, and Start loads the on/off
 * setting from PlayerPrefs. Both play methods check isSoundOn before playing.
 */
using UnityEngine;

public class SoundCard : MonoBehaviour
{
    public static SoundCard Instance;
    public AudioSource sourceBg;
    public AudioClip soundTouchPass;
    public AudioClip soundPostCard;

    AudioSource source;

    bool isSoundOn;
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();


        // On first run no saved value exists, so the read gives -1 and 1 is stored, which starts
        // with sound on.
        if (PlayerPrefs.GetInt(Contants.key_sound_setting, -1) == -1)
        {
            PlayerPrefs.SetInt(Contants.key_sound_setting, 1);
        }

        if (PlayerPrefs.GetInt(Contants.key_sound_setting) == 1)
        {
            isSoundOn = true;
        }
        else
        {
            isSoundOn = false;
        }

        if (!isSoundOn)
        {
            sourceBg.loop = false;
            sourceBg.Stop();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Changes runtime state and background playback only; PlayerPrefs is not written here.
    /// </summary>
    public void onChangeSoundSetting(bool isOn)
    {
        isSoundOn = isOn;
        if (isSoundOn)
        {
            sourceBg.loop = true;
            sourceBg.Play();
        }
        else
        {
            sourceBg.loop = false;
            sourceBg.Stop();
        }
    }

    public void soundTouchPassButton()
    {
        if (isSoundOn)
        {
            source.clip = soundTouchPass;
            source.PlayOneShot(source.clip);
        }
    }

    /// <summary>
    /// The post-card clip loops until stopPlayAudio, which stops the source whether or not sound is
    /// on.
    /// </summary>
    public void startPostCardAniamtion()
    {
        if (isSoundOn)
        {
            source.clip = soundPostCard;
            source.loop = true;
            source.Play();
        }
    }

    public void stopPlayAudio()
    {
        source.loop = false;
        source.Stop();
    }
}
