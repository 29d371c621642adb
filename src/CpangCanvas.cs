/*
 * Shows one reward amount, for example 1234567 as "+1,234,567". Kind 1 swaps in the cash icon, and
 * any click destroys the panel at once.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using UnityEngine.UI;

public class CpangCanvas : MonoBehaviour {
	public Sprite cashSprite;
	public Image goldImg;
	public Text goldTxt;
	
	private void Start() {
		
	}

	public void dspResult (int kind, int amount){
		if( kind == 1) goldImg.sprite = cashSprite;
		goldTxt.text = "+" + string.Format("{0:#,###0}", amount);
	}

	public void mPopClick (int num) {
		Destroy(this.gameObject);
	}
}
