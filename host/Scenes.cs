/*
 * The scenes that the code loads, built as a scene file would hold them: each builder, marked with
 * [Scene], creates the objects with the project's components and their inspector values. Helpers
 * below keep the builders short.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[AttributeUsage(AttributeTargets.Method)]
public sealed class SceneAttribute : Attribute
{
    public readonly string Name;
    public SceneAttribute(string name) { Name = name; }
}

public static partial class Scenes
{
    public static void Register()
    {
        foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            SceneAttribute scene = m.GetCustomAttribute<SceneAttribute>();
            if (scene != null) Engine.RegisterScene(scene.Name, () => m.Invoke(null, null));
        }
    }

    /// <summary>A new object in the scene, under a parent if one is given.</summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static void Camera()
    {
        Add<UnityEngine.Camera>(Make("Main Camera"));
    }

    /// <summary>The background music (plays on awake) and the effects source with SoundCard.</summary>
    static GameObject Audio()
    {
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
        return audio;
    }

    static void SoundButton(GameObject parent)
    {
        SettingSound setting = null;
        GameObject soundButton = Button("sound", parent, () => setting.onClickSetingSound()).gameObject;
        Add<Image>(soundButton);
        setting = Add<SettingSound>(soundButton);
        setting.soundOn = new Sprite("sound on");
        setting.soundOff = new Sprite("sound off");
    }

    /// <summary>AdmodManager with non-empty ad unit ids, as the scene file holds them.</summary>
    static void Ads()
    {
        AdmodManager ads = Add<AdmodManager>(Make("AdmodManager"));
        ads.androidAppid = "app-menu";
        ads.androidbanner = "banner-menu";
        ads.androidUnitIds = "interstitial-menu";
        ads.androidVideo = "video-menu";
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(Make(name, parent));
        t.text = text;
        return t;
    }

    static Button Button(string name, GameObject parent, Action onClick)
    {
        Button b = Add<Button>(Make(name, parent));
        b.onClick.AddListener(() => onClick());
        return b;
    }

    static SpriteRenderer Picture(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        SpriteRenderer r = Add<SpriteRenderer>(Make(name, parent, x, y));
        r.sprite = new Sprite(name);
        return r;
    }

    /// <summary>The popup: an Animator whose isShow opens it, with its title, message, money and button.</summary>
    static PopupNoticeControll Popup(GameObject parent = null)
    {
        GameObject go = Make("popup", parent);
        PopupNoticeControll popup = Add<PopupNoticeControll>(go);
        popup.animaControll = Add<Animator>(go);
        popup.txTitle = Label("title", go);
        popup.txMsg = Label("message", go);
        popup.txMoney = Label("chips", go);
        popup.txButton = Label("okLabel", go);
        Button("ok", go, popup.onClickDone);
        return popup;
    }

    static ViewMoneyControll MoneyView(GameObject parent = null)
    {
        GameObject go = Make("moneyView", parent);
        ViewMoneyControll view = Add<ViewMoneyControll>(go);
        view.txMoney = Label("money", go);
        return view;
    }

    /// <summary>Blank card faces named by rank and suit: rank = index % 13 from 3 up to 2, suit = index / 13.</summary>
    static Sprite[] CardFaces()
    {
        string[] ranks = { "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A", "2" };
        string[] suits = { "♣", "♦", "♥", "♠" };
        var faces = new Sprite[52];
        for (int i = 0; i < 52; i++) faces[i] = new Sprite(ranks[i % 13] + suits[i / 13]);
        return faces;
    }
}
