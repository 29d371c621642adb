/*
 * Keeps a scoreboard for two sides, with scores, names, team marks, an inning label and a
 * half-inning sprite.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using UnityEngine.UI;

public class CscoreCanvas : MonoBehaviour {
	private CgameData gConfig;

	//mark
	public Image[] marks;
	public Text[] scores;
	public Text[] names;
	public Text innTxt;
	public Image half;
	
	public void dspLastScore (int inns, int _half,int[] sco, string[] myNames, int[] teams) {
		for(int i = 0; i < 2; i++){
			scores[i].text = sco[i].ToString();
			// The sprite suffix here is teams[i] itself, with no one added as in the other panels.
			marks[i].sprite = Resources.Load<Sprite>("Texture/info_img/t"+teams[i]);
			names[i].text = myNames[i];
		}
		innTxt.text = inns.ToString() + " th";

		
		// Only half 1 changes the sprite; otherwise the current sprite stays.
		if (_half == 1) setHalf(1);
	}
	
	public void setInning (int inns){
		innTxt.text = inns.ToString() + " th";
	}
	
	public void setHalf (int _half){
		half.sprite = Resources.Load<Sprite>("Texture/res_img/turn_" + _half);
	}
	
	public void refreshData (int[] sco){
		for(int i = 0; i < 2; i++){
			scores[i].text = sco[i].ToString();
		}
	}
}
