/*
 * Debug GUI that deals the master stack to four player stacks and makes player3's AIController
 * play.
 */
using UnityEngine;

public class DebugDealer : MonoBehaviour {
	
	public CardStack cardMaster;
	
	public CardStack player;
	
	public CardStack player1;
	public CardStack player2;
	public CardStack player3;

	void OnGUI() {
		if(GUI.Button(new Rect(10, 10, 150, 28), "Chia Bai")) {
			HistoryDeck.Instance.addDeckStatus(new ModelDeckStatus());
			for (int i = 0; i < 52; i ++) {
				nextCard();
			}
		}
		if(GUI.Button(new Rect(200, 10, 150, 28), "Nem la bai")) {
			AIController sc = player3.GetComponent<AIController>();
			 sc.fightCard(0,4);
		}
	}
	
	//Chia Bai non card
	void nextCard() {
		// The remaining count mod 4 picks the receiver: with 52 cards the first goes to player,
		// the next to player3.
		switch(cardMaster.CardCount%4) {
		case 0:
			{
				player.Push( cardMaster.Pop() );
			}
			break;
		case 1:
			{
				player1.Push( cardMaster.Pop() );
			}
			break;
		case 2:
			{
				player2.Push( cardMaster.Pop() );
			}
			break;
		case 3:
			{
				player3.Push( cardMaster.Pop() );
			}            
			break;
		default:
			{
				
			}
			break;
		}
	}
}
