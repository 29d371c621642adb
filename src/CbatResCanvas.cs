using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using UnityEngine.UI;

public class CbatResCanvas : MonoBehaviour {
	
	public delegate void DLG_popClick(int num);
	public event DLG_popClick onPopClick;
	
	public Text titleTxt;
	public Text scoreTxt;
	public Text goldTxt;
	public Text highTxt;
	public Text batTxt;
	public Image highImg;
	public Button rankBT;
	
	// Part Init
	private void Start() {
		
	}
	
	public void setTitle (string str){
		titleTxt.text = str;
	}

	public void setTxt (int _score, int _gold, int _high, int _batGold){
		// The format adds group separators and shows at least "0", e.g. 12345 gives "12,345".
		scoreTxt.text = string.Format("{0:#,###0}", _score);
		goldTxt.text = "+" + string.Format("{0:#,###0}",_gold);
		highTxt.text = string.Format("{0:#,###0}",_high);
		batTxt.text = "-" + string.Format("{0:#,###0}",_batGold);
	}

	public void setHigh (bool res){
		highImg.enabled = res;
	}

	public void mPopClick (int num){
		// The event fires before the sound, so a handler that destroys the panel still lets the
		// sound play. There may be no handler if closePop already cleared it.
		if (onPopClick != null) {
			onPopClick(num);
		}
		CgameData.instance.playBTSound();
	}

	public void disableRankBT (){
		rankBT.gameObject.SetActive(false);
	}
	
	public void closePop() {
		onPopClick = null;
		Destroy(this.gameObject, 0.2f);
	}
}
