/*
 * Drives a shop screen with five tabs and an info panel. A tab click plays the button sound,
 * focuses that tab's sprite, unfocuses the rest and raises onTapUIBtnClick. Spin and info-panel
 * clicks only play the sound and forward their number through their own events. The events are
 * invoked without a null check, so each needs a subscriber before its buttons are used.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using UnityEngine.UI;

//CshopCanvas

public class CshopCanvas : MonoBehaviour {
	
	public delegate void DLG_popClick(int num);
	public event DLG_popClick onTapUIBtnClick;//tap UI
	public event DLG_popClick onSpinUIBtnClick;
	public event DLG_popClick onInfoPanelUIBtnClick;//InfoPanel UI
	
	public Button[] tapBtn;
	public Sprite[] unFocusBtn;
	public Sprite[] focusBtn;
	
	public Button shopLeftArrowSpinBtn;
	public Button shopRightArrowSpinBtn;
	public Button shopInfoPanelGoldBtn;
	public Button shopInfoPanelCashBtn;
	public Button shopInfoPanelSelectBtn;
	
	public Image shopCharacterSkinLockIcon;
	public Image[] shopCharacterSkinSeparatorIdxIcon;
	
	public Text shopInfoPanelTitleText;
	public Image shopUpgradeGageIcon;
	public Image shopUpgradeBackGroundIcon;
	public Text shopUpgradeText;
	public Text shopInfoPanelGageDescriptionText1;
	public Text shopInfoPanelGageDescriptionText2;
	
	public Image shopInfoPanelLockIcon;
	public Image shopInfoPanelFireballIcon;
	public Image shopInfoPanelGoldIcon;
	public Image shopInfoPanelGoldIcon2;
	public Text shopInfoPanelIconDescriptionText1;
	public Text shopInfoPanelIconDescriptionText2;
	public Text shopInfoPanelIconDescriptionText3;
	public Text shopInfoPanelIconDescriptionText4;
	
	public Text shopInfoPanelGoldBtnText;
	public Text shopInfoPanelCashBtnText;
	public Text shopSelectTxt;
	
	public Image teamLogo;
	public Sprite[] iconSprites;
	
	private void Start() {
		// Tab 0 starts focused; the other tabs keep their scene sprites until a tab is clicked.
		Image tImg = tapBtn[0].GetComponent<Image>();
		tImg.sprite = focusBtn[0];
		
	}

	//Tap UI
	public void setTapUI(int num){
		// Tabs 0 and 2 share the upgrade layout: the gauge and its texts are on, while the skin
		// carousel, arrows, lock, icons, select button and logo are off. Tab 1 shows the carousel
		// instead, and other numbers change nothing.
		if(num == 0 || num == 2) {
			shopCharacterSkinLockIcon.enabled = false;
			for(int i = 0; i < 16; i++) shopCharacterSkinSeparatorIdxIcon[i].enabled = false;
			
			shopInfoPanelGageDescriptionText1.enabled = true;
			shopInfoPanelGageDescriptionText2.enabled = true;
			
			shopInfoPanelLockIcon.enabled = false;
			shopInfoPanelFireballIcon.enabled = false;
			shopInfoPanelGoldIcon.enabled = false;
			shopInfoPanelGoldIcon2.enabled = false;
			shopInfoPanelIconDescriptionText1.enabled = false;
			shopInfoPanelIconDescriptionText2.enabled = false;
			shopInfoPanelIconDescriptionText3.enabled = false;
			shopInfoPanelIconDescriptionText4.enabled = false;
			//select button
			shopInfoPanelSelectBtn.gameObject.SetActive(false);
			shopLeftArrowSpinBtn.gameObject.SetActive(false);
			shopRightArrowSpinBtn.gameObject.SetActive(false);
			shopUpgradeGageIcon.enabled = true;
			shopUpgradeBackGroundIcon.enabled = true;
			shopUpgradeText.enabled = true;
			//logo
			teamLogo.enabled = false;
		} else if(num == 1) {
			// Tab 1 leaves the fireball icon, both gold icons and icon text 2 as they were.
			shopLeftArrowSpinBtn.gameObject.SetActive(true);
			shopRightArrowSpinBtn.gameObject.SetActive(true);
			shopCharacterSkinLockIcon.enabled = true;
			
			shopUpgradeGageIcon.enabled = false;
			shopUpgradeBackGroundIcon.enabled = false;
			shopUpgradeText.enabled = false;
			
			shopInfoPanelGageDescriptionText1.enabled = false;
			shopInfoPanelGageDescriptionText2.enabled = false;
			
			shopInfoPanelLockIcon.enabled = true;
			shopInfoPanelIconDescriptionText1.enabled = true;
			shopInfoPanelIconDescriptionText3.enabled = true;
			shopInfoPanelIconDescriptionText4.enabled = false;
			//select button
			shopInfoPanelSelectBtn.gameObject.SetActive(true);
		}
	}
	public void changSelectBtnTxt(string txt) {
		shopSelectTxt.text = txt;
	}
	
	//change logo pic
	public void changLogo(int num){
		// Takes a zero-based team number, so 0 loads t1; the logo stays hidden until setIdicate
		// reaches 16.
		teamLogo.sprite = Resources.Load<Sprite>("Texture/info_img/t"+(num+1));
	}
	
	//spin UI
	public void setIdicate(int num){
		// Lights the first num of the 16 separator dots, so num 5 lights dots 0-4. The team logo
		// appears only when all 16 are lit.
		for(int i = 0; i< 16; i++){
			if(i < num) shopCharacterSkinSeparatorIdxIcon[i].enabled = true;
			else shopCharacterSkinSeparatorIdxIcon[i].enabled = false;
		}
		if(num == 16){
			teamLogo.enabled=true;
		}else{
			teamLogo.enabled=false;
		}
	}
	
	/// <summary>
	/// Shows or hides the fireball icon and the first gold icon together.
	/// </summary>
	public void dspTextIcon(bool res){
		shopInfoPanelFireballIcon.enabled = res;
		shopInfoPanelGoldIcon.enabled = res;
	}

	public void dspShopCharacterSkinIdxIcon (int tnum, int _max){
		// Among the first _max dots, tnum gets the separator2 sprite and the rest get separator1;
		// dots past _max are untouched.
		for (int n = 0; n < _max; n++) {
			if (n == tnum)
				shopCharacterSkinSeparatorIdxIcon[n].sprite = Resources.Load<Sprite> ("Texture/shop_img/separator2");
			else
				shopCharacterSkinSeparatorIdxIcon[n].sprite = Resources.Load<Sprite> ("Texture/shop_img/separator1");
		}
	}

	public void dspShopCharacterSkinLock (bool tf) {
		// Keeps the carousel lock and the info-panel lock in step.
		shopCharacterSkinLockIcon.enabled = tf;
		shopInfoPanelLockIcon.enabled = tf;
	}
	
	//InfoPanel UI
	public void dspShopInfoPanelTitleText (string tstr) {
		shopInfoPanelTitleText.text = tstr;
	}
	public void dspShopUpgradeText (int num) {
		// The gauge has nine steps: 4 shows "4/9" and fills 4/9 ≈ 0.44. The 1.0f factor avoids
		// integer division, which would give 0.
		shopUpgradeText.text = num.ToString() + "/9";
		if(num == 0) shopUpgradeGageIcon.fillAmount = 0f;
		else shopUpgradeGageIcon.fillAmount = 1.0f*num/9;
	}
	public void dspShopInfoPanelGageDescriptionText1 (string tstr) {
		shopInfoPanelGageDescriptionText1.text = tstr;
	}
	public void dspShopInfoPanelGageDescriptionText2 (string tstr) {
		shopInfoPanelGageDescriptionText2.text = tstr;
	}
	public void dspShopInfoPanelGoldIcon (bool tf) {
		shopInfoPanelGoldIcon.enabled = tf;
	}
	public void dspShopInfoPanelIconDescriptionText0 (string tstr) {
		// Unlike the variant below, this always hides the fireball icon.
		shopInfoPanelFireballIcon.enabled = false;
		shopInfoPanelIconDescriptionText1.text = tstr;
	}
	public void dspShopInfoPanelIconDescriptionText1 (string tstr) {
		// The fireball icon appears only beside non-empty text.
		if(tstr.Equals(string.Empty)) shopInfoPanelFireballIcon.enabled = false;
		else shopInfoPanelFireballIcon.enabled = true;
		shopInfoPanelIconDescriptionText1.text = tstr;
	}
	public void dspShopInfoPanelIconDescriptionText2 (string _str) {
		// Single-line layout: shows text 2 and hides the two-column texts and both icons, which
		// dspShopInfoPanelIconDescriptionText3 turns back on.
		shopInfoPanelIconDescriptionText2.enabled = true;
		shopInfoPanelIconDescriptionText2.text = _str;
		shopInfoPanelIconDescriptionText3.enabled = false;
		shopInfoPanelIconDescriptionText4.enabled = false;
		shopInfoPanelGoldIcon.enabled = false;
		shopInfoPanelGoldIcon2.enabled = false;
	}
	public void dspShopInfoPanelIconDescriptionText3 (int[] _icon, string _left, string _right) {
		shopInfoPanelIconDescriptionText2.enabled = false;
		shopInfoPanelIconDescriptionText3.enabled = true;
		shopInfoPanelIconDescriptionText4.enabled = true;
		
		
		// Icon codes index iconSprites from one, and 0 means none. For example, {2, 0} shows
		// iconSprites[1] first and hides the second icon.
		if(_icon[0] == 0) {
			shopInfoPanelGoldIcon.enabled = false;
		} else {
			shopInfoPanelGoldIcon.enabled = true;
			shopInfoPanelGoldIcon.sprite = iconSprites[_icon[0]-1];	
		}
		
		if(_icon[1] == 0) {
			shopInfoPanelGoldIcon2.enabled = false;
		} else {
			shopInfoPanelGoldIcon2.enabled = true;
			shopInfoPanelGoldIcon2.sprite = iconSprites[_icon[1]-1];
		}
		
		shopInfoPanelIconDescriptionText3.text = _left;
		shopInfoPanelIconDescriptionText4.text = _right;
	}
	
	public void dspShopInfoPanelGoldBtn(bool tf) {
		shopInfoPanelGoldBtn.gameObject.SetActive(tf);
	}
	public void dspShopInfoPanelCashBtn(bool tf) {
		shopInfoPanelCashBtn.gameObject.SetActive(tf);
	}
	public void dspShopInfoPanelSelectBtn(bool tf) {
		shopInfoPanelSelectBtn.gameObject.SetActive(tf);
	}
	public void dspShopInfoPanelGoldBtnText(string tstr) {
		shopInfoPanelGoldBtnText.text = tstr;
	}
	public void dspShopInfoPanelCashBtnText(string tstr) {
		shopInfoPanelCashBtnText.text = tstr;
	}
	
	//tap
	public void tapUIBtnClick(int num) {
		CgameData.instance.playBTSound();
		// Expects exactly five tabs, each with focus and unfocus sprites at the same index.
		for(int i = 0; i < 5; i++) {
			Image tImg = tapBtn[i].GetComponent<Image>();
			if(i == num) tImg.sprite = focusBtn[i];
			else tImg.sprite = unFocusBtn[i];
		}
		onTapUIBtnClick(num);
	}
	
	//spin
	public void spinUIBtnClick(int tnum) {
		CgameData.instance.playBTSound();
		onSpinUIBtnClick(tnum);
	}
	
	//infopanel
	public void infoPanelUIBtnClick(int tnum) {
		CgameData.instance.playBTSound();
		onInfoPanelUIBtnClick(tnum);
	}
}
