/*
 * Runs a gold-wagering mini-game menu where the player picks one of four leagues and pays its fee,
 * and a Cmini on the same GameObject then plays the round. gameState is 0 while the menu shows and
 * 1 during play, and backBtPress reads it to decide between leaving for the title and returning to
 * the menu. makeMenu builds the MovieClip screen once and later only refreshes it, and all its
 * buttons route through menuPress. Cmini reports back through makePannel, whose popup leads to
 * replay or back.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.text;
using System;
public class CspinMode : MovieClipOverlayCameraBehaviour {
	public Transform pfBat;
	public Transform pBat;
	public Transform pf_gameScene;
	private cameraLook myCam;
	public Cmini cm;
	private int gameState;
	public int batGold;
	public int curLeague;
	
	public ArrayList myBtArr;
	
	public CsceneController mScenenCnr;
	public CgameData gConfig;
	private float biY;
	public int[] batGoldArr;
	MovieClip screen;
	public Transform hitter_pf;
	public Cplayer cpr;
	public Canvas resCanvas;
	public void Start () {
		
		
		gConfig = CgameData.instance;
		myCam = Camera.main.GetComponent<cameraLook>();
		myCam.step = 0;
		myCam.animation.Stop();
		myCam.setMiniMenu();
		gameState = 0;
		menuPlayer();
		makeMenu();
	}
	
	/// <summary>
	/// Reuses the existing hitter if there is one and only turns it to the menu angle; otherwise it
	/// spawns one under this object with the saved uniform and face and removes its dust effect.
	/// </summary>
	public void menuPlayer (){
		Quaternion q = 	Quaternion.Euler(new Vector3(0,287,0));
		Vector3 v = new Vector3(3.2f,-0.0f,45);
		if(cpr != null){
			cpr.transform.rotation = q;
		}else{
			Transform f = Instantiate(hitter_pf,	v,q) as Transform;
			f.parent = transform;
			cpr = f.GetComponent("Cplayer") as Cplayer;
			cpr.state = -1;
			cpr.changeUniform(gConfig.curUniform);
			cpr.changeFace(gConfig.curFace);
			Destroy(cpr.dust.gameObject);
		}
		
		cpr.playAni2("idle0",0);
		
		
	}
	
	public void loadPlayer(int playerNum){
		
		Quaternion q = 	Quaternion.LookRotation(new Vector3(0,0,-1));
		cpr.transform.rotation = q;
		cpr.state = -1;
		cpr.changeFace(playerNum);
		cpr.playAni2("idle0",0);
	}
	
	public void makeMenu(){
		// On later calls the screen already exists, so only the affordability frames are
		// refreshed: frame 1 when gold covers the fee, frame 2 otherwise.
		if(screen != null){
			MovieClip menus = screen.getChildByName<MovieClip> ("menu");
			menus.visible = true;
			for (int i=0; i<4; i++) {
				MovieClip curMenu = menus.getChildByName<MovieClip>("m"+i);
				MovieClip board = curMenu.getChildByName<MovieClip> ("board");
				if(gConfig.goldBall >= batGoldArr[i]){
					board.gotoAndStop(1);
				}else{
					board.gotoAndStop(2);
				}
			}
			return;
		}
		// biY scales from a 768-pixel-tall layout, and x positions are divided by it because the
		// whole screen is scaled by biY at the end. At 2048x1536, biY is 2 and goldBox.x is 512,
		// which lands at pixel 1024, the centre.
		biY = Screen.height/768f;
		batGoldArr = new int[]{100,1000,10000,100000};
		myBtArr = new ArrayList();
		screen = new MovieClip("horiSWF/miniMenu.swf:screen");
		stage.addChild(screen);
		
		MovieClip goldBox = screen.getChildByName<MovieClip> ("goldBox");
		goldBox.x = Screen.width/2f/biY;
		MovieClip menu = screen.getChildByName<MovieClip> ("menu");
		menu.x = Screen.width/biY;
		for (int i=0; i<4; i++) {
			MovieClip curMenu = menu.getChildByName<MovieClip>("m"+i);
			
			MovieClip board = curMenu.getChildByName<MovieClip> ("board");
		
			if(gConfig.goldBall >= batGoldArr[i]){
				board.gotoAndStop(1);
			}else{
				board.gotoAndStop(2);
			}
			MovieClip c_menu = curMenu.getChildByName<MovieClip>("txt");
			c_menu.gotoAndStop(i+1);
			TextField priceTxt =curMenu.getChildByName<TextField> ("price");
			priceTxt.text = batGoldArr[i].ToString();
		
			
			
			
			
			CmyInstButton myBt = new CmyInstButton(curMenu);
			myBt.mPress+=menuPress;
			myBt.id = i;
			myBtArr.Add(myBt);
			
		}
		dspGoldBox(gConfig.goldBall);
		MovieClip backbt = screen.getChildByName<MovieClip> ("back");
		CmyInstButton backBt = new CmyInstButton(backbt);
		backBt.mPress +=menuPress;
		backBt.id = -4;
		myBtArr.Add(backBt);
		
		screen.scaleY = screen.scaleX = biY;
	}
	
	public void menuPress(MovieClip tMC, int id){
		if(id == -4){
			backBtPress();
		}else{
			// League buttons carry ids 0 to 3 (the back button is -4), so id 2 costs 10000 gold.
			// The round only starts if chgGoldBall could take the fee.
			batGold = batGoldArr[id];
			curLeague = id;
			if(chgGoldBall(-1 * batGold,1)){
				StartCoroutine("startMini", 0.2f);
			}
		}
	}
	
	
	
	public void makePannel(int _score,int _gold){
		enableMouse = false;
		enableTouch = false;
		Canvas tempcanvas = Instantiate(resCanvas) as Canvas;
		CbatResCanvas mPop = tempcanvas.GetComponent<CbatResCanvas>();
		mPop.setTitle(gConfig.gameLanguage.result[2]);
		// The high score tracks gold won, not _score.
		if(_gold > gConfig.miniHighScore) {
			gConfig.miniHighScore = _gold;
			mPop.setHigh(true);
		}else{
			mPop.setHigh(false);
		}
		mPop.setTxt(_score,_gold,gConfig.miniHighScore,batGold);
		if(gConfig.plaformNum == 2) {
			mPop.disableRankBT();
		}
		mPop.onPopClick+=delegate(int id) {
			if(id == 0){
				enableMouse = true;
				enableTouch = true;
				mPop.closePop();
				replay();
			}else if(id == 1){
				enableMouse = true;
				enableTouch = true;
				mPop.closePop();
				backBtPress();
			}else if(id == 2){
				
				// Sends the stored high score as board 1. This branch neither closes the popup nor
				// turns input back on.
				mScenenCnr.PGP_sendScore(1, gConfig.miniHighScore);
			}
			
		};
	}
	
	public void replay (){
		// Each replay charges the league fee again. If gold runs short, the popup from chgGoldBall
		// sends the player back to the menu, because gameState is 1.
		if(chgGoldBall(-1 * batGold,1)){
			cm.replay();
		}
	}
	
	IEnumerator startMini(float wTime){
		// The fee is paid: no other league can be picked until the round has started.
		enableMouse = false;
		enableTouch = false;
		yield return new WaitForSeconds(wTime);
		MovieClip menus = screen.getChildByName<MovieClip> ("menu");
		menus.visible = false;
		gConfig.playCnt++;
		yield return new WaitForSeconds(0.4f);
		gameState = 1;
		enableMouse = true;
		enableTouch = true;
		cm = GetComponent<Cmini>();
		cm.modeSet(1);
		cm.batGold = batGold;
		cm.miniMain = this;
		// Per-league value for Cmini.setBA, indexed by curLeague: league 0 gets 0.49 and league 3
		// gets 0.33.
		float[] abgArr = new float[]{0.49f,0.39f,0.35f,0.33f};
		cm.setBA(abgArr[curLeague]);
		cm.curLeague = curLeague;
		cm._start();
	}
	
	public void dspGoldBox(int num){
		MovieClip goldBox = screen.getChildByName<MovieClip> ("goldBox");
		TextField txt = goldBox.getChildByName<TextField> ("txt");
		// Groups thousands, so 12345 shows as 12,345 and 0 shows as 0.
		txt.text = string.Format("{0:#,###0}", num);
	}
	public bool chgGoldBall(int num, int kind){
		// Only kind 1 changes gold; any other kind returns false and changes nothing. A negative
		// num is a cost: with 500 gold and num -1000, tm_b is -500, so the popup asks for 1,000
		// and gold stays at 500.
		if(kind == 1){
			int tm_b = gConfig.goldBall;
			tm_b += num;
			if(tm_b < 0){
				enableMouse = false;
				enableTouch = false;
				CpopCanvas mPop = mScenenCnr.makePop(5);
				mPop.setTitle(gConfig.gameLanguage.gold_lack[0]);
				mPop.changeImage(0);
				mPop.setText(new string[]{gConfig.gameLanguage.gold_lack[1], string.Format("{0:#,###0}", Mathf.Abs(num))});
				mPop.setBTText(new string[]{"OK"});
				mPop.onPopClick+=delegate(int Type, int id) {
					mPop.closePop();
					enableMouse = true;
					enableTouch = true;
					if(gameState == 1){
						backBtPress();
					}
				};
				return false;
			}else{
				gConfig.goldBall = tm_b;
				dspGoldBox(gConfig.goldBall);
				
				return true;
			}
			
			
		}
		return false;
	}
	
	
	public void backBtPress(){
		
	
		if(gameState == 0){
			// Menu buttons are detached only when leaving the mini-game; the return-to-menu path
			// keeps them for reuse.
			mClear();
			mScenenCnr.gotoTitleFromMini();
		}else{
			// A result panel or gold popup may have turned input off; the menu takes it again.
			enableMouse = true;
			enableTouch = true;
			mScenenCnr.clearCanvas();
			gameState = 0;
			cm.clear();
			makeMenu();
			menuPlayer();
			myCam.setMiniMenu();
			
		}
		
	}
	
	public void mClear(){
		
		foreach(CmyInstButton myBt in myBtArr){
			myBt.clear();
			myBt.mPress -= menuPress;
		}
		myBtArr.Clear();
	}
	

	
}
