/*
 * Deck: the card table. The person's hand at the bottom, three computer players (right, top, left)
 * with their avatars, the trash in the middle, the master deck, the money view and its popup, the
 * buttons, and GameManager with DistributeCard. Prefabs (card, card-back stack, loading, "bo luot",
 * "ha bai", win) are kept out of the scene with Engine.Asset. Components are added in the order
 * their Awake and Start need: stacks, views and trash before GameManager, whose Start begins the
 * round; AvatarManager before the avatars that pick from it.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    [Scene("Deck")]
    static void Deck()
    {
        Table(out GameObject manager, out GameObject audio, out GameObject trash, out GameObject master, out GameObject[] players);
        if (AdmodManager.Instance == null)
        {
            // Kept from the menu when the app passes it; made here when Deck is the first scene.
            Ads();
        }

        GameObject ui = Make("ui");
        DeckMoneyManager money = Add<DeckMoneyManager>(Make("DeckMoneyManager", ui));
        money.viewMoneyControll = MoneyView(ui);
        money.popupNoticeControll = Popup(ui);

        GameManager game = Add<GameManager>(manager);
        GameObject play = Button("play", ui, () => game.onClickPlayButton()).gameObject;
        GameObject pass = Button("pass", ui, () => game.triggerButtonGame(0)).gameObject;
        Add<RectTransform>(play);
        Add<RectTransform>(pass);
        play.SetActive(false);
        pass.SetActive(false);
        Button("view", ui, () => game.onChangeViewCard());
        Button("home", ui, () => game.onBackMenuHome());
        SoundButton(ui);

        game.player = players[0];
        game.player1 = players[1];
        game.player2 = players[2];
        game.player3 = players[3];
        game.gameMaster = master;
        game.Trash = trash;
        game.buttonPass = pass;
        game.buttonPlay = play;
        game.audioManager = audio;
        game.canvasMenu = ui;
        game.winPrefab = Prefab("win");
        game.timeDelayAi = 2f;
        game.isDebug = Session.DebugTick;

        DistributeCard deal = Add<DistributeCard>(manager);
        deal.cardPrefab = CardPrefab();
        deal.postCardAIPrefab = Prefab("card back stack");
        deal.scaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        deal.timedeltaCard = 0.05f;
        deal.speedMove = 1f;
        deal.speedPost = 0.25f;
    }

    /// <summary>
    /// What Deck and Debug share: camera, audio, trash, master deck, the four hands (index 0 the
    /// person's) and the manager object with its AvatarManager, on which the avatars draw.
    /// </summary>
    static void Table(out GameObject manager, out GameObject audio, out GameObject trash, out GameObject master, out GameObject[] players)
    {
        Camera();
        audio = Audio();

        manager = Make("GameManager");
        AvatarManager avatars = Add<AvatarManager>(manager);
        avatars.faces = new Sprite[6];
        for (int i = 0; i < avatars.faces.Length; i++) avatars.faces[i] = new Sprite("avatar " + (i + 1));

        trash = Make("trash", null, 0, 0.6f);
        TrashController trashController = Add<TrashController>(trash);
        trashController.scaleCard = new Vector3(0.7f, 0.7f, 1);
        trashController.cardOffset = 0.45f;
        trashController.deltaYUp = 0.3f;
        trashController.colorHideCard = new Color(0.6f, 0.6f, 0.6f);

        master = Make("deck");
        Add<CardStack>(master).isGameDeck = true;
        trashController.cardMaster = master;

        GameObject card = CardPrefab();
        GameObject loading = Prefab("loading"), boluot = Prefab("bo luot"), habai = Prefab("ha bai");
        players = new GameObject[4];
        players[0] = Make("player", null, 0, -3.5f);
        Stack(players[0]);
        CardStackView hand = Add<CardStackView>(players[0]);
        hand.isUser = true;
        hand.faceUp = false;
        hand.posIndexView = Contants.viewDown;
        hand.start = players[0].transform.position;
        hand.localScaleCard = new Vector3(1, 1, 1);
        hand.cardOffset = 0.7f;
        hand.cardPrefab = card;
        hand.loadingPrefab = loading;
        hand.boluotPrefab = boluot;
        hand.habaiPrefab = habai;
        PlayerController person = Add<PlayerController>(players[0]);
        person.Trash = trash;
        person.isPlayFirst = false;
        person.swipeController = Add<Swipe>(players[0]);
        Add<WinWhiteController>(players[0]).Trash = trash;

        float[] xs = { 0, 6.5f, 0, -6.5f }, ys = { 0, 0.5f, 3.2f, 0.5f }, turns = { 0, 90, 0, -90 };
        for (int i = 1; i < 4; i++)
        {
            players[i] = Make("player" + i, null, xs[i], ys[i]);
            Stack(players[i]);
            CardStackView view = Add<CardStackView>(players[i]);
            view.start = players[i].transform.position;
            view.localScaleCard = new Vector3(0.5f, 0.5f, 1);
            view.cardOffset = 0.2f;
            view.rotaValue = turns[i];
            view.faceUp = true;
            view.posIndexView = Contants.viewDown;
            view.cardPrefab = card;
            view.loadingPrefab = loading;
            view.boluotPrefab = boluot;
            view.habaiPrefab = habai;
            AIController ai = Add<AIController>(players[i]);
            ai.indexAI = i;
            ai.Trash = trash;
            ai.audioManager = audio;
            WinWhiteController white = Add<WinWhiteController>(players[i]);
            white.Trash = trash;
            white.indexAI = i;

            GameObject face = Make("avatar" + i, players[i], xs[i] + (i == 2 ? -1.6f : 0), ys[i] + (i == 2 ? 0.6f : 1.6f));
            Add<SpriteRenderer>(face);
            AvatarPlayer avatar = Add<AvatarPlayer>(face);
            avatar.gameManager = manager;
            avatar.sliderStroke = Add<Slider>(Make("timer" + i, face));
            view.avatarController = avatar;
        }
    }

    static void Stack(GameObject go)
    {
        CardStack stack = Add<CardStack>(go);
        stack.duration = 0.5f;
        stack.speedRotation = 0.5f;
        stack.speedMove = 0.5f;
    }

    /// <summary>A card: its face or back, the 52 faces, the move to the trash, a box the size of the card.</summary>
    static GameObject CardPrefab()
    {
        GameObject go = Make("card");
        Add<SpriteRenderer>(go).sprite = new Sprite("back");
        CardModel model = Add<CardModel>(go);
        model.faces = CardFaces();
        model.cardBack = new Sprite("back");
        Add<CardMove>(go).scaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        Add<BoxCollider2D>(go).size = new Vector2(1f, 1.4f);
        return Engine.Asset(go);
    }

    static GameObject Prefab(string sprite) => Engine.Asset(Picture(sprite).gameObject);
}
