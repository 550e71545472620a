/*
 * Plays the Deck scene by seed and chip count. Whole-round tests let the game loop run, with the
 * person moving through "tap" and "press" commands. Rule tests first call Table to stop the loop.
 * They then build hands with Hand and the table with Trash, and ask RuleGameUtils,
 * WinWhiteController or AIController for their answer. Cards are written as names such as "10♠".
 * Cards and Name convert between a name and the index suit×13+rank, where rank 0 is "3" and rank
 * 12 is "2".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DeckTests
{
    static readonly string[] Ranks = { "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A", "2" };
    /// <summary>
    /// This is the chip change for finishing 1st to 4th. Round tests also subtract 1000, the next
    /// round's stake: a 20000 start shows 19000 one second in. For example, third place gives 19000
    /// − 4000 − 1000 = 14000.
    /// </summary>
    static readonly long[] ChipsByPlace = { 6000, -2000, -4000, -6000 };

    static string Name(int card) => Ranks[card % 13] + "♣♦♥♠"[card / 13];
    static int[] Cards(string names) => names.Split(' ', StringSplitOptions.RemoveEmptyEntries)
        .Select(n => "♣♦♥♠".IndexOf(n[^1]) * 13 + Array.IndexOf(Ranks, n[..^1])).ToArray();
    static GameObject Player(int i) => GameObject.Find(i == 0 ? "player" : "player" + i);
    static CardStackView View(int i) => Player(i).GetComponent<CardStackView>();
    static TrashController TrashNow => GameObject.Find("trash").GetComponent<TrashController>();
    /// <summary>
    /// The pass button exists only while the person may move, so finding it stands for "the
    /// person's turn".
    /// </summary>
    static bool PersonsTurn => GameObject.Find("pass") != null;

    /// <summary>Deck started on a device holding these chips; a new start of the app has no history.</summary>
    static Session Start(int seed, long chips)
    {
        HistoryDeck.Instance.clearHistory();
        string prefs = Path.Combine(Path.GetTempPath(), "deck-tests.prefs");
        // The prefs file holds one key-tab-value line that sets the starting chips.
        File.WriteAllText(prefs, Contants.key_money_current + "\t" + chips + "\n");
        return new Session("Deck", prefs, seed);
    }

    /// <summary>The Deck scene's objects with the game loop stopped, so that a test sets up hands and trash itself.</summary>
    static Session Table()
    {
        Session game = Start(1, 20000);
        // Stops the GameManager's coroutines and disables it. It also stops DistributeCard's
        // coroutines. Nothing is then dealt or played on its own, and the hands and trash a test
        // builds stay as built.
        GameManager.Instance.StopAllCoroutines();
        GameManager.Instance.enabled = false;
        DistributeCard.Instance.StopAllCoroutines();
        return game;
    }

    static CardStackView Hand(int player, string cards, string selected = "")
    {
        CardStackView view = View(player);
        // Clears the cards, selections, pass flag and cut-in flag, so an earlier setup cannot leak
        // into this one.
        view.RemoveAllCard();
        view.mapSelectCards.Clear();
        view.listSelectCardSort.Clear();
        view.setIsPass(false);
        view.isInsertPlay = false;
        Engine.Frame();
        foreach (int card in Cards(cards)) view.GetComponent<CardStack>().Push(card);
        Engine.Frame();
        // This indexes view.mapCards, so it runs after the frame that follows the pushes. Each
        // selected name must also be in cards, or the lookup throws.
        foreach (int card in Cards(selected)) view.addCardSelect(card, view.mapCards[card]);
        return view;
    }

    static TrashController Trash(string cards)
    {
        TrashController trash = TrashNow;
        trash.Reset();
        var played = new Dictionary<int, GameObject>();
        // All cards go to the trash as one play. An empty string leaves the trash reset and empty.
        // A repeated name makes Dictionary.Add throw.
        foreach (int card in Cards(cards))
        {
            GameObject go = UnityEngine.Object.Instantiate(View(0).cardPrefab);
            go.GetComponent<CardModel>().cardIndex = card;
            played.Add(card, go);
        }
        if (played.Count > 0) trash.addCardToTrash(played);
        return trash;
    }

    /// <summary>
    /// Rank decides first, and suit breaks a tie. Example: 9♥ (32) beats 9♦ (19) because both have
    /// rank 6 and suit 2 &gt; 1.
    /// </summary>
    static bool Beats(int card, int top) => card % 13 > top % 13 || (card % 13 == top % 13 && card / 13 > top / 13);

    /// <summary>The person's move: the lowest card to lead or to beat a single card, else pass.</summary>
    static string Move(Session game)
    {
        Dictionary<int, GameObject> trash = TrashNow.mapCards;
        List<int> hand = View(0).mapCards.Keys.ToList();
        // On an empty trash it leads with the first key of the hand. On a single card it plays the
        // first card that beats it, or -1 if none does. On any multi-card trash it passes.
        int pick = trash.Count == 0 ? hand[0] : trash.Count == 1 ? hand.FirstOrDefault(c => Beats(c, trash.Keys.First()), -1) : -1;
        return pick < 0 ? game.Do("press pass") : game.Do("tap " + Name(pick)) + game.Do("press play");
    }

    [Fact]
    public void ARoundIsPlayedToItsEndWithChipsByPlaceThenTheNextRoundAfterTheAd()
    {
        var game = Start(4, 20000);
        game.Wait(1);
        Assert.Contains("text money: $ 19,000", game.Do("look"));
        while (!DistributeCard.Instance.isEndAnimation) game.Wait(0.1f);
        string screen = game.Do("look");
        for (int i = 0; i < 4; i++) Assert.Equal(13, View(i).mapCards.Count);
        Assert.All(View(0).mapCards.Keys, card => Assert.Contains($"sprite {Name(card)} at", screen));
        Assert.Equal(3, screen.Split('\n').Count(line => line.StartsWith("sprite card back stack")));
        // The computers' cards are dealt hidden. Only the person's 13 sprites show, plus three
        // face-down stacks.
        Assert.All(Enumerable.Range(1, 3).SelectMany(i => View(i).mapCards.Values), card => Assert.False(card.GetComponent<SpriteRenderer>().enabled));
        Assert.DoesNotContain("button play", screen);
        // Whoever holds card 0 (3♣) leads the first round, so that player's hand is 13 minus the
        // cards now on the trash.
        int holder = Enumerable.Range(0, 4).Single(i => View(i).mapCards.ContainsKey(0));

        while (!PersonsTurn) game.Wait(0.1f);
        Assert.Contains(0, TrashNow.mapCards.Keys);
        Assert.Equal(13 - TrashNow.mapCards.Count, View(holder).mapCards.Count);
        int lowest = View(0).mapCards.Keys.First();
        GameObject card = View(0).mapCards[lowest];
        float y = card.transform.position.y;
        // The first tap raises the card and the second lowers it again. After a third tap, "play"
        // leaves the card in the hand and the play button stays. A tap to deselect then lets
        // "pass" end the turn.
        game.Do("tap " + Name(lowest));
        Assert.True(card.transform.position.y > y);
        game.Do("tap " + Name(lowest));
        Assert.Equal(y, card.transform.position.y);
        game.Do("tap " + Name(lowest));
        game.Do("press play");
        Assert.True(View(0).mapCards.ContainsKey(lowest));
        Assert.Contains("button play", game.Do("look"));
        game.Do("tap " + Name(lowest));
        game.Do("press pass");
        Assert.DoesNotContain("button pass", game.Do("look"));

        while (!PersonsTurn) game.Wait(0.1f);
        int hand = View(0).mapCards.Count;
        // The person's turn timer runs out between 49.5 s and 50.1 s. It then counts as a pass and
        // the hand is left unchanged.
        game.Wait(49.5f);
        Assert.True(PersonsTurn);
        game.Wait(0.6f);
        Assert.False(PersonsTurn);
        Assert.True(View(0).isPass);
        Assert.Equal(hand, View(0).mapCards.Count);

        string said = "";
        // getIndexDeck reaching 2 means the first round is recorded and the next has begun. Move's
        // output is collected so the ad and round-end lines can be checked.
        while (HistoryDeck.Instance.getIndexDeck() < 2)
        {
            if (PersonsTurn) said += Move(game);
            said += game.Do("wait 0.5");
        }
        List<int> places = HistoryDeck.Instance.getLastDeck().queueWin;
        // queueWin lists players in finishing order, so a place is the index of player 0 plus one.
        int place = places.IndexOf(0) + 1;
        Assert.Equal(3, place);
        Assert.Equal(19000 + ChipsByPlace[place - 1] - 1000, MoneyManager.Instance.getMoney());
        Assert.Contains("Ads: interstitial shown", said);
        Assert.Contains("penwin: round end", said);

        while (!DistributeCard.Instance.isEndAnimation || (TrashNow.mapCards.Count == 0 && !PersonsTurn)) game.Wait(0.1f);
        Assert.Equal(places[0] == 0, PersonsTurn);
        for (int i = 0; i < 4; i++) Assert.Equal(i == places[0] ? 13 - TrashNow.mapCards.Count : 13, View(i).mapCards.Count);
        Assert.Contains("text money: $ 14,000", game.Do("look"));

        RectTransform pass = GameManager.Instance.buttonPass.GetComponent<RectTransform>();
        Vector3[] passAt = { Contants.posBtPassRight, Contants.posBtPassLeft, Contants.posBtPassDown };
        // Each press of "view" moves to the next layout. Press k puts the pass button at
        // passAt[k−1] and the cards at layout k % 3, so the third press returns the cards to
        // layout 0.
        for (int view = 0; view < 3; view++)
        {
            game.Do("press view");
            Assert.Equal(passAt[view].x, pass.anchoredPosition.x);
            Assert.Equal(PositionCardUtils.Instance.getPosByIndexAndTotalCard(0, 13, (view + 1) % 3), View(0).mapCards.Values.First().transform.position);
        }
        // Leaving for the menu also resets the round count to 0.
        Assert.DoesNotContain("ERROR", game.Do("press home"));
        Assert.Equal("MenuScenes", Engine.SceneName);
        Assert.Equal(0, HistoryDeck.Instance.getIndexDeck());
    }

    [Fact]
    public void APersonLastOnTheTableWithACardStillSelectedPlaysOutTheHandAndPaysFourthPlace()
    {
        var game = Start(7, 14000);
        while (!PersonsTurn) game.Wait(0.1f);
        // One card is selected but never played. The person then passes every turn and must still
        // finish without error, in fourth place: 13000 − 6000 − 1000 = 6000.
        string said = game.Do("tap " + Name(View(0).mapCards.Keys.First()));
        while (HistoryDeck.Instance.getIndexDeck() < 2)
            said += game.Do(PersonsTurn ? "press pass" : "wait 0.5");
        Assert.DoesNotContain("ERROR", said);
        Assert.Contains("penwin: round end", said);
        Assert.Equal(3, HistoryDeck.Instance.getLastDeck().queueWin.IndexOf(0));
        Assert.Equal(13000 + ChipsByPlace[3] - 1000, MoneyManager.Instance.getMoney());
    }

    [Fact]
    public void APersonGoingOutAfterTheLastComputerPassedLetsItLeadAndTheRoundEnds()
    {
        var game = Start(33, 20000);
        // The cap of 400 half-second waits keeps the test from looping forever. The ?. makes a
        // missing round fail the assert instead of throwing.
        for (int i = 0; i < 400 && HistoryDeck.Instance.getIndexDeck() < 2; i++)
        {
            if (PersonsTurn) Move(game);
            game.Wait(0.5f);
        }
        Assert.Equal(new List<int> { 2, 1, 0, 3 }, HistoryDeck.Instance.getLastDeck()?.queueWin);
        Assert.Equal(19000 + ChipsByPlace[2] - 1000, MoneyManager.Instance.getMoney());
    }

    [Fact]
    public void ATapPicksTheHandsCardUnderACardThatIsNotInTheHand()
    {
        var game = Table();
        CardStackView other = Hand(1, "5♣");
        CardStackView person = Hand(0, "9♦");
        Transform under = other.mapCards[Cards("5♣")[0]].transform, card = person.mapCards[Cards("9♦")[0]].transform;
        // Player 1's card is placed at the same position and scale as the person's 9♦. The tap
        // must still select the 9♦ from the person's own hand.
        under.position = card.position;
        under.localScale = card.localScale;
        card.GetComponent<SpriteRenderer>().enabled = true;
        // Touch is turned on by hand, since Table stopped the loop that would do it.
        Player(0).GetComponent<PlayerController>().isAlowTouchGame = true;
        Assert.DoesNotContain("ERROR", game.Do("tap 9♦"));
        Assert.Equal(Cards("9♦"), person.mapSelectCards.Keys);
    }

    [Fact]
    public void PassingWithFiveConsecutivePairsWhoseHighFourBeatTheTrashKeepsTheCutIn()
    {
        Table();
        // The hand holds five pairs in a row, 4 to 8. Its four highest pairs, 5♥5♠ to 8♥8♠, beat
        // the 5–8 pairs on the trash suit for suit. Button 0 is expected to keep isInsertPlay set.
        CardStackView person = Hand(0, "4♣ 4♦ 5♥ 5♠ 6♥ 6♠ 7♥ 7♠ 8♥ 8♠");
        Trash("5♣ 5♦ 6♣ 6♦ 7♣ 7♦ 8♣ 8♦");
        GameManager.Instance.triggerButtonGame(0);
        Assert.True(person.isInsertPlay);
    }

    [Fact]
    public void AnInstantWinEndsTheRoundWithItsChipsAndTheNextIsDealtClean()
    {
        var game = Start(6, 20000);
        while (TrashNow.mapCards.Count == 0) game.Wait(0.1f);
        Assert.Equal(12, TrashNow.mapCards.Count);
        Assert.Equal(new List<int> { 1 }, HistoryDeck.Instance.getCurrentDeck().queueWin);
        game.Wait(1);
        // The money is 7000 below the start: the 1000 stake plus 6000 lost.
        Assert.Contains("text money: $ 13,000", game.Do("look"));

        while (HistoryDeck.Instance.getIndexDeck() < 2) game.Wait(0.1f);
        do game.Wait(0.1f); while (!DistributeCard.Instance.isEndAnimation);
        // The next round takes its stake from 13000. All 52 card objects are active, so no copies
        // are left over from the round before.
        Assert.Equal(12000, MoneyManager.Instance.getMoney());
        Assert.Equal(52, Engine.Objects.Count(go => go.activeInHierarchy && go.GetComponent<CardModel>() != null));
    }

    [Fact]
    public void TooFewChipsShowThePopupWhoseOkGoesBackToTheMenu()
    {
        var game = Start(1, 500);
        game.Wait(1);
        string screen = game.Do("look");
        // With 500 chips no cards are dealt. The popup shows, and its ok button leads back to the
        // menu.
        Assert.Contains("text message: Bạn Không Đủ Chíp Để Chơi Tiếp", screen);
        Assert.Contains("text money: $ 500", screen);
        Assert.Equal(0, Player(0).GetComponent<CardStack>().CardCount);
        game.Do("press ok");
        Assert.Equal("MenuScenes", Engine.SceneName);
    }

    [Theory]
    // on an empty trash: single, pair, triple, straight (never through a 2), consecutive pairs, four of a kind
    [InlineData("", "9♦", false, 4, true)]
    [InlineData("", "9♦ 9♠", false, 4, true)]
    [InlineData("", "9♦ 10♠", false, 4, false)]
    [InlineData("", "9♣ 9♦ 9♠", false, 4, true)]
    [InlineData("", "9♦ 10♠ J♣ Q♥", false, 4, true)]
    [InlineData("", "K♦ A♠ 2♣", false, 4, false)]
    [InlineData("", "4♣ 4♦ 5♥ 5♠ 6♣ 6♦", false, 4, true)]
    [InlineData("", "7♣ 7♦ 7♥ 7♠", false, 4, true)]
    // the first play of the first round holds 3♣
    [InlineData("", "4♣", true, 4, false)]
    [InlineData("", "3♣ 4♦ 5♥", true, 4, true)]
    // beating the trash: higher rank, or the same rank with a higher suit; the same kind and size
    [InlineData("9♦", "9♥", false, 4, true)]
    [InlineData("9♦", "9♣", false, 4, false)]
    [InlineData("9♦ 9♥", "9♣ 9♠", false, 4, true)]
    [InlineData("9♦ 9♥", "2♠ 4♣", false, 4, false)]
    [InlineData("6♣ 6♦ 6♥", "7♣ 7♦ 7♥", false, 4, true)]
    [InlineData("5♣ 6♦ 7♥", "5♦ 6♥ 7♣", false, 4, false)]
    [InlineData("5♣ 6♦ 7♥", "6♣ 7♦ 8♥ 9♠", false, 4, false)]
    [InlineData("4♣ 4♦ 5♥ 5♠ 6♣ 6♦", "5♣ 5♦ 6♥ 6♠ 7♣ 7♦", false, 4, true)]
    [InlineData("5♣ 5♦ 5♥ 5♠", "9♣ 9♦ 9♥ 9♠", false, 4, true)]
    // cutting 2s: a single 2 by four of a kind or three pairs, a pair of 2s only by four pairs
    [InlineData("2♠", "7♣ 7♦ 7♥ 7♠", false, 4, true)]
    [InlineData("2♠", "4♣ 4♦ 5♥ 5♠ 6♣ 6♦", false, 4, true)]
    [InlineData("2♣ 2♦", "4♣ 4♦ 5♥ 5♠ 6♣ 6♦", false, 4, false)]
    [InlineData("2♣ 2♦", "4♣ 4♦ 5♥ 5♠ 6♣ 6♦ 7♣ 7♦", false, 4, true)]
    [InlineData("4♣ 4♦ 5♥ 5♠ 6♣ 6♦", "7♣ 7♦ 7♥ 7♠", false, 4, true)]
    // the last player left plays whatever remains
    [InlineData("2♠", "4♣ 9♦", false, 1, true)]
    public void APlayMustBeatTheTrash(string trash, string play, bool firstPlay, int playersLeft, bool fights)
    {
        Table();
        // countHit 0 marks the first play of the round. Any other value stands for a later play.
        HistoryDeck.Instance.getCurrentDeck().countHit = firstPlay ? 0 : 1;
        // The whole hand is the play and is entirely selected, so the rule sees exactly these
        // cards.
        CardStackView person = Hand(0, play, play);
        Assert.Equal(fights, RuleGameUtils.Instance.isPlayerCanFight(person, Trash(trash), playersLeft));
    }

    [Theory]
    [InlineData(2, "3♣ 4♦ 5♥ 6♠ 7♣ 8♦ 9♥ 10♠ J♣ Q♦ K♥ A♠ 2♣", 13)]
    [InlineData(0, "3♣ 3♦ 4♣ 4♦ 5♣ 5♦ 6♣ 6♦ 7♣ 7♦ 9♥ J♠ K♥", 10)]
    [InlineData(3, "2♣ 2♦ 2♥ 2♠ 3♥ 5♠ 7♥ 9♠ J♥ K♠ 4♥ 6♠ 8♥", 4)]
    [InlineData(1, "3♥ 3♠ 5♥ 5♠ 7♥ 7♠ 9♥ 9♠ J♥ J♠ K♥ K♠ A♣", 12)]
    [InlineData(-1, "3♥ 3♠ 5♥ 5♠ 7♥ 7♠ 9♥ 10♠ J♥ Q♠ K♥ A♠ 2♣", 0)]
    public void AnInstantWinIsFoundAndPlayedAtOnce(int winner, string hand, int played)
    {
        Table();
        // Only the winner gets the hand, and the others are emptied. When winner is −1 the hand
        // goes to player 0, and no instant win is expected.
        for (int i = 0; i < 4; i++) Hand(i, i == Math.Max(winner, 0) ? hand : "");
        CardStack[] stacks = Enumerable.Range(0, 4).Select(i => Player(i).GetComponent<CardStack>()).ToArray();
        Assert.Equal(winner, RuleGameUtils.Instance.getWinWhitePlayer(stacks[0], stacks[1], stacks[2], stacks[3]));
        Trash("");
        // The instant-win hand is played onto a clear trash. For example, a 3-to-2 run puts all 13
        // cards down, five pairs in a row put 10, and four 2s put 4.
        Player(Math.Max(winner, 0)).GetComponent<WinWhiteController>().fightWinWhite();
        Assert.Equal(played, TrashNow.mapCards.Count);
        Assert.Equal(winner >= 0, HistoryDeck.Instance.getCurrentDeck().queueWin.Contains(winner));
    }

    [Theory]
    [InlineData(0, "", "", 1)]
    [InlineData(1, "", "2", 3)]
    [InlineData(3, "0", "1", 2)]
    [InlineData(2, "", "0 1 3", 3)]
    public void TheTurnSkipsPlayersOutOfCardsOrPassed(int current, string outOfCards, string passed, int next)
    {
        Table();
        // Digits in the strings name players. A player out of cards gets an empty hand, and
        // everyone else holds 9♦. Example: from 3, player 0 is out of cards and player 1 has
        // passed, so the turn goes to 2.
        CardStackView[] views = Enumerable.Range(0, 4).Select(i => Hand(i, outOfCards.Contains((char)('0' + i)) ? "" : "9♦")).ToArray();
        foreach (CardStackView view in views.Where((v, i) => passed.Contains((char)('0' + i)))) view.setIsPass(true);
        Assert.Equal(next, RuleGameUtils.Instance.getNextPlayer(current, views[0], views[1], views[2], views[3]));
    }

    [Fact]
    public void TheHolderOfThreeOfClubsLeadsTheFirstRoundThenTheLastWinner()
    {
        Table();
        for (int i = 0; i < 4; i++) Hand(i, i == 2 ? "3♣ 9♦" : "9♥");
        PlayerController person = Player(0).GetComponent<PlayerController>();
        AIController[] ai = Enumerable.Range(1, 3).Select(i => Player(i).GetComponent<AIController>()).ToArray();
        Assert.Equal(2, RuleGameUtils.Instance.getUserPlayFirst(person, ai[0], ai[1], ai[2]));

        // Recording a finished round with queueWin 1,0,3,2 and opening a new one makes player 1,
        // the previous first finisher, lead.
        HistoryDeck.Instance.getCurrentDeck().queueWin.AddRange(new[] { 1, 0, 3, 2 });
        HistoryDeck.Instance.addDeckStatus(new ModelDeckStatus());
        Assert.Equal(1, RuleGameUtils.Instance.getUserPlayFirst(person, ai[0], ai[1], ai[2]));

        // A computer player flagged isPlayFirst leads even ahead of the last round's winner.
        ai[2].isPlayFirst = true;
        Assert.Equal(3, RuleGameUtils.Instance.getUserPlayFirst(person, ai[0], ai[1], ai[2]));
    }

    [Theory]
    // leading: the lowest card, or 3♣ for the first play of the first round
    [InlineData("5♣ 9♦ J♥ K♠", "", false, false, "5♣")]
    [InlineData("3♣ 6♦ 9♥ Q♠", "", true, false, "3♣")]
    [InlineData("4♣ 6♦ 7♥ 8♠", "", false, false, "6♦ 7♥ 8♠")]
    // answering: the lowest card or pair that beats the trash, or pass
    [InlineData("5♣ 9♦ J♥", "8♦", false, false, "9♦")]
    [InlineData("5♣ 7♥ 7♠ 10♣", "6♣ 6♦", false, false, "7♥ 7♠")]
    [InlineData("5♣ 9♦", "2♠", false, false, "")]
    // cutting a 2 with four of a kind; after passing, cutting in with four consecutive pairs
    [InlineData("4♣ 7♣ 7♦ 7♥ 7♠", "2♠", false, false, "7♣ 7♦ 7♥ 7♠")]
    [InlineData("4♣ 4♦ 5♥ 5♠ 6♣ 6♦ 7♣ 7♦ J♠", "2♠", false, true, "4♣ 4♦ 5♥ 5♠ 6♣ 6♦ 7♣ 7♦")]
    public void AComputerPlayerChoosesItsPlay(string hand, string trash, bool firstPlay, bool passed, string plays)
    {
        var game = Table();
        HistoryDeck.Instance.getCurrentDeck().countHit = firstPlay ? 0 : 1;
        CardStackView view = Hand(2, hand);
        TrashController table = Trash(trash);
        if (passed)
        {
            // The cut-in rows first confirm that the hand can break the trash. They then set
            // isInsertPlay, as a pass would.
            Assert.True(RuleGameUtils.Instance.isCanBreak(table.mapCards, view.mapCards));
            view.isInsertPlay = true;
        }
        game.TakeOutput();
        Player(2).GetComponent<AIController>().fightCard(0, 4);
        game.Wait(0.1f);
        string screen = game.Do("look");
        // A pass leaves the trash untouched. A play puts exactly the chosen cards on the trash and
        // takes them from the hand.
        if (plays == "")
        {
            Assert.True(view.isPass);
            Assert.Contains("sprite bo luot", screen);
            Assert.Equal(Cards(trash), table.mapCards.Keys);
        }
        else
        {
            Assert.Equal(Cards(plays).OrderBy(c => c), table.mapCards.Keys.OrderBy(c => c));
            Assert.Equal(Cards(hand).Length - Cards(plays).Length, view.mapCards.Count);
            Assert.Contains("sprite ha bai", screen);
        }
    }
}
