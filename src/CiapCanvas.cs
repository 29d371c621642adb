using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CiapCanvas : MonoBehaviour {
	public Button closeBT;			//	닫는버튼
	public Button[] buyBT;			//	벽돌 구입 버튼들
    public Image[] images;			//	보석 사진들
	public Text mTitleTxt;			//	제목텍스트
	public Text[] priceTxt;    		//	가격 텍스트들
	public Text[] infoTxt;			//	개수에 대한 설명 텍스트들
	public Sprite[] cashs;			//	보석 이미지들
	#region UNITY_STATEMENT
    public event DLG_popClick onIapClick;
    public event DLG_popClick onCloseClick;
	#endregion
	// Use this for initialization
	void Start () {
		
	}
	
    public void setTitle(string _txt) {	//	타이틀 텍스트 설정
        mTitleTxt.text = _txt;
    }
    
    public void setCashImage() {	//	보석 이미지 설정
        // Assumes four gem packs: images, cashs, infoTxt and priceTxt each need at least four
        // entries.
        for(int i = 0; i < 4; i++) {
            images[i].sprite = cashs[i];
        }
    }
   
    public void setInfo(string[] _txt) {	//	보석 설명 텍스트 설정
        for(int i = 0; i < 4; i++) {
            infoTxt[i].text = _txt[i];
        }
    }
    
    public void setPrice(string[] _txt) {	//	값 텍스트 설정
        for(int i = 0; i < 4; i++) {
            priceTxt[i].text = _txt[i];
        }
    }
    
    public void closeClick(int num) {	//	닫기 버튼 클릭시
        // A listener must be subscribed before this is clicked; the sound plays only after the
        // handler returns.
        onCloseClick(num);
        CgameData.instance.playBTSound();
    }

    public void mBuyClick(int num) {	//	보석 구입 버튼 클릭시
        // The same rule as closeClick applies: onIapClick needs a subscriber, and num is passed
        // through unchanged.
        onIapClick(num);
        CgameData.instance.playBTSound();
    }
}
