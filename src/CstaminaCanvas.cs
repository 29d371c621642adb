/*
 * Drives a stamina shop popup whose buttons raise onCloseClick or onStaminaClick with a slot
 * number, and offers a Unity Ads rewarded video. Update polls ad readiness about once a second and
 * shows mPannel[0] whenever no ad is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class CstaminaCanvas : MonoBehaviour {
	public event DLG_popClick onCloseClick;
	public event DLG_popClick onStaminaClick;
	public Button closeBT;
	
	public Button[] myBT;
	
	public Text[] mName;
	public Text[] mPrice;
	public RectTransform[] mPannel;
	
	public Text[] timeTxt;
	
	public CgameData gConfig;
	
	public Text titleText;
	
	public Cinfo info;
	
	private static float _timeUntilInteractable = 0;
	public string zoneID;
	
	//Check zone ready time
	float ADSchkTime;
	public int[] isOnTime = new int[2];
	
	private bool IsReady()
	{
		// _timeUntilInteractable stays 0, so this passes as soon as Time.time is above zero. An
		// empty zoneID becomes null, meaning the default placement.
		if (Time.time > _timeUntilInteractable) {
			if (string.IsNullOrEmpty (zoneID))
				zoneID = null;
			return Advertisement.isReady (zoneID);
		} else {
			return false;
		}
	}
	
	public void ShowAd()
	{
		if (string.IsNullOrEmpty (zoneID))
			zoneID = null;
		if (Advertisement.isReady (zoneID)) {
			ShowOptions options = new ShowOptions ();
			options.resultCallback = HandleShowResultWithReward;
			// Pauses the game while the ad plays.
			options.pause = true;
			Advertisement.Show(zoneID, options);
		} else {
			Debug.LogWarning (
				string.Format("Unable to show ad. The ad placement zone ({0}) is not ready.",
				              (zoneID == null ? "default" : zoneID)));
		}
	}
	
	private void HandleShowResultWithReward(ShowResult result) {
		switch (result) {
		// Only a fully watched ad grants the reward; skips and failures are just logged.
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown. Granting the user a reward...");
			info.unityAdsSuccess();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
	// Use this for initialization
	public void Start () {
		// Starting above the 1-second threshold makes the first Update check readiness at once.
		ADSchkTime = 10.0f;
		mPannel[0].gameObject.SetActive(false);
	}
	
	public void setTitle(string _txt){
		titleText.text = _txt;
	}
	public void setText(string[] _name, string[] _price){
		// Names fill slots 0 to 5 but prices only 2 to 5, so both arrays need six entries, and
		// price slots 0 and 1 keep their existing text.
		for(int i=0; i<6; i++){
			mName[i].text = _name[i];
		}
		
		for(int i=2; i<6; i++){
			mPrice[i].text = _price[i];
		}
	}
	
	public void setPannel(int num, bool res){
		mPannel[num].gameObject.SetActive(res);
	}
	public void closeClick(int num){
		CgameData.instance.playBTSound();
		onCloseClick(num);

	}
	
	public void mPopClick(int num){
		CgameData.instance.playBTSound();
		onStaminaClick(num);
	}
	
	void Update () {
		ADSchkTime += Time.deltaTime;
		if(ADSchkTime > 1.0f){
			ADSchkTime = 0.0f;
			if(IsReady()){
				mPannel[0].gameObject.SetActive(false);
			}else{
				
				Debug.Log("false");
				mPannel[0].gameObject.SetActive(true);
			}
		}
	}
	

}
