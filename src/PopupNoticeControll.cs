/*
 * Fills and toggles a notice popup, whose visibility is the Animator bool isShow, and runs an
 * optional callback once when the player presses its button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupNoticeControll : MonoBehaviour {

  
     public Animator animaControll;
    public Text txTitle;
    
    public Text txMsg;
    public Text txMoney;
    public Text txButton;

    private System.Action popupCallback;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetEventCallback(System.Action callback)
    {
        this.popupCallback = callback;
    }


    public void setDataContent(string title, string msg, long money)
    {
        this.txTitle.text = title;
        this.txMsg.text = msg;
        // A zero or negative amount hides the money line and shows a plain OK label. A positive
        // amount is formatted by UtilsGame with a unit suffix.
        if (money <= 0)
        {
        	this.txMoney.text = string.Empty;
        	this.txButton.text = "OK";
        }
        else
		{
			this.txMoney.text = UtilsGame.FormatMoney(money) + " Chíp";
			this.txButton.text = "Nhận";
		}
    }

    public void onShowPopup()
    {
		if(!animaControll.GetBool("isShow")){
			animaControll.SetBool("isShow", true);
		}
    }

    public void onHidePopup()
    {
		if(animaControll.GetBool("isShow")){
			animaControll.SetBool("isShow", false);
		}
    }

    public void onClickDone()
    {
        this.onHidePopup();
        // The callback is cleared after it runs, so each SetEventCallback fires at most once.
        if(popupCallback != null)
        {
            this.popupCallback();
            this.popupCallback = null;
        }
    }
}
