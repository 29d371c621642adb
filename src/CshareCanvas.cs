/*
 * Drives a share popup's widgets: setters write the title, message, share text, button label and
 * price, and index-based calls swap the icon and reward sprites. Button clicks go through
 * mPopClick, which raises onPopClick with mType and the button number, then plays the button
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CshareCanvas: MonoBehaviour {

	public int mType;

	public Text titleText;
	public Image icon;
	public Text msg;
	public Text shareMsg;
	public Text btTxt;
	public Image rewardIcon;
	public Text priceTxt;
	public Sprite[] rewardIconSprites;
	public Sprite[] iconSprites;

	void Start () {

	}
	
	public void setTitle(string _txt){
		titleText.text = _txt;
	}
	public void setMsg(string str){
		msg.text = str;
	}
	
	public void setShareMsg(string str){
		shareMsg.text = str;
	}

	public void setBTText(string _txt){
		btTxt.text = _txt;
	}
	
	/// <summary>
	/// set reward icon
	/// </summary>
	/// <param name="num">where num is type number</param>
	public void chgRewardIcon(int num) {
		Image items = rewardIcon.GetComponent<Image>();
		items.sprite = rewardIconSprites[num];
	}
	
	public void chgIconImg(int num){
		Image items = icon.GetComponent<Image>();
		items.sprite = iconSprites[num];
	}

	public void setPriceTxt(string str){
		priceTxt.text = str;
	}

	
	/// <summary>
	/// Click Event
	/// </summary>
	/// <param name="num">0 : cancel, 1: share</param>
	public void mPopClick(int num){
		if (onPopClick != null) {
			onPopClick(mType, num);
		}
		CgameData.instance.playBTSound ();
	}

	/// <summary>
	/// closePop
	/// </summary>
	public void closePop(){
		// Clearing subscribers first keeps a click during the 0.2-second destroy delay from
		// reaching old handlers.
		onPopClick = null;
		Destroy (gameObject, 0.2f);
	}

	public event DLG_popClick2 onPopClick;
}
