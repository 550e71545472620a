using UnityEngine;

public class DebugChangeCard : MonoBehaviour {

	//Public fields
	public GameObject card;

	//Private fields
	private CardFlipper cardFlip;
	private CardModel cardModel;

	private int cardIndex; //current card face index

	void Awake() {
		//Cache components
		cardModel = card.GetComponent<CardModel>();
		cardFlip = card.GetComponent<CardFlipper>();
	}

	void OnGUI() {

		if (GUI.Button(new Rect(10, 10, 100, 28), "Touch Me")) {
			/*
			 * Change the face of the card on GUI button click.
			 * Change cardIndex: this is used as the index for cardModel.faces above. 
			 * This is the quick way of changing the card face.
			 * i.e. If you have stored the card indices in the cardstack or a linked 
			 * list, you only have to change the local variable cardIndex.
			 */
			if (cardIndex >= cardModel.faces.Length) {
				cardIndex = 0;
				cardFlip.FlipCard(cardModel.faces[cardModel.faces.Length-1], cardModel.cardBack, -1);
			} else {
				if (cardIndex > 0) {
					cardFlip.FlipCard(cardModel.faces[cardIndex-1], cardModel.faces[cardIndex], cardIndex);
				} else {
					cardFlip.FlipCard(cardModel.cardBack, cardModel.faces[cardIndex], cardIndex);
				}
			
				cardIndex++;
			}
		}

	}

}
