/*
 * Draws a tournament bracket with an animated line marking the current stage. Slots 0-3 hold the
 * four teams, 4-5 the division finalists and 6-7 the world pair. Clicks reach onPopClick before
 * the button sound plays; closePop drops the handlers and destroys the panel after 0.2 seconds.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using UnityEngine.UI;

//CmatchCanvas

public class CmatchCanvas : MonoBehaviour {
	
	public delegate void DLG_popClick(int num);
	public event DLG_popClick onPopClick;
	
	public Text titleTxt;
	public Text btText;
	public Text[] tNames;
	public Image[] teams;
	public Image[] lines;
	public Sprite[] dLines;
	public Text mission;
	
	// Part Init
	private void Start() {
		
	}

	public void dspTitle (string txt, string txt2){
		titleTxt.text = txt;
		btText.text = txt2;
	}

	private void lineTwincle (int _id, int num){
		lines[_id].sprite = dLines[num];
		lines[_id].animation.Play();
	}

	public void setGames (string str){
		tNames[4].text = str;
	}

	public void makeMatch (int lev, int rank, string[] ateamNames,int[] ateam , int[] adivi, int[] world){
		for(int i = 0; i<4;i++) {
			changeImg(i, ateam[i]);
			tNames[i].text = ateamNames[i];
		}
		
		if(lev == 1) {
			if(rank == 0 || rank == 3) lineTwincle(0,0);
			else lineTwincle(1,0);
		}else if(lev == 2) {
			changeImg(4, adivi[0]);
			changeImg(5, adivi[1]);
			
			lineTwincle(2, 0);
			for(int i = 0; i <4; i++) {
				if(ateam[i] != adivi[0] && ateam[i] != adivi[1]) teams[i].color = new Color (0.7f,0.7f,0.7f,1f);
			}
		}else if(lev == 3){
			changeImg(4, adivi[0]);
			changeImg(5, adivi[1]);
			changeImg(6, world[0]);
			changeImg(7, world[1]);
			
			lineTwincle(3, 1);
			for(int i = 0; i <4; i++) {
				if(ateam[i] != adivi[0] && ateam[i] != adivi[1]) teams[i].color = new Color (0.4f,0.4f,0.4f,1f);
			}
			for(int i = 0;i < 2; i ++) {
				if(adivi[i] != world[0])teams[i+4].color = new Color (0.4f,0.4f,0.4f,1f);
			}
		}
		
	}
	public void dspMission (string str){
		mission.text = str;
	}

	public void mPopClick (int num){
		if (onPopClick != null) {
			onPopClick(num);
		}
		CgameData.instance.playBTSound();
	}
	
	public void closePop() {
		onPopClick = null;
		Destroy(this.gameObject, 0.2f);
	}
	
	private void changeImg (int id, int num) {
		// Team ids are zero-based, so id 0 loads sprite t1.
		teams[id].sprite = Resources.Load<Sprite>("Texture/info_img/t"+(num+1));
	}
}
