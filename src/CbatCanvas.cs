/*
 * Batting screen UI: button presses play the button sound and are forwarded to batClick handlers,
 * while the other methods show the power gauge and distance text and toggle the bat and fire
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class CbatCanvas : MonoBehaviour {
	public	Button	batBT;
	public	Image	gauge;
	public	Text	distTxt;
	public	event	DLG_popClick	batClick;
	public Button	fireBat;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
	public	void	btClick(int num){
		CgameData.instance.playBTSound ();
		batClick (num);
	}

	public void	setBtVisible(bool res){
		batBT.gameObject.SetActive (res);
	}

	public void dspGauge(float num){
		gauge.fillAmount = num;
		// A fill at or below one third shows red-orange, and anything above shows green, e.g. 0.3
		// red, 0.5 green.
		if (num <= 1f / 3f) {
			gauge.color = new Color(1.0f,0.15f,0.0f,1.0f);
		} else {
			gauge.color = new Color(0.16f,1.0f,0.0f,1.0f);
		}

	}

	public void dspDist(float _dis){
		// Thousands are grouped and decimals rounded, e.g. 1234.6 shows "1,235 ft".
		distTxt.text = string.Format("{0:#,###0}",_dis)+" ft";
	}

	public void	setFireBt(bool res){
		fireBat.gameObject.SetActive (res);
	}
}
