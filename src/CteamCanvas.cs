/*
 * Shows a team's logo, name and one action button. Start hides the logo and button until
 * dspTeamMark or dspBTText first fills them. A click plays the button sound and raises onBtnClick.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using UnityEngine.UI;

//CteamCanvas

public class CteamCanvas : MonoBehaviour {
	
	public delegate void DLG_popClick(int num);
	public event DLG_popClick onBtnClick;
	
	public Image mLogo;
	public Text mName;
	public Text bName;
	public Button mButton;
	
	// Part Init
	private void Start() {
		mLogo.enabled = false;
		mButton.gameObject.SetActive(false);
	}

	//set Text
	public void dspBTText(string str) {
		mButton.gameObject.SetActive(true);
		bName.text = str;
	}
	public void dspTeamName(string str) {
		mName.text = str;
	}

	//Button Click
	public void BtnClick(int num) {
		CgameData.instance.playBTSound();
		onBtnClick(num);
	}
	//set Team Mark
	public void dspTeamMark(int num) {
		mLogo.enabled = true;
		// Team number 0 loads sprite t1.
		mLogo.sprite = Resources.Load<Sprite>("Texture/info_img/t"+(num+1));
	}
}
