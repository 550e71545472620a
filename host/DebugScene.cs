/*
 * Debug: the Deck table without GameManager, with DebugDealer wired to the master deck and the four
 * stacks (OnGUI "Chia Bai" deals, "Nem la bai" makes player3 play), and one card with CardModel,
 * CardFlipper and DebugChangeCard (OnGUI "Touch Me" flips it through its faces).
 */
using UnityEngine;

public static partial class Scenes
{
    [Scene("Debug")]
    static void DebugTools()
    {
        Table(out GameObject manager, out GameObject audio, out GameObject trash, out GameObject master, out GameObject[] players);
        DebugDealer dealer = Add<DebugDealer>(Make("DebugDealer"));
        dealer.cardMaster = master.GetComponent<CardStack>();
        dealer.player = players[0].GetComponent<CardStack>();
        dealer.player1 = players[1].GetComponent<CardStack>();
        dealer.player2 = players[2].GetComponent<CardStack>();
        dealer.player3 = players[3].GetComponent<CardStack>();

        GameObject card = Make("card", null, 0, -1.5f);
        Add<SpriteRenderer>(card).sprite = new Sprite("back");
        CardModel model = Add<CardModel>(card);
        model.faces = CardFaces();
        model.cardBack = new Sprite("back");
        CardFlipper flipper = Add<CardFlipper>(card);
        flipper.scaleCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0), new Keyframe(1, 1));
        flipper.duration = 0.5f;
        Add<DebugChangeCard>(card).card = card;
    }
}
