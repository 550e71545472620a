/*
 * Tests the Debug and Deck scenes through a Session. Each test sends text commands such as "look"
 * and "gui ...", advances game time with Wait, then checks scene objects it finds by name. Every
 * scene test first clears the HistoryDeck singleton and then opens a new Session. The last test
 * checks the ModelCardDouble rule directly, with no scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DebugTests
{
    static Session Start(string scene, int seed = 5, bool debug = false)
    {
        // HistoryDeck is reached through a static Instance, not through the Session. It is emptied
        // first so that rounds recorded by an earlier test do not leak into this one.
        HistoryDeck.Instance.clearHistory();
        return new Session(scene, seed: seed, debug: debug);
    }

    /// <summary>
    /// Player 0 is the object named "player", and the others are "player1" to "player3".
    /// </summary>
    static GameObject Player(int i) => GameObject.Find(i == 0 ? "player" : "player" + i);

    [Fact]
    public void TheDealerDealsThirteenEachAndPlayerThreePlaysItsChoice()
    {
        var game = Start("Debug");
        string screen = game.Do("look");
        Assert.Contains("gui Chia Bai", screen);
        Assert.Contains("gui Nem la bai", screen);
        game.Do("gui Chia Bai");
        game.Wait(0.1f);
        Assert.Equal(0, GameObject.Find("deck").GetComponent<CardStack>().CardCount);
        for (int i = 0; i < 4; i++) Assert.Equal(13, Player(i).GetComponent<CardStackView>().mapCards.Count);

        Assert.DoesNotContain("ERROR", game.Do("gui Nem la bai"));
        game.Wait(0.5f);
        TrashController trash = GameObject.Find("trash").GetComponent<TrashController>();
        // Card 0 is 3♣ in the suit×13+rank numbering of DeckTests.Name, which the 3♣ sprite check
        // below confirms. Player three is left with 11 of its 13 cards, so both trash cards come
        // from its play.
        Assert.Equal(new[] { 0, 13 }, trash.mapCards.Keys.OrderBy(c => c));
        Assert.Equal(11, Player(3).GetComponent<CardStackView>().mapCards.Count);
        screen = game.Do("look");
        Assert.Contains("sprite 3♣ at", screen);
        Assert.Contains("sprite ha bai", screen);
    }

    [Fact]
    public void TouchMeFlipsTheCardThroughItsFacesThenBackToItsBack()
    {
        var game = Start("Debug");
        Transform card = GameObject.Find("card").transform;
        game.Do("gui Touch Me");
        game.Wait(0.1f);
        // At 0.1 s into the flip the x-scale has shrunk below 1. By 0.6 s the first face, 3♣,
        // shows.
        Assert.True(card.localScale.x < 1);
        game.Wait(0.5f);
        Assert.Contains("sprite 3♣ at", game.Do("look"));
        // Each further tap moves to the next face. After 51 more taps the face is index 51, which
        // is 2♠ (rank 12, suit 3). The next tap shows the back.
        for (int face = 1; face < 52; face++)
        {
            game.Do("gui Touch Me");
            game.Wait(0.6f);
        }
        Assert.Contains("sprite 2♠ at", game.Do("look"));
        game.Do("gui Touch Me");
        game.Wait(0.6f);
        Assert.Equal("back", card.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TheDebugTickDealsTheRiggedHands()
    {
        var game = Start("Deck", seed: 1, debug: true);
        game.Wait(5);
        int[] rigged = { 13, 1, 43, 18, 20, 33, 8, 35, 24, 37, 50, 25, 38 };
        // Order within the hand does not matter, so both sides are sorted before they are
        // compared.
        Assert.Equal(rigged.OrderBy(c => c), Player(0).GetComponent<CardStackView>().mapCards.Keys.OrderBy(c => c));
        Assert.All(new[] { 2, 34, 3, 36, 5, 31, 49 }, c => Assert.True(Player(1).GetComponent<CardStack>().isContaintCardIndex(c)));
    }

    [Fact]
    public void ASwipeOfFortyPixelsSetsOneDirectionForOneFrame()
    {
        var game = Start("Deck");
        Swipe swipe = Player(0).GetComponent<PlayerController>().swipeController;
        // Holds the button at (600,300), moves it by (dx,dy) and samples the four flags right
        // after that frame. One more frame must clear every flag before release, so a swipe is
        // reported for exactly one frame.
        bool[] Drag(float dx, float dy)
        {
            var from = new Vector3(600, 300);
            Input.SetMouse(from, true);
            Engine.Frame();
            Input.SetMouse(from + new Vector3(dx, dy), true);
            Engine.Frame();
            bool[] flags = { swipe.SwipeLeft, swipe.SwipeRight, swipe.SwipeUp, swipe.SwipeDown };
            Engine.Frame();
            Assert.False(swipe.SwipeLeft || swipe.SwipeRight || swipe.SwipeUp || swipe.SwipeDown);
            Input.SetMouse(from + new Vector3(dx, dy), false);
            Engine.Frame();
            return flags;
        }
        // (45,10) reads as right, (30,-35) as down because its y part is larger, (-60,0) as left,
        // and (25,25) sets nothing.
        Assert.Equal(new[] { false, true, false, false }, Drag(45, 10));
        Assert.Equal(new[] { false, false, false, true }, Drag(30, -35));
        Assert.Equal(new[] { true, false, false, false }, Drag(-60, 0));
        Assert.Equal(new[] { false, false, false, false }, Drag(25, 25));
    }

    [Fact]
    public void EachComputerPlayerHasItsOwnAvatarWhoseTimerRunsDownThenStops()
    {
        var game = Start("Debug");
        string[] faces = game.Do("look").Split('\n').Where(line => line.StartsWith("sprite avatar")).ToArray();
        Assert.Equal(3, faces.Length);
        // The text before " at " names the sprite, so three distinct names means three different
        // avatars.
        Assert.Equal(3, faces.Select(line => line.Split(" at ")[0]).Distinct().Count());

        Slider timer = GameObject.Find("timer2").GetComponent<Slider>();
        // The countdown is started for player 2, and its slider is timer2. It must reach 0 and
        // stay there rather than restart.
        Player(2).GetComponent<CardStackView>().onCountDown(2);
        game.Wait(1);
        Assert.Equal(6f, timer.maxValue);
        Assert.InRange(timer.value, 4.9f, 5.1f);
        game.Wait(1.1f);
        Assert.Equal(0f, timer.value);
        game.Wait(1);
        Assert.Equal(0f, timer.value);
    }

    [Fact]
    public void ADoubleIsTwoCardsOfOneRank()
    {
        // 45 % 13 = 6, so 6 and 45 are the same rank in suits 0 and 3. The same card twice, or two
        // different ranks, does not count.
        Assert.True(new ModelCardDouble { cardIndex0 = 6, cardIndex1 = 45 }.isValid());
        Assert.False(new ModelCardDouble { cardIndex0 = 6, cardIndex1 = 6 }.isValid());
        Assert.False(new ModelCardDouble { cardIndex0 = 6, cardIndex1 = 7 }.isValid());
    }
}
