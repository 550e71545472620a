/*
 * Runs a four-seat card game in a Unity scene, one round after another, with one human seat
 * (player) and three AI seats (player1 to player3). Awake collects each seat's CardStack,
 * controller, CardStackView and WinWhiteController, and GameLoop then repeats RoundStarting,
 * RoundPlaying and RoundEnding. RoundStarting charges the entry fee, deals from the master stack,
 * waits for the deal animation and picks who leads. RoundPlaying polls playerCurrent every frame
 * and dispatches to the human's buttons or to an AI controller, moving the turn on through
 * RuleGameUtils.getNextPlayer. Separately, Update restarts a turn timer whenever playerCurrent
 * changes, and that timer can force the turn on, so both coroutines write playerCurrent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently woken instance, so other scripts reach the running manager
    /// through it.
    /// </summary>
    public static GameManager Instance;
    public GameObject player;
    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject gameMaster;
    public GameObject Trash;
    public GameObject buttonPass;
    public GameObject buttonPlay;
    public GameObject audioManager;
    public GameObject canvasMenu;
    public GameObject winPrefab;
    public float timeDelayAi = 2.0f;
    /// <summary>
    /// Seat that RuleGameUtils reports as winning outright at the deal, or player_NULL. Whichever
    /// case of RoundPlaying owns this seat plays the white win instead of a normal turn.
    /// </summary>
    private int playerWinWhite = Contants.player_NULL;
    /// <summary>
    /// Skips the interstitial ad before the very first round. Later rounds check for a loaded ad.
    /// </summary>
    private bool isFirstRound = true;
    /// <summary>
    /// The dealing source. Its cards are popped into the four seat stacks by nextCard.
    /// </summary>
    private CardStack cardMaster;
    private CardStack cardPlayer;
    private CardStack cardPlayer1;
    private CardStack cardPlayer2;
    private CardStack cardPlayer3;
    private PlayerController playerController;
    private AIController aiController1;
    private AIController aiController2;
    private AIController aiController3;
    /// <summary>
    /// The views hold mapCards plus the isPass, isInsertPlay and isWinWhile flags that the round
    /// logic reads and writes for each seat.
    /// </summary>
    private CardStackView stackViewPlay ;
    private CardStackView stackViewPlay1;
    private CardStackView stackViewPlay2;
    private CardStackView stackViewPlay3;
    private WinWhiteController winWhitePlayer ;
    private WinWhiteController winWhitePlayer1;
    private WinWhiteController winWhitePlayer2;
    private WinWhiteController winWhitePlayer3;
    private TrashController trashController;
    private int playerCurrent ;
    public bool isDebug = false;
    /// <summary>
    /// Shared AI delay. Before most waits it is rebuilt from timeDelayRandom, so a seat's countdown
    /// display and the real wait use the same length.
    /// </summary>
    private WaitForSeconds m_WaitAIPlay;
    /// <summary>
    /// Poll interval of 0.1 s used while waiting for the human to act, so RoundPlaying rechecks
    /// PlayerPlaying about ten times a second.
    /// </summary>
    private WaitForSeconds m_WaitPlayer;
    private DistributeCard distributeCard;
    private bool isPause = false;
    /// <summary>
    /// Last random turn delay in seconds (1 or 2). It is read by loadCountDown so the AI countdown
    /// matches m_WaitAIPlay.
    /// </summary>
    private float timeDelayRandom=0;
    /// <summary>
    /// True while an interstitial is showing. RoundStarting spins until closeAdInter clears it.
    /// </summary>
    private bool isShowingAdInter = false;
    /// <summary>
    /// Ensures the human's finishing payout in RoundPlaying is applied once per round.
    /// ResetAllPlayer clears it.
    /// </summary>
    private bool isPaidUserWin = false;
    private bool isGameLoopRunning = false;
    //setup game objects
    private void Awake()
    {
        // Awake runs before Start, so every reference below is ready when Start reads
        // stackViewPlay.posIndexView and launches GameLoop.
        Instance = this;
        cardMaster = gameMaster.GetComponent<CardStack>();
        cardPlayer = player.GetComponent<CardStack>();
        cardPlayer1 = player1.GetComponent<CardStack>();
        cardPlayer2 = player2.GetComponent<CardStack>();
        cardPlayer3 = player3.GetComponent<CardStack>();
            // Init PlayerController
        playerController = player.GetComponent<PlayerController>();
        // Init AI Controller
        aiController1 = player1.GetComponent<AIController>();
        aiController2 = player2.GetComponent<AIController>();
        aiController3 = player3.GetComponent<AIController>();

        stackViewPlay = player.GetComponent<CardStackView>();
        stackViewPlay1 = player1.GetComponent<CardStackView>();
        stackViewPlay2 = player2.GetComponent<CardStackView>();
        stackViewPlay3 = player3.GetComponent<CardStackView>();

        winWhitePlayer = player.GetComponent<WinWhiteController>();
        winWhitePlayer1 = player1.GetComponent<WinWhiteController>();
        winWhitePlayer2 = player2.GetComponent<WinWhiteController>();
        winWhitePlayer3 = player3.GetComponent<WinWhiteController>();

        trashController = Trash.GetComponent<TrashController>();
        distributeCard=GetComponent<DistributeCard>();
    }

    //  start a new match
    void Start()
    {
        // Cached WaitForSeconds objects avoid allocating a new wait on every turn that uses the
        // default delays.
        m_WaitAIPlay=new WaitForSeconds(timeDelayAi);
        m_WaitPlayer=new WaitForSeconds(0.1f);
        // Places and rotates the Pass and Play buttons to match the side the human's hand is drawn
        // on. onChangeViewCard repeats the same three cases after a view change.
        if (stackViewPlay.posIndexView == Contants.viewDown)
        {
            buttonPass.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPassDown;
            buttonPlay.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPlayDown;
            buttonPass.GetComponent<RectTransform>().rotation = new Quaternion();
            buttonPass.GetComponent<RectTransform>().Rotate(Contants.rotaBtPassDown);
            buttonPlay.GetComponent<RectTransform>().rotation = new Quaternion();
            buttonPlay.GetComponent<RectTransform>().Rotate(Contants.rotaBtPlayDown);
        }
        else
            if (stackViewPlay.posIndexView == Contants.viewRight)
            {
                buttonPass.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPassRight;
                buttonPlay.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPlayRight;
                buttonPass.GetComponent<RectTransform>().rotation = new Quaternion();
                buttonPass.GetComponent<RectTransform>().Rotate(Contants.rotaBtPassRight);
                buttonPlay.GetComponent<RectTransform>().rotation = new Quaternion();
                buttonPlay.GetComponent<RectTransform>().Rotate(Contants.rotaBtPlayRight);
            }
            else
            {
                buttonPass.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPassLeft;
                buttonPlay.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPlayLeft;
                buttonPass.GetComponent<RectTransform>().rotation = new Quaternion();
                buttonPass.GetComponent<RectTransform>().Rotate(Contants.rotaBtPassLeft);
                buttonPlay.GetComponent<RectTransform>().rotation = new Quaternion();
                buttonPlay.GetComponent<RectTransform>().Rotate(Contants.rotaBtPlayLeft);
            }
        StopCoroutine(GameLoop());
        // Starts the endless round cycle. GameLoop restarts itself after each round.
        StartCoroutine(GameLoop());
    }

	/// <summary>
	/// Last playerCurrent seen by Update. ResetAllPlayer syncs it so that resetting a round does
	/// not by itself start a turn timer.
	/// </summary>
	private int playerIdOld;
	/// <summary>
	/// Handle of the running turn timer, kept so it can be stopped when the turn changes.
	/// </summary>
	IEnumerator ieChangeUser;
	void Update ()
    {

		// A turn change is detected here by comparing values. Any writer of playerCurrent,
		// including the timer itself, therefore restarts the timer on the next frame.
		if (playerIdOld != playerCurrent) {
			playerIdOld = playerCurrent;
			if (ieChangeUser != null) {
				// Only one turn timer may run at a time. Without stopping the old one, a stale
				// timer could advance a turn it no longer belongs to.
				StopCoroutine(ieChangeUser);
			}
			ieChangeUser = countDownChangeUser();
			StartCoroutine(ieChangeUser);
		}
    }

	/// <summary>
	/// Forces the turn onward if the current seat takes too long. Because it changes playerCurrent,
	/// Update immediately starts a new timer for the next seat, so timeouts chain from seat to
	/// seat.
	/// </summary>
	IEnumerator countDownChangeUser()
	{
		if (!isEndRound()) 
		{
			if(playerCurrent == Contants.player0)
			{
				// The human gets 50 s. When that runs out, the turn moves on and
				// triggerButtonGame(0) records a pass for them, exactly as if Pass had been
				// pressed.
				yield return new WaitForSeconds(50);
				playerCurrent = playerCurrent+1;
				triggerButtonGame(0);
			}else
			{
				// AI seats get 5 s. After that the index simply advances, for example a seat that
				// has passed and cannot break stays current in RoundPlaying until this fires.
				yield return new WaitForSeconds(5);
				playerCurrent = playerCurrent+1;
			}
			// Wraps the seat index back after the fourth seat, so for example 3 + 1 = 4 becomes
			// player0.
			if (playerCurrent >= 4) 
			{
				playerCurrent = Contants.player0;
			}
			
		} else if (!isGameLoopRunning)
		{
			StopAllCoroutines();
			StartCoroutine(GameLoop());
		}
	} 
    //GameLoop  contains 3 phases
    IEnumerator GameLoop()
    {
        isGameLoopRunning = true;
        yield return StartCoroutine(RoundStarting());
        yield return StartCoroutine(RoundPlaying());
        yield return StartCoroutine(RoundEnding());
        // Continues by launching a new GameLoop rather than looping in place. The current
        // coroutine then finishes.
        StartCoroutine(GameLoop());
    }
    /// <summary>
    /// Prepares a round: resets state, charges the entry fee, optionally shows an ad, deals, waits
    /// for the deal animation, then chooses the leading seat.
    /// </summary>
    IEnumerator RoundStarting()
    {
        // Clears all hands, views, the trash and the per-round flags before any card is dealt.
        ResetAllPlayer();
		// If the player cannot pay Contants.moneyPerRound, a popup is shown and this coroutine
		// yields forever, so the round never starts from here.
		if (MoneyManager.Instance.getMoney() < Contants.moneyPerRound) 
		{
			DeckMoneyManager.Instance.onShowPopupNotMoney();
			while(true)
			{
				yield return null;
			}
		}
		// The fee is taken before dealing, and the new balance returned by SubMoney is pushed to
		// the money display.
		DeckMoneyManager.Instance.onSetMoney(MoneyManager.Instance.SubMoney(Contants.moneyPerRound));
        if (isFirstRound)
        {
            isFirstRound = false;
        }
        else
        {
            // Between rounds an interstitial is shown only if AdmodManager exists and reports one
            // loaded. Otherwise dealing continues at once.
            if (AdmodManager.Instance != null && AdmodManager.Instance.isInterstitialLoaded())
            {
                isShowingAdInter = true;
                AdmodManager.Instance.ShowInterstitial();
                // Polls each frame until closeAdInter resets the flag, so dealing does not start
                // behind the ad.
                while (isShowingAdInter)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        // Opens a new history entry. From here on, getCurrentDeck() returns this round's status,
        // including playerHuongXai and totalPassCurrent.
        HistoryDeck.Instance.addDeckStatus(new ModelDeckStatus());
		distributeCard.Reset();
		// Deals 52 cards one at a time. nextCard picks the receiving seat from the master stack's
		// remaining count.
		for(int i=0 ; i<52 ;i++)
		{
			nextCard();
		}
        // In debug mode the dealt hands are rearranged into fixed hands before anything is shown.
        if (isDebug)
        {
            traoBaiDebug();
        }
        // Waits one frame so the dealt stacks are in place before the deal animation reads them.
        yield return new WaitForEndOfFrame();

        distributeCard.animationDistributeCard();

        // Blocks until the animation sets isEndAnimation. The white win check uses the final
        // hands.
        yield return new WaitUntil(()=> { return distributeCard.isEndAnimation == true; });
        // A seat index of 0 or more here means some hand wins at the deal, and that seat leads so
        // its case in RoundPlaying can settle it.
        playerWinWhite = RuleGameUtils.Instance.getWinWhitePlayer(cardPlayer,cardPlayer1,cardPlayer2,cardPlayer3);
        if (playerWinWhite >= 0)
        {
            playerCurrent = playerWinWhite;
        }else
        {
            // Otherwise the rules pick the leader. Touch input is enabled only when that leader is
            // the human seat.
            playerCurrent = RuleGameUtils.Instance.getUserPlayFirst(playerController, aiController1, aiController2, aiController3);
            if (playerCurrent == Contants.player0)
            {
                playerController.isAlowTouchGame = true;
            }
        }

        // A human leader needs no delay. An AI leader gets a countdown and a 1 or 2 s pause first.
        if (playerCurrent == Contants.player0)
        {
            yield return null;
        }else
        {
            // With integer bounds, Random.Range excludes the upper bound, so this yields 1 or 2,
            // which is stored as 1.0 or 2.0 seconds.
            timeDelayRandom = Random.Range(1, 3);
            m_WaitAIPlay = new WaitForSeconds(timeDelayRandom);
            loadCountDown(playerCurrent);
            yield return m_WaitAIPlay;
        }
    }

    /// <summary>
    /// Turns on sprite display for all four hands, including the AI hands.
    /// </summary>
    public void showCardSprite()
    {
        stackViewPlay.isShowSprite = true;
        stackViewPlay.showSpriteCard();
        stackViewPlay1.isShowSprite = true;
        stackViewPlay1.showSpriteCard();
        stackViewPlay2.isShowSprite = true;
        stackViewPlay2.showSpriteCard();
        stackViewPlay3.isShowSprite = true;
        stackViewPlay3.showSpriteCard();
    }
    /// <summary>
    /// Runs turns until isEndRound is true. Each pass of the loop handles the seat in
    /// playerCurrent, then yields at least one frame, so a seat that does not move the turn on is
    /// simply revisited next frame.
    /// </summary>
    IEnumerator RoundPlaying()
    {
        while (!isEndRound())
        {
            switch (playerCurrent)
            {
                case Contants.player0:
                    // The human has already finished. Their turn is skipped to the next seat, and
                    // the buttons are hidden.
                    if (playerController.isUserWin())
                    {
                        // The finishing animation is shown only when the human is out and all
                        // three AI seats still hold cards.
                        if (isPlayWinFirst())
                        {
                            showAnimaWin();
                        }
						buttonPass.SetActive(false);
                        buttonPlay.SetActive(false);
                        // Records who finished through ResetRoundHuongXai, which may also clear
                        // the table if everyone left has passed.
                        ResetRoundHuongXai(Contants.player0, getTotalUserOnDeack());
                        playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent,stackViewPlay,stackViewPlay1,stackViewPlay2,stackViewPlay3);
                        Debug.Log("user 0 play with not card next play:" + playerCurrent);
                    }
                    else
                    {
                        timeDelayRandom = Random.Range(1, 3);
                        m_WaitAIPlay = new WaitForSeconds(timeDelayRandom);
                        // The human won at the deal. The white win is shown, isWinWhile ends the
                        // round on the next loop check, and Contants.moneyWin1 is added.
                        if (playerWinWhite == Contants.player0)
                        {
                            winWhitePlayer.fightWinWhite();
                            stackViewPlay.isWinWhile = true;

                            long moneyCurrent = MoneyManager.Instance.AddMoney(Contants.moneyWin1);
                            DeckMoneyManager.Instance.onSetMoney(moneyCurrent);
                            yield return m_WaitAIPlay;
                        }
                        else
                        {
							int totalUserOnDeack = getTotalUserOnDeack();
							// When the controller decides the human's hand can finish the round,
							// it plays it automatically and waits 2 s for the play to show.
							if (playerController.userEndRound(totalUserOnDeack))
							{
								playerController.onFightCard(totalUserOnDeack);
                                yield return new WaitForSeconds(2);
							}else
							{
								// show button player play
								playerController.isAlowTouchGame = true;
								// Opens input for the human. The decision arrives through the
								// buttons, and PlayerPlaying reports whether it has happened yet.
								buttonPass.SetActive(true);
								buttonPlay.SetActive(true);
								bool isWait= PlayerPlaying();
								// true means the turn has been resolved. loadCountDown then
								// targets the seat PlayerPlaying just moved to, and the longer
								// wait paces the handover. false means a 0.1 s poll and a repeat
								// of this case.
								if (isWait)
								{
									loadCountDown(playerCurrent);
									yield return m_WaitAIPlay;
									
								}else
								{
									yield return m_WaitPlayer;
								}
							}
                        }
                    }
                    // Settles the human's result once per round. getSTTPlayerWin gives their
                    // finishing place: first adds Contants.moneyWin1, second and third subtract
                    // moneyWin2 and moneyWin3, and any other value subtracts moneyWin4.
                    if (playerController.isUserWin() && !isPaidUserWin)
                    {
                        isPaidUserWin = true;
                        // For example, if player2 went out before the human, the human's empty
                        // hand counts 1 and player2's counts 1, giving place 2.
                        int sttPlayerWin = getSTTPlayerWin();
                        long moneyCurrent = MoneyManager.Instance.getMoney();
                        if (sttPlayerWin == 1)
                        {
                            moneyCurrent =  MoneyManager.Instance.AddMoney(Contants.moneyWin1);
                        }else if (sttPlayerWin == 2)
                        {
                            moneyCurrent = MoneyManager.Instance.SubMoney(Contants.moneyWin2);
                        }else if (sttPlayerWin == 3)
                        {
                            moneyCurrent = MoneyManager.Instance.SubMoney(Contants.moneyWin3);
                        }else
                        {
                            moneyCurrent = MoneyManager.Instance.SubMoney(Contants.moneyWin4);
                        }
                        DeckMoneyManager.Instance.onSetMoney(moneyCurrent);
                    }

                    break;

                case Contants.player1:
                    // An AI seat that is already out only hands the turn to the next seat.
                    if (aiController1.isUserWin())
                    {
                        playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent ,stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                        Debug.Log("user 1 play with not card next play:" + playerCurrent);

                    }
                    else
                    {
                        timeDelayRandom = Random.Range(1,3);
                        m_WaitAIPlay = new WaitForSeconds(timeDelayRandom);
                        // An AI won at the deal. Its white win is shown and its stack is removed,
                        // the round ends through isWinWhile, and the human's balance drops by
                        // Contants.moneyWin1.
                        if(playerWinWhite == Contants.player1)
                        {
                            winWhitePlayer1.fightWinWhite();
                            distributeCard.removeCardStack(Contants.player1);
                            stackViewPlay1.isWinWhile = true;

                            long moneyCurrent = MoneyManager.Instance.SubMoney(Contants.moneyWin1);
                            DeckMoneyManager.Instance.onSetMoney(moneyCurrent);
                            yield return m_WaitAIPlay;

                        }else if (stackViewPlay1.isPass)
                        {
                            // Breaking clears the pass and marks an inserted play before the AI
                            // fights, so this seat is counted as active again.
                            if (RuleGameUtils.Instance.isCanBreak(trashController.mapCards, stackViewPlay1.mapCards))
                            {
                                stackViewPlay1.setIsPass(false);
                                stackViewPlay1.isInsertPlay = true;

                                // getTotalPass also has a side effect: with no playerHuongXai
                                // recorded, it clears the table once all but one seat with cards
                                // have passed. It is called before fightCard so the AI sees the
                                // cleared table.
                                int totalPass = getTotalPass();
                                int totalUserOndeck = getTotalUserOnDeack();
                                aiController1.fightCard(totalPass, totalUserOndeck);
                                // After a seat actually plays instead of passing, any recorded
                                // playerHuongXai is dropped, so the table is not later cleared on
                                // its behalf.
                                if (HistoryDeck.Instance.getCurrentDeck().playerHuongXai >= Contants.player0 && !stackViewPlay1.isPass)
                                {
                                    HistoryDeck.Instance.getCurrentDeck().playerHuongXai = Contants.player_NULL;
                                }
                                ResetRoundHuongXai(Contants.player1, totalUserOndeck);
                                playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                                loadCountDown(playerCurrent);
                                yield return m_WaitAIPlay;
                            }
                            // Reached after breaking and when no break is possible. The loop
                            // yields one frame, then handles this case again.
                            yield return null;
                        }else
                        {
                            // Normal AI turn: the pass count and the count of seats still holding
                            // cards are given to the AI, which plays or passes.
                            int totalPass = getTotalPass();
                            int totalUserOndeck = getTotalUserOnDeack();
                            aiController1.fightCard(totalPass, totalUserOndeck);
                            if (aiController1.isUserWin())
                            {
                                distributeCard.removeCardStack(Contants.player1);
                            }
                            if (HistoryDeck.Instance.getCurrentDeck().playerHuongXai >= Contants.player0 && !stackViewPlay1.isPass)
                            {
                                HistoryDeck.Instance.getCurrentDeck().playerHuongXai = Contants.player_NULL;
                            }
                            ResetRoundHuongXai(Contants.player1, totalUserOndeck);
                            playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                            loadCountDown(playerCurrent);
                            // When the human is next, only the short poll wait is used so their
                            // buttons appear quickly. Otherwise the paced AI delay applies.
                            if (playerCurrent == Contants.player0)
                            {
                                yield return m_WaitPlayer;
                            }
                            else
                            {
                                yield return m_WaitAIPlay;
                            }
                        }

                    }
                    break;
                // Same turn logic as player1, applied to the second AI seat and its own stack,
                // view and controller.
                case Contants.player2:
                    if (aiController2.isUserWin())
                    {
                        playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                        Debug.Log("user 2 play with not card next play:" + playerCurrent);

                    }
                    else
                    {
                         timeDelayRandom = Random.Range(1, 3);
                         m_WaitAIPlay = new WaitForSeconds(timeDelayRandom);
                        if (playerWinWhite == Contants.player2)
                        {
                            winWhitePlayer2.fightWinWhite();
                            distributeCard.removeCardStack(Contants.player2);
                            stackViewPlay2.isWinWhile = true;

                            long moneyCurrent = MoneyManager.Instance.SubMoney(Contants.moneyWin1);
                            DeckMoneyManager.Instance.onSetMoney(moneyCurrent);
                            yield return m_WaitAIPlay;

                        }else if (stackViewPlay2.isPass)
                        {
                            if (RuleGameUtils.Instance.isCanBreak(trashController.mapCards, stackViewPlay2.mapCards))
                            {
                                stackViewPlay2.setIsPass(false);
                                stackViewPlay2.isInsertPlay = true;

                                int totalPass = getTotalPass();
                                int totalUserOndeck = getTotalUserOnDeack();
                                aiController2.fightCard(totalPass, totalUserOndeck);
                                if (aiController2.isUserWin())
                                {
                                    distributeCard.removeCardStack(Contants.player2);
                                }
                                if (HistoryDeck.Instance.getCurrentDeck().playerHuongXai >= Contants.player0 && !stackViewPlay2.isPass)
                                {
                                    HistoryDeck.Instance.getCurrentDeck().playerHuongXai = Contants.player_NULL;
                                }
                                ResetRoundHuongXai(Contants.player2, totalUserOndeck);
                                playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                                loadCountDown(playerCurrent);
                                yield return m_WaitAIPlay;
                            }
                            yield return null;
                        }else
                        {
                            int totalPass = getTotalPass();
                            int totalUserOndeck = getTotalUserOnDeack();
                            aiController2.fightCard(totalPass, totalUserOndeck);
                            if (HistoryDeck.Instance.getCurrentDeck().playerHuongXai >= Contants.player0 && !stackViewPlay2.isPass)
                            {
                                HistoryDeck.Instance.getCurrentDeck().playerHuongXai = Contants.player_NULL;
                            }
                            ResetRoundHuongXai(Contants.player2, totalUserOndeck);
                            playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                            loadCountDown(playerCurrent);
                            if (playerCurrent == Contants.player0)
                            {
                                yield return m_WaitPlayer;
                            }
                            else
                            {
                                yield return m_WaitAIPlay;
                            }
                        }
                    }
                    break;
                // Same turn logic as player1, applied to the third AI seat.
                case Contants.player3:
                    if (aiController3.isUserWin())
                    {
                        playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                        Debug.Log("user 3 play with not card next play:" + playerCurrent);
                    }
                    else
                    {
                        timeDelayRandom = Random.Range(1, 3);
                        m_WaitAIPlay = new WaitForSeconds(timeDelayRandom);
                        if (playerWinWhite == Contants.player3)
                        {
                            winWhitePlayer3.fightWinWhite();
                            distributeCard.removeCardStack(Contants.player3);
                            stackViewPlay3.isWinWhile = true;

                            long moneyCurrent = MoneyManager.Instance.SubMoney(Contants.moneyWin1);
                            DeckMoneyManager.Instance.onSetMoney(moneyCurrent);
                            yield return m_WaitAIPlay;
                        }
                        else if (stackViewPlay3.isPass)
                        {
                            if (RuleGameUtils.Instance.isCanBreak(trashController.mapCards, stackViewPlay3.mapCards))
                            {
                                stackViewPlay3.setIsPass(false);
                                stackViewPlay3.isInsertPlay = true;

                                int totalPass = getTotalPass();
                                int totalUserOndeck = getTotalUserOnDeack();
                                aiController3.fightCard(totalPass, totalUserOndeck);
                                if (aiController3.isUserWin())
                                {
                                    distributeCard.removeCardStack(Contants.player3);
                                }
                                if (HistoryDeck.Instance.getCurrentDeck().playerHuongXai >= Contants.player0 && !stackViewPlay3.isPass)
                                {
                                    HistoryDeck.Instance.getCurrentDeck().playerHuongXai = Contants.player_NULL;
                                }
                                ResetRoundHuongXai(Contants.player3, totalUserOndeck);
                                playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                                loadCountDown(playerCurrent);
                                yield return m_WaitAIPlay;
                            }
                            yield return null;
                        }else
                        {
                            int totalPass = getTotalPass();
                            int totalUserOndeck = getTotalUserOnDeack();
                            aiController3.fightCard(totalPass, totalUserOndeck);
                            if (HistoryDeck.Instance.getCurrentDeck().playerHuongXai >= Contants.player0 && !stackViewPlay3.isPass)
                            {
                                HistoryDeck.Instance.getCurrentDeck().playerHuongXai = Contants.player_NULL;
                            }
                            ResetRoundHuongXai(Contants.player3, totalUserOndeck);
                            playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                            loadCountDown(playerCurrent);
                            if (playerCurrent == Contants.player0)
                            {
                                yield return m_WaitPlayer;
                            }
                            else
                            {
                                yield return m_WaitAIPlay;
                            }
                        }
                    }
                    break;

            }
            // Guarantees at least one frame between turns even when a case moved playerCurrent
            // without waiting.
            yield return null;
        }
        print("penwin: round end");
    }

    /// <summary>
    /// Returns the human's finishing place as 1 plus the number of AI views that are also empty, or
    /// 0 if the human's view still holds cards. For example, human and player3 empty with the
    /// others holding cards gives 2.
    /// </summary>
    private int getSTTPlayerWin()
    {
        int sttPlayerWin =0;

        if(stackViewPlay.mapCards.Count == 0)
        {
            sttPlayerWin++;
            if(stackViewPlay1.mapCards.Count == 0)
            {
                sttPlayerWin++;
            }
            if(stackViewPlay2.mapCards.Count == 0)
            {
                sttPlayerWin++;
            }
            if(stackViewPlay3.mapCards.Count == 0)
            {
                sttPlayerWin++;
            }
        }
        return sttPlayerWin;

    }
    /// <summary>
    /// When the seat that just acted has emptied its view, its playerHuongXai is recorded. After
    /// that, if every seat counted as holding cards before the move has passed, the table is
    /// cleared and the record is dropped.
    /// </summary>
    private void ResetRoundHuongXai(int playerIndex,int totalUserOndeck)
    {
        switch (playerIndex)
        {
            case Contants.player0:
                // Only a seat that has just gone out sets playerHuongXai. A seat that still holds
                // cards leaves the current value unchanged.
                if (stackViewPlay.mapCards.Count == 0)
                {
                    HistoryDeck.Instance.getCurrentDeck().playerHuongXai = RuleGameUtils.Instance.getPlayerHuongXai(Contants.player0, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                }
                break;
            case Contants.player1:
                if (stackViewPlay1.mapCards.Count == 0)
                {
                    HistoryDeck.Instance.getCurrentDeck().playerHuongXai = RuleGameUtils.Instance.getPlayerHuongXai(Contants.player1, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                }
                break;
            case Contants.player2:
                if (stackViewPlay2.mapCards.Count == 0)
                {
                    HistoryDeck.Instance.getCurrentDeck().playerHuongXai = RuleGameUtils.Instance.getPlayerHuongXai(Contants.player2, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                }
                break;
            case Contants.player3:
                if (stackViewPlay3.mapCards.Count == 0)
                {
                    HistoryDeck.Instance.getCurrentDeck().playerHuongXai = RuleGameUtils.Instance.getPlayerHuongXai(Contants.player3, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
                }
                break;

        }

        // A value of player0 or above counts as a recorded seat. Because getTotalPass skips its
        // own reset in that state, this is where the table is cleared in that case.
        if (HistoryDeck.Instance.getCurrentDeck().playerHuongXai >= Contants.player0)
        {
            int totalPass = getTotalPass();
            // totalUserOndeck was taken before the move. For example, with 3 seats holding cards
            // and all 3 view flags passing, 3 == 3, so the table is cleared.
            if (totalPass == totalUserOndeck)
            {
                stackViewPlay.ResetRound();
                stackViewPlay1.ResetRound();
                stackViewPlay2.ResetRound();
                stackViewPlay3.ResetRound();
                Trash.GetComponent<TrashController>().Reset();
                HistoryDeck.Instance.getCurrentDeck().playerHuongXai = Contants.player_NULL;
            }
        }
    }
    /// <summary>
    /// Shows a countdown of timeDelayRandom seconds over an AI seat. The human seat, or any other
    /// index, gets no countdown.
    /// </summary>
    private void loadCountDown(int playerIndex)
    {
        if(playerIndex == Contants.player1)
        {
            stackViewPlay1.onCountDown(timeDelayRandom);
        }else if (playerIndex == Contants.player2)
        {
            stackViewPlay2.onCountDown(timeDelayRandom);
        }else if (playerIndex == Contants.player3)
        {
            stackViewPlay3.onCountDown(timeDelayRandom);
        }
    }
    private void setActiveLoadding()
    {
        if (playerCurrent == Contants.player1)
        {
            stackViewPlay1.isActiveLoading = true;
            stackViewPlay2.isActiveLoading = false;
            stackViewPlay3.isActiveLoading = false;
        }else if (playerCurrent == Contants.player2)
        {
            stackViewPlay1.isActiveLoading = false;
            stackViewPlay2.isActiveLoading = true;
            stackViewPlay3.isActiveLoading = false;
        }
        else if (playerCurrent == Contants.player3)
        {
            stackViewPlay1.isActiveLoading = false;
            stackViewPlay2.isActiveLoading = false;
            stackViewPlay3.isActiveLoading = true;
        }else
        {
            stackViewPlay1.isActiveLoading = false;
            stackViewPlay2.isActiveLoading = false;
            stackViewPlay3.isActiveLoading = false;
        }
    }
    /// <summary>
    /// Polled by RoundPlaying during the human's turn. It returns true once the turn is resolved,
    /// having moved playerCurrent on, or when a break is offered after a pass. It returns false
    /// while the human has not acted.
    /// </summary>
    private bool PlayerPlaying()
    {
        bool isWait = false;
        // An empty human hand needs no input. The turn is handed straight on after recording a
        // possible playerHuongXai.
        if (cardPlayer.CardCount == 0)
        {
            buttonPass.SetActive(false);
            buttonPlay.SetActive(false);
            isWait = true;
            int totalUserOndeck = getTotalUserOnDeack();
            ResetRoundHuongXai(Contants.player0, totalUserOndeck);
            playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
        }else if (playerController.isPlayerFight || stackViewPlay.isPass)
        {
            // After a pass, the human is offered a break when the trash allows one, unless they
            // passed while a break was already possible (isPass4DoiThong).
            if (stackViewPlay.isPass && RuleGameUtils.Instance.isCanBreak(trashController.mapCards, stackViewPlay.mapCards) && !stackViewPlay.isPass4DoiThong)
            {
                stackViewPlay.isPass = false;
                stackViewPlay.isInsertPlay = true;
                playerController.isAlowTouchGame = true;
				buttonPass.SetActive(true);
				buttonPlay.SetActive(true);
                // The break offer keeps playerCurrent unchanged, so the next loop returns to the
                // human with the buttons active again.
                return true;
            }
			// A real play by the human drops any recorded playerHuongXai, matching the AI
			// branches.
			if (HistoryDeck.Instance.getCurrentDeck().playerHuongXai >= Contants.player0 && !stackViewPlay.isPass)
			{
				HistoryDeck.Instance.getCurrentDeck().playerHuongXai = Contants.player_NULL;
			}
			int totalUserOndeck = getTotalUserOnDeack();
			ResetRoundHuongXai(Contants.player0,totalUserOndeck);
			playerCurrent = RuleGameUtils.Instance.getNextPlayer(playerCurrent, stackViewPlay, stackViewPlay1, stackViewPlay2, stackViewPlay3);
            // Clears the fight flag and input lock so the next human turn starts from no action.
            playerController.isPlayerFight = false;
            playerController.isAlowTouchGame = false;
            buttonPass.SetActive(false);
            buttonPlay.SetActive(false);
            isWait = true;
        }else if(!stackViewPlay.isPass)
        {
            // Called only for its side effect: if every other seat holding cards has passed, the
            // table is cleared, so the human leads freely.
            getTotalPass(); isWait = false;
        }

        return isWait;
    }
    /// <summary>
    /// True only when the human's view is empty and all three AI views still hold cards, meaning
    /// the human finished first.
    /// </summary>
    private bool isPlayWinFirst()
    {
        if(stackViewPlay.mapCards.Count == 0 && stackViewPlay1.mapCards.Count>0
            && stackViewPlay2.mapCards.Count > 0 && stackViewPlay3.mapCards.Count > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Spawns the win effect at this manager's position and destroys it after 2 s.
    /// </summary>
    public void showAnimaWin()
    {
        GameObject animaWin = Instantiate(winPrefab);
        animaWin.transform.position = transform.position;
        Destroy(animaWin,2);
    }
    /// <summary>
    /// Keeps the final table visible for 3 s, then clears every seat's view before GameLoop starts
    /// the next round.
    /// </summary>
    IEnumerator RoundEnding()
    {
        yield return new WaitForSeconds(3);
        stackViewPlay.RemoveAllCard();
        stackViewPlay1.RemoveAllCard();
        stackViewPlay2.RemoveAllCard();
        stackViewPlay3.RemoveAllCard();
        yield return null;
    }

    /// <summary>
    /// Releases RoundStarting from its ad wait. Until this is called, dealing does not continue.
    /// </summary>
    public void closeAdInter()
    {
        isShowingAdInter = false;
    }
    /// <summary>
    /// Deals one card, choosing the seat from the remaining count modulo 4. gameMaster's CardStack
    /// is the same component as cardMaster.
    /// </summary>
    private void nextCard()
    {

        // With 52 cards left, 52 % 4 = 0 goes to player, then 51 → player3, 50 → player2, 49 →
        // player1. So a 52-card deal gives 13 cards to each seat, in that rotation.
        switch (gameMaster.GetComponent<CardStack>().CardCount % 4)
        {
            case 0: cardPlayer.Push(cardMaster.Pop()); break;
            case 1: cardPlayer1.Push(cardMaster.Pop()); break;
            case 2: cardPlayer2.Push(cardMaster.Pop()); break;
            case 3: cardPlayer3.Push(cardMaster.Pop()); break;
            default: break;
        }
        
        
  }

    /// <summary>
    /// Forces fixed hands for debugging. Each listed card index missing from the target hand is
    /// swapped in from whichever other hand holds it, in exchange for a target card not on the
    /// list, so hand sizes stay the same. The lists hold 13, 7, 13 and 7 entries.
    /// </summary>
    private void traoBaiDebug()
    {

		List<int> mData;
		mData = new List<int> () { 13, 1, 43, 18, 20, 33, 8, 35, 24, 37, 50, 25, 38 };
		foreach (int item in mData) {
			// The card the target hand gives up is chosen before checking, and is used only if a
			// swap happens.
			int cardNewPlayer = cardPlayer.getCardNotInList(mData);
			// A listed card the target already holds needs no swap.
			if (!cardPlayer.isContaintCardIndex(item)) {
				if (cardPlayer1.isContaintCardIndex(item)) {
					cardPlayer1.Remove(item);
					cardPlayer1.Push(cardNewPlayer);
					cardPlayer.Remove(cardNewPlayer);
					cardPlayer.Push(item);
					continue;
				}

				if (cardPlayer2.isContaintCardIndex(item)) {
					cardPlayer2.Remove(item);
					cardPlayer2.Push(cardNewPlayer);
					cardPlayer.Remove(cardNewPlayer);
					cardPlayer.Push(item);
					continue;
				}

				if (cardPlayer3.isContaintCardIndex(item)) {
					cardPlayer3.Remove(item);
					cardPlayer3.Push(cardNewPlayer);
					cardPlayer.Remove(cardNewPlayer);
					cardPlayer.Push(item);
					continue;
				}
			}
		}
		mData = new List<int> () { 2, 34, 3,36,5,31,49 };
		foreach (int item in mData) {
			int cardNewPlayer = cardPlayer1.getCardNotInList(mData);
			if (!cardPlayer1.isContaintCardIndex(item)) {
				if (cardPlayer.isContaintCardIndex(item)) {
					cardPlayer.Remove(item);
					cardPlayer.Push(cardNewPlayer);
					cardPlayer1.Remove(cardNewPlayer);
					cardPlayer1.Push(item);

					continue;
				}

				if (cardPlayer2.isContaintCardIndex(item)) {
					cardPlayer2.Remove(item);
					cardPlayer2.Push(cardNewPlayer);
					cardPlayer1.Remove(cardNewPlayer);
					cardPlayer1.Push(item);

					continue;
				}

				if (cardPlayer3.isContaintCardIndex(item)) {
					cardPlayer3.Remove(item);
					cardPlayer3.Push(cardNewPlayer);
					cardPlayer1.Remove(cardNewPlayer);
					cardPlayer1.Push(item);
					continue;
				}
			}
		}
		mData = new List<int> () {30, 22, 39,26,40,27,28,15,32,6,21,48,10 };
		foreach (int item in mData) {
			int cardNewPlayer = cardPlayer2.getCardNotInList(mData);
			if (!cardPlayer2.isContaintCardIndex(item)) {
				if (cardPlayer.isContaintCardIndex(item)) {
					cardPlayer.Remove(item);
					cardPlayer.Push(cardNewPlayer);
					cardPlayer2.Remove(cardNewPlayer);
					cardPlayer2.Push(item);
					continue;
				}

				if (cardPlayer1.isContaintCardIndex(item)) {
					cardPlayer1.Remove(item);
					cardPlayer1.Push(cardNewPlayer);
					cardPlayer2.Remove(cardNewPlayer);
					cardPlayer2.Push(item);
					continue;
				}

				if (cardPlayer3.isContaintCardIndex(item)) {
					cardPlayer3.Remove(item);
					cardPlayer3.Push(cardNewPlayer);
					cardPlayer2.Remove(cardNewPlayer);
					cardPlayer2.Push(item);
					continue;
				}
			}
		}
		mData = new List<int> () { 45,23,51,12,29,16,47 };
		foreach (int item in mData) {
			int cardNewPlayer = cardPlayer3.getCardNotInList(mData);
			if (!cardPlayer3.isContaintCardIndex(item)) {
				if (cardPlayer.isContaintCardIndex(item)) {
					cardPlayer.Remove(item);
					cardPlayer.Push(cardNewPlayer);
					cardPlayer3.Remove(cardNewPlayer);
					cardPlayer3.Push(item);
					continue;
				}

				if (cardPlayer1.isContaintCardIndex(item)) {
					cardPlayer1.Remove(item);
					cardPlayer1.Push(cardNewPlayer);
					cardPlayer3.Remove(cardNewPlayer);
					cardPlayer3.Push(item);
					continue;
				}

				if (cardPlayer2.isContaintCardIndex(item)) {
					cardPlayer2.Remove(item);
					cardPlayer2.Push(cardNewPlayer);
					cardPlayer3.Remove(cardNewPlayer);
					cardPlayer3.Push(item);
					continue;
				}
			}
		}
    }

    /// <summary>
    /// Puts every stack, view, controller and the trash back to the start of a round, and resets
    /// the per-round turn and payout state.
    /// </summary>
    private void ResetAllPlayer()
    {
        cardMaster.Reset();
        cardPlayer.Reset();
        playerController.Reset();

        cardPlayer1.Reset();
        cardPlayer2.Reset();
        cardPlayer3.Reset();

        stackViewPlay.Reset();
        stackViewPlay1.Reset();
        stackViewPlay2.Reset();
        stackViewPlay3.Reset();


        Trash.GetComponent<TrashController>().Reset();
        playerCurrent = Contants.player0;
        // Syncing playerIdOld with the reset seat stops Update from treating the reset itself as a
        // turn change.
        playerIdOld = playerCurrent;
        playerWinWhite = Contants.player_NULL;
        isPaidUserWin = false;
    }

    /// <summary>
    /// A round ends when any seat has played a white win, or when all four CardStacks are empty.
    /// </summary>
    private bool isEndRound()
    {
        if (stackViewPlay.isWinWhile || stackViewPlay1.isWinWhile || stackViewPlay2.isWinWhile || stackViewPlay3.isWinWhile )
        {
            return true;
        }
        if (player.GetComponent<CardStack>().CardCount == 0 && player1.GetComponent<CardStack>().CardCount == 0 
            && player2.GetComponent<CardStack>().CardCount == 0 && player3.GetComponent<CardStack>().CardCount == 0)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Counts the seats whose CardStack still holds cards (0 to 4). The pass and reset logic
	/// compares this with the pass count.
	/// </summary>
	private int getTotalUserOnDeack()
	{
		int totalUserOndeck = 0;
		if (player.GetComponent<CardStack>().CardCount > 0) {
			totalUserOndeck++;
		}
		if (player1.GetComponent<CardStack>().CardCount > 0) {
			totalUserOndeck++;
		}
		if (player2.GetComponent<CardStack>().CardCount > 0) {
			totalUserOndeck++;
		}
		if (player3.GetComponent<CardStack>().CardCount > 0) {
			totalUserOndeck++;
		}
		return totalUserOndeck;
	}
    /// <summary>
    /// Handles the human's buttons. Only 0 (Pass) is handled: it marks the pass, counts it in the
    /// current deck and hides the buttons.
    /// </summary>
    public void triggerButtonGame(int i)
    {
        switch(i)
        {
            case 0:
                stackViewPlay.isPass = true;
                HistoryDeck.Instance.getCurrentDeck().totalPassCurrent++;
                // Passing while a break is possible sets isPass4DoiThong, so PlayerPlaying will
                // not offer that break again.
                if(RuleGameUtils.Instance.isCanBreak(trashController.mapCards,stackViewPlay.mapCards))
                {
                    stackViewPlay.isInsertPlay = true;
                    stackViewPlay.isPass4DoiThong = true;
                }
                // A human who had already cut in is also kept from a further break offer after
                // passing.
                if (stackViewPlay.isInsertPlay)
                {
                    stackViewPlay.isPass4DoiThong = true;
                }
                buttonPass.SetActive(false);
                buttonPlay.SetActive(false);
                break;
           
        }
    }
    /// <summary>
    /// Hands the human's play to the controller with the current count of seats holding cards.
    /// RoundPlaying notices the outcome on its next PlayerPlaying poll.
    /// </summary>
    public void onClickPlayButton()
    {
		int totalUserOndeck = getTotalUserOnDeack();
		playerController.onFightCard(totalUserOndeck);
    }
    /// <summary>
    /// Stops the game loop and turn timer before leaving, so no turn logic runs against the scene
    /// being unloaded.
    /// </summary>
    public void onBackMenuHome()
    {
        StopAllCoroutines();
        Reset();
        SceneManager.LoadScene("MenuScenes");        
    }
    /// <summary>
    /// Cycles the hand view Down → Right → Left → Down, redraws the hand, then moves the buttons as
    /// in Start.
    /// </summary>
    public void onChangeViewCard()
    {
        if (stackViewPlay.posIndexView == Contants.viewDown)
        {
            stackViewPlay.posIndexView = Contants.viewRight;
        }
        else if (stackViewPlay.posIndexView == Contants.viewRight)
        {
            stackViewPlay.posIndexView = Contants.viewLeft;
        }
        else
        {
            stackViewPlay.posIndexView = Contants.viewDown;
        }
        stackViewPlay.changeViewCard();
        if (stackViewPlay.posIndexView == Contants.viewDown)
        {

            buttonPass.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPassDown;
            buttonPlay.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPlayDown;


            buttonPass.GetComponent<RectTransform>().rotation = new Quaternion();
            buttonPass.GetComponent<RectTransform>().Rotate(Contants.rotaBtPassDown);
            buttonPlay.GetComponent<RectTransform>().rotation = new Quaternion();
            buttonPlay.GetComponent<RectTransform>().Rotate(Contants.rotaBtPlayDown);
        }
        else if (stackViewPlay.posIndexView == Contants.viewRight)
        {

            buttonPass.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPassRight;
            buttonPlay.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPlayRight;
            buttonPass.GetComponent<RectTransform>().rotation = new Quaternion();
            buttonPass.GetComponent<RectTransform>().Rotate(Contants.rotaBtPassRight);
            buttonPlay.GetComponent<RectTransform>().rotation = new Quaternion();
            buttonPlay.GetComponent<RectTransform>().Rotate(Contants.rotaBtPlayRight);
        }
        else
        {

            buttonPass.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPassLeft;
            buttonPlay.GetComponent<RectTransform>().anchoredPosition = Contants.posBtPlayLeft;
            buttonPass.GetComponent<RectTransform>().rotation = new Quaternion();
            buttonPass.GetComponent<RectTransform>().Rotate(Contants.rotaBtPassLeft);
            buttonPlay.GetComponent<RectTransform>().rotation = new Quaternion();
            buttonPlay.GetComponent<RectTransform>().Rotate(Contants.rotaBtPlayLeft);
        }
    }
    /// <summary>
    /// Counts the seats whose view flag is isPass. When no playerHuongXai is recorded and the
    /// passes equal the seats holding cards minus one, it also clears every seat's table and the
    /// trash.
    /// </summary>
    public int getTotalPass()
    {
        int totalPass = 0;
        if (stackViewPlay.isPass)
        {
            totalPass++;
        }
        if (stackViewPlay1.isPass)
        {
            totalPass++;
        }
        if (stackViewPlay2.isPass)
        {
            totalPass++;
        }
        if (stackViewPlay3.isPass)
        {
            totalPass++;
        }
		int totalUserOndeck = getTotalUserOnDeack();
		// For example, with 4 seats holding cards and 3 passes, 3 == 4 - 1, so the one seat still
		// in leads on a cleared table.
		if (HistoryDeck.Instance.getCurrentDeck().playerHuongXai < Contants.player0)
        {
			if (totalPass == totalUserOndeck - 1)
            {
                stackViewPlay.ResetRound();
                stackViewPlay1.ResetRound();
                stackViewPlay2.ResetRound();
                stackViewPlay3.ResetRound();
                Trash.GetComponent<TrashController>().Reset();
            }
        }
        return totalPass; 
    }

    /// <summary>
    /// Restores normal time scale and clears the round history before leaving the scene.
    /// </summary>
    private void Reset()
    {
        Time.timeScale = 1;
        isPause = false;
        HistoryDeck.Instance.clearHistory();
    }


}
