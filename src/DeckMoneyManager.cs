/*
 * Scene component that publishes itself as Instance, shows MoneyManager's balance on Start, and
 * updates the balance view or shows a notice on request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeckMoneyManager : MonoBehaviour {


	public static DeckMoneyManager Instance;
	public ViewMoneyControll viewMoneyControll;
	public PopupNoticeControll popupNoticeControll;

	void Awake() {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		viewMoneyControll.updateMoneyWithAnimation(MoneyManager.Instance.getMoney());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The notice's callback loads the MenuScenes scene.
	/// </summary>
	public void onShowPopupNotMoney() {
		popupNoticeControll.SetEventCallback(()=>{
			SceneManager.LoadScene("MenuScenes");
		});
		popupNoticeControll.setDataContent("", "Bạn Không Đủ Chíp Để Chơi Tiếp", 0L);
		popupNoticeControll.onShowPopup();
	}

	public void onSetMoney(long moneyCurrent) {
		viewMoneyControll.updateMoneyWithAnimation(moneyCurrent);
	}
}
