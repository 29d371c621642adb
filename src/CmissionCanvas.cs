/*
 * Shows a mission-complete notice with title, reward and description text.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using UnityEngine.UI;

public class CmissionCanvas : MonoBehaviour {
	public Text titleText;
	public Text missionGoldText;
	public Text missionDescriptionText;
	
	public RectTransform myBG;
	public Image goldImg;
	public Image trophiImg;
	
	public Sprite cashSpr;
	public Sprite trophiSpr;
	
	private void Start() {
		
	}
	
	public void dspMissionCompleteAni (string title, string gold, string desc) {
		titleText.text = title;
		missionGoldText.text = gold;
		missionDescriptionText.text = desc;
	}

	/// <summary>
	/// Passing false destroys the background's Animation component, so the panel stays still and
	/// cannot animate again.
	/// </summary>
	public void setAnimation (bool res){
		if (!res){
			Destroy(myBG.GetComponent<Animation>());
		}
	}

	public void dspAchieve (){
		// Swaps both icons to their cash and trophy sprites for achievement notices.
		goldImg.sprite = cashSpr;
		trophiImg.sprite = trophiSpr;
	}
}
