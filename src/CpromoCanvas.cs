/*
 * A promotion popup that works like CpopCanvas and also shows a season name and rank and up to
 * three league marks. Clicks send mType and the button number to subscribers, then play the button
 * sound. closePop drops the subscribers before a delayed destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class CpromoCanvas : MonoBehaviour {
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
	public RectTransform seasonRank;
	public Text seasonTxt;
	public Text rankTxt;
	public Image tempImg;
	public Image[] sngImg;
	// Use this for initialization
	void Start () {
		
	}

	public void setRankTxt(string _name, string str){
		seasonRank.gameObject.SetActive (true);
		seasonTxt.text = _name;
		rankTxt.text = str;
	}
	
	public void setTitle(string _txt){
		titleText.text = _txt;
	}
	
	public void setText(string[] _txt){
		for (int i= 0; i < _txt.Length; i++) {
			mText [i].text = _txt [i];
		}
	}
	
	public void setBTText(string[] _txt){
		for (int i= 0; i < _txt.Length; i++) {
			btText[i].text = _txt[i];
		}
	}

	public void setMarks(int[] ids){
		// ids needs at least three entries; -1 hides a mark, and any other id loads the league
		// sprite with that number.
		for (int i= 0; i < 3; i++) {
			if(ids[i] == -1){
				marks[i].enabled = false;
			}else{
				marks[i].sprite = Resources.Load<Sprite>("Texture/info_img/league" + ids[i]);
			}
		}
		// The arrow is hidden whenever the third mark is present.
		if (ids [2] != -1) {
			arrow.enabled = false;
		}
	}
	
	public void changBtnImg(int num){
		Image sndImg = sndBtn.GetComponent<Image> ();
		sndImg.sprite = sndImgs [num];
	}
	
	public void changeImage(int num){
		arrow.sprite = sndImgs [num];
	}
	
	public void mPopClick(int num){
		if (onPopClick != null) {
			onPopClick (mType, num);
		}
		CgameData.instance.playBTSound ();
	}
	
	public void changeTemp(int num){
		tempImg.sprite = sndImgs [num];
	}
	
	public void closePop(){
		onPopClick = null;
		Destroy (this.gameObject, 0.2f);
	}

	public void disableSNG(){
		// Hides all three images, puts fixed text in mText[1] and hides mText[2], so mText needs
		// at least three entries.
		for (int i=0; i<3; i++) {
			sngImg[i].enabled = false;
		}
		mText [1].text = "おめでとうございます";
		mText [2].enabled = false;
	}
}
