/*
 * A popup UI that fills title, body and button texts, swaps sprites from sndImgs by index, and on
 * a click passes its mType and the button number to any subscribers before playing the button
 * sound. closePop removes the subscribers and destroys the popup after 0.2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class CpopCanvas : MonoBehaviour {
	public int mType;
	public Text titleText;
	public Text[] mText;
	public Text[] btText;
	public delegate void DLG_popClick2(int mID, int bType);

	public event DLG_popClick2 onPopClick;
	public Image[] marks;
	public Image arrow;
	public Button sndBtn;
	public Sprite[] sndImgs;
	public Image tempImg;
	public Text unlock;
	// Use this for initialization
	void Start () {
	
	}

	public void setTitle(string _txt){
		titleText.text = _txt;
	}
	
	public void setText(string[] _txt){
		// _txt may be shorter than mText but not longer; entries past its length keep their old
		// text.
		for (int i= 0; i < _txt.Length; i++) {
			mText [i].text = _txt [i];
		}
	}

	public void setBTText(string[] _txt){
		for (int i= 0; i < _txt.Length; i++) {
			btText[i].text = _txt[i];
		}
	}

	public void changBtnImg(int num){
		Image sndImg = sndBtn.GetComponent<Image> ();
		// num indexes sndImgs, the same sprite array used by changeImage and changeTemp.
		sndImg.sprite = sndImgs [num];
	}

	public void changeImage(int num){
		arrow.sprite = sndImgs [num];
	}

	public void mPopClick(int num){
		// Nobody may have subscribed, or closePop may have cleared the subscribers.
		if (onPopClick != null) {
			onPopClick (mType, num);
		}
		CgameData.instance.playBTSound ();
	}

	public void changeTemp(int num){
		tempImg.sprite = sndImgs [num];
	}

	public void sndBtnDisable(){
		sndBtn.gameObject.SetActive (false);
	}

	public void closePop(){
		// Clearing the subscribers first means clicks during the 0.2 s before destruction still
		// play the sound but call no handler.
		onPopClick = null;
		Destroy (this.gameObject, 0.2f);
	}

	public void showLock(){
		unlock.gameObject.SetActive(true);
	}
}
