/*
 * Fills an achievement popup with a title, up to five count lines with marks, and four achievement
 * rows with reward text. closePop plays the button sound, drops every onPopClick handler and
 * destroys the panel 0.2 seconds later.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using UnityEngine.UI;

//CachieveCanvas

public class CachieveCanvas : MonoBehaviour {
	
	public delegate void DLG_popClick(int num);
	public event DLG_popClick onPopClick;
	
	public Text titleText;
	public Text[] mText;
	public Image[] marks;
	public Text[] acvTexts;//for ACV
	public Image[] acvImgs;
	public Sprite onACV;
	public Text[] cashTexts;
	
	
	// Part Init
	private void Start() {
		
	}

	public void setTitle(string _txt) {
		titleText.text = _txt;
	}
	public void setText (string[] _txt){
		for(int i = 0; i< _txt.Length; i++){
			mText[i].text = _txt[i];
		}
	}

	/// <summary>
	/// Reads exactly five counts. A positive count turns its mark opaque white and shows text such
	/// as "x3"; zero or below only clears the text and leaves the mark's colour as it was.
	/// </summary>
	public void setImgAlpha (int[] arr){
		for(int i = 0; i< 5; i++){
			if(arr[i] > 0){
				marks[i].color = new Color(1,1,1);
				mText[i].text = "x" + arr[i];
			}else{
				mText[i].text = string.Empty;				
			}
		}
	}

	public void closePop() {
		CgameData.instance.playBTSound();
		onPopClick = null;
		Destroy(this.gameObject, 0.2f);
	}
	//set ACV
	public void setACVTexts (string[] str, int[] res, string[] _cash) {
		// Fills exactly four rows; res 1 swaps in the onACV sprite, and any other value leaves the
		// row's current sprite.
		for(int i = 0; i < 4; i ++) {
			acvTexts[i].text = str[i];
			if (res[i] == 1) acvImgs[i].sprite = onACV;
			cashTexts[i].text = _cash[i];
		}
	}
}
