/*
 * Runs a batting mode as a Cmain variant. Start sets the main state to 150 and builds the scene
 * through this class's own initSystem. It then puts a random different uniform on the pitcher and
 * the first subi, swaps in a blank UI, and hands play to a CbatMode component. Ball outcomes
 * arrive through onCatchOut, onBallCollision and hitAndCollision; each schedules slugerReset and
 * passes an outcome code to flyEnd. At game over, makePannel records the distance high score for
 * the current bat step, may unlock the next step, and shows a result popup. Pausing freezes both
 * time and the bat mode's state.
 */
using UnityEngine;
using System.Collections;

public class Cmode_6 : Cmain {
	public Canvas trResCanvas;
	int oldState;
	Canvas mPause;

	public Cmode_6(){
	}	

	public override void Start(){
		// Cmission.chkMission treats state 150 specially and allows only mission 0 to succeed in
		// it.
		mainStats = 150;
		
		gConfig = CgameData.instance;
		initSystem ();		
		
		ArrayList bArr = new ArrayList();
		// Picks an opponent uniform from the 16 texture indexes with the current one removed.
		for(int i = 0; i < 16;++i){
			bArr.Add(i);			
		}
		bArr.Remove(gConfig.curUniform);
		int n = Random.Range(0, bArr.Count);
		// Resource names are "uniform/uni_" followed by the index, so any of 0 to 15 except the
		// current uniform can be loaded.
		Texture2D mTexture = Resources.Load ("uniform/uni_"+bArr[n]) as Texture2D;
				
		Csubi sub = (Csubi)subiArr [ 0 ];					
		sub.changeUniformByTexture (mTexture);
		
		myPitcher.changeUniformByTexture (mTexture);
		
		// The original UI is disabled and replaced by the CblankUI on the same view object, so
		// every later gameUI call goes to the blank UI.
		gameUI.enabled = false;
		gameUI = mContainer.gameView.GetComponent<CblankUI> ();
		gameUI.enabled = true;
		
		gameUI.initConfig ();
		
		slugerMode ();
	}
	
	/// <summary>
	/// Builds the sound manager, container, scene controller, camera link, UI, a pitcher instance
	/// and catchers. gConfig.initData and initData run before modeInditData, so the mode's values
	/// are applied last.
	/// </summary>
	public override void initSystem(){		
		gConfig = CgameData.instance;
		comboCnt = 0;
		isStart = false;

		GameObject sndCnt = Instantiate(Resources.Load("sndManager")) as GameObject;
		sndCnt.transform.parent = transform;
		mSndManager = (CsndManager)sndCnt.GetComponent("CsndManager");
		mSndManager.init();

		mContainer = (Ccontainer)GetComponent("Ccontainer");

		GameObject sController = GameObject.FindGameObjectWithTag("sceneCnt");
		sceneController = sController.GetComponent<CsceneController>();

		dpi = Screen.dpi;
		myCam = (cameraLook)Camera.main.GetComponent("cameraLook");
		myCam.main = this;
		
		gameUI = (CgameUIView)mContainer.gameView.GetComponent("CgameUIView");
		gameUI.mScenenCnr = sceneController;
		gameUI.main = this;

		pitcher = Instantiate(mContainer.pfSubi) as Transform;	
		
		baseThrowV = 41;
		// Defense upgrades raise the subi speed and x distance and lower the last subiSetSpeed
		// argument; at upDefense 2, these are 5.1, 2.7 and 0.29.
		subiSpeed =	4.5f + gConfig.upDefense * 0.3f;
		xSubiDis =	2.5f + gConfig.upDefense * 0.1f;
		subiPowSpeed = 8f;
		subiInterval = 0.5f;
		
		int[] lLevel  =  gConfig.leagueLevel;

		pitcher.position = Vector3.zero;	
		pitcher.parent = transform;
		
		myPitcher = (Csubi)pitcher.GetComponent("Csubi");
		myPitcher.main = this;

		myPitcher.initPitcher ();
		myPitcher.changeUniform (gConfig.curUniform);
		myPitcher.sID = 100;
		myPitcher.throwInterval = subiInterval;
		myPitcher.subiArea = 2.0f + gConfig.upDefense * 0.02f;
		myPitcher.mRange = 18f;		
		
		bulletArr = new ArrayList();
		
		isReferee = true;
		
		gConfig.initData();
		initData();
	
		//using each mode		
		modeInditData();
		
		bulletObj = null;

		ikCatcher = mContainer.ikCatcher.GetComponent<myShoulderRotate>();
		ikCatcher.gameObject.SetActive (false);

		
		initSubi();


		aniCatcher = mContainer.aniCatcher.GetComponent<Ccatcher>();
		aniCatcher.gameObject.SetActive(false);

		makeShadow();

		catchInfo = new CatchInfo();
		
		subiSetSpeed(subiSpeed, xSubiDis, 0.35f - gConfig.upDefense * 0.03f); 
	}

	void slugerMode(){

		// Clears the subis and zuza objects and hides the catchers, referee and target. The
		// pitcher is then shown, and the bat mode is enabled and reset.
		subisClear ();
		zuzaClear ();
		
		ikCatcher.gameObject.SetActive (false);		
		aniCatcher.gameObject.SetActive(false);
		
		mContainer.referee.gameObject.SetActive (false);		
		if(greenBox != null) greenBox.gameObject.SetActive(false);
		
		myPitcher.gameObject.SetActive (true);
		
		mSluger = GetComponent<CbatMode>();
		mSluger.enabled = true;
		mSluger.main = this;
		mSluger.sMode = 1;

		mSluger.initSluger ();
		mSluger.resetBat ();
	}
	
	public override void onCatchOut(Vector3 sPos){	
		// A caught ball sets isFlyOut and passes -1 to flyEnd, while onBallCollision passes 1.
		isFlyOut = true;		
		gameUI.displayResult("out");		
		StartCoroutine("slugerReset", 1.0f);	
		mSluger.flyEnd (-1);
	}
	
	public override void onBallCollision(){		
		StartCoroutine("slugerReset", 1.0f);	
		mSndManager.playSnd(mSndManager.s_ring);
		mSluger.flyEnd (1);
	}
	
	public override void hitAndCollision(int num){	
		StartCoroutine("slugerReset", 1.0f);
		
		// Outcome codes handled here are 0 for a foul, 4 for a home run, and 2 or 3 for a ring
		// sound; every code, including others, goes on to flyEnd unchanged.
		if(num == 0){
			gameUI.displayResult("faul");
			mSndManager.playSnd(mSndManager.s_faul);
		}else if(num == 4){
			gameUI.displayResult("homerun");
			mSndManager.playSnd(mSndManager.s_homerun);
			mSndManager.playSnd(mSndManager.s_clear);
			mSndManager.playSnd(mSndManager.s_wow2);
		}else if(num == 2 || num == 3 ){
			mSndManager.playSnd(mSndManager.s_ring);
		}

		mSluger.flyEnd (num);
	}
	
	public override void makeZuza(int num){			
	}
	

	
	/// <summary>
	/// Yields one frame and ends, so the end sequence does nothing in this mode.
	/// </summary>
	public override IEnumerator procEnd(float wTime){	
		
		yield return null;
	}

	public override void doGameOver(bool res){

		sceneController.stopSound();
		StopAllCoroutines();

		mSndManager.playSnd(mSndManager.s_gameOver);
		gameUI.clearResult();

		makePannel();
	}

	public override void makePannel(){		
		Canvas tR = Instantiate(trResCanvas) as Canvas;
		CpopCanvas mResCanvas = tR.GetComponent<CpopCanvas>();
		
		bool isNew = false;
		int[] batHighs = gConfig.batHighs;
		// High scores are kept per bStep. The distance is floored to an int when stored, and the
		// array is written back to the config.
		if(mSluger.dPoint > batHighs[mSluger.bStep] ){
			isNew = true;
			batHighs[mSluger.bStep] = Mathf.FloorToInt(mSluger.dPoint);
			gConfig.batHighs = batHighs;
		}
		
		mResCanvas.setTitle(gConfig.gameLanguage.result[2]);
		// Custom numeric formatting rounds the distance; for example, 12345.6 shows as "12,346
		// ft".
		string[] a = {string.Format("{0:#,###0}", mSluger.dPoint) + " ft", string.Format("{0:#,###0}", batHighs[mSluger.bStep]) + " ft"};		
		mResCanvas.setText(a);
		mResCanvas.showLock();
		
		// Steps 0 and 1 can unlock the next step by passing 15,000 ft. The unlock, popup and
		// fanfare happen only while that step's flag is still 0.
		if(mSluger.bStep < 2){
			if(mSluger.dPoint > 15000){
				int[] opens = gConfig.batOpens;
				
				if(opens[mSluger.bStep + 1] == 0){
					opens[mSluger.bStep + 1] = 1;
					gConfig.batOpens = opens;
					
					makeMissionPop(mSluger.bStep + 1);
					
					mSndManager.playSnd(mSndManager.s_fanfare);
				}
			}
		}
		
		if(!isNew){
			mResCanvas.marks[0].enabled = false;
		}
		
		mResCanvas.onPopClick += delegate(int _type, int id) {
			
			if(id == 0){		
				sceneController.PGP_sendScore(5 + mSluger.bStep,  batHighs[mSluger.bStep]);					
			}else if(id == 1){
				mResCanvas.closePop();
				mSluger.gotoMainUI();
				mSndManager.stopSnd();
			}else if(id == 2){						
				mResCanvas.closePop();
				mSluger.replayBat();
				mSndManager.stopSnd();
				mSndManager.playSnd(mSndManager.s_player3);
			}			
		};
	}
	
	public override void makeMissionPop(int type){
		Canvas mCanvas = Instantiate(mContainer.missionCanvas) as Canvas;
		CmissionCanvas mMis = mCanvas.GetComponent<CmissionCanvas>();
		
		string t = string.Empty;
		// Types other than 1 and 2 leave the label empty.
		if(type == 1){
			t = "Minor Unlocked";
		}else if(type == 2){
			t = "Major Unlocked";
		}
		
		Destroy(mMis.gameObject, 5);
		
		mMis.dspMissionCompleteAni("Unlock", "10,000", t);
		// Each unlock adds SCORE_WIN to the gold ball count.
		gConfig.goldBall += SCORE_WIN;
	}
	public override void onCancel(){
		// mState 1 toggles pause; mState 0 or any other value goes straight to the main screen.
		if(mSluger.mState == 0){
			gotoMain();
		}else if(mSluger.mState == 1){
			if(Time.timeScale == 0){
				mSluger.state = oldState;
				Time.timeScale = 1;
				Destroy(mPause.gameObject);
			}else{
				// The bat state is saved and set to -1 while paused. On resume, either here or
				// through the popup, it is restored from oldState.
				oldState = mSluger.state;
				mSluger.state = -1;
				Time.timeScale = 0;
				makePausePop();
			}
		}else{
			gotoMain();
		}
	}
	public virtual void makePausePop(){
		mPause = Instantiate(mContainer.pauseCanvas) as Canvas;
		CpopCanvas mPop = mPause.GetComponent<CpopCanvas>();
		mPop.changBtnImg(gConfig.soundEffect);
		
		mPop.setTitle("PAUSE");
		
		// Button 1 restores time and leaves, button 2 toggles sound and redraws its icon, and any
		// other id restores the bat state and resumes.
		mPop.onPopClick += delegate(int Type, int id) {
			
			if(id == 1){
				Time.timeScale = 1f;
				mPop.closePop();
				gotoMain();
			}else if(id == 2){
				if(gConfig.soundEffect == 1){
					gConfig.soundEffect = 0;				
					sceneController.stopSound();
				}else{
					gConfig.soundEffect = 1;
					sceneController.playAudi();
				}
				mPop.changBtnImg(gConfig.soundEffect);
			}else{
				mSluger.state = oldState;
				Time.timeScale = 1;
				mPop.closePop();
			}
		};
	}
	
	public override void gotoMain(){
		// Destroys the hitter and target, clears the score canvas, fire, ball, UI and bat mode,
		// restarts the background sound, then returns to the title.
		if(hitter != null) Destroy(hitter.gameObject); 
		if(greenBox != null) Destroy(greenBox.gameObject);
		removeScoreCanvas();
		clearFire ();
		clearBall();
		
		gameUI.clearResult();
		gameUI.clear();
		playBG();
		mSluger.clear();

		sceneController.clearCanvas();
		sceneController.gotoTitle();
	}

}
