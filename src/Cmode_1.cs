/*
 * Runs a scripted tutorial as a Cmain variant. modeInditData fills an 8-row table of target and
 * curve values, and each throw reads the row at mBallCnt. initThrow shows that row's caption and
 * target, and ballCatch scores the catch against the green box. Only onStrike advances mBallCnt,
 * so a miss repeats the same row. After row 7, a closing popup marks the tutorial done and
 * switches to the counter mode; onCancel does the same at any time.
 */
using UnityEngine;
using System.Collections;

public class Cmode_1 : Cmain {
	public int mBallCnt;	
	public float[,] tutData;
	public Canvas tutoCanvas;
	CtutoCanvas myCanvas;


	public Cmode_1(){

	}

	public override void modeInditData(){
		gConfig.maxSpeed = 65 ;

		mBallCnt = 0;

		greenBoxScale = 1;

		mContainer.referee.gameObject.SetActive(false);
		isReferee = false;
		Transform floor = Instantiate(mContainer.fence) as Transform;
		Vector3 pos = new Vector3(0, -0.1F, 47F);
		floor.position = pos;
		floor.parent = transform;


		float initH = cenPos.y;

		// Columns per row: 0 is the target x, 1 the curve power, 2 and 3 go to playFinger (3
		// floored to an int type), and 4 the target y. Rows 5 and 6 use the configured maximum
		// curve with opposite signs.
		tutData = new float[8,5];

		tutData[0,0] = 0;
		tutData[0,1] = 0;
		tutData[0,2] = 0;
		tutData[0,3] = 0;
		tutData[0,4] = initH;

		tutData[1,0] = -2;
		tutData[1,1] = 0;
		tutData[1,2] = -10;
		tutData[1,3] = 0;
		tutData[1,4] = initH;

		tutData[2,0] = 0;
		tutData[2,1] = 0;
		tutData[2,2] = 0;
		tutData[2,3] = 1;
		// Row 2 puts the target at height 1 instead of the center height, and it is the only row
		// with a nonzero value in column 3.
		tutData[2,4] = 1;

		tutData[3,0] = 0;
		tutData[3,1] = -3;
		tutData[3,2] = 35;
		tutData[3,3] = 0;
		tutData[3,4] = initH;

		tutData[4,0] = 0;
		tutData[4,1] = 3;
		tutData[4,2] = -35;
		tutData[4,3] = 0;
		tutData[4,4] = initH;

		tutData[5,0] = 0;
		tutData[5,1] = -1 * gConfig.maxCurve;
		tutData[5,2] = 55;
		tutData[5,3] = 0;
		tutData[5,4] = initH;

		tutData[6,0] = 0;
		tutData[6,1] = gConfig.maxCurve;
		tutData[6,2] = -55;
		tutData[6,3] = 0;
		tutData[6,4] = initH;

		tutData[7,0] = 0;
		tutData[7,1] = 0;
		tutData[7,2] = 0;
		tutData[7,3] = 0;
		tutData[7,4] = initH;
	}

	public override void newStart(){

		Canvas tCan = Instantiate(tutoCanvas) as Canvas;
		myCanvas = tCan.GetComponent<CtutoCanvas>();

		sceneController.lightRotate(37);

		myCam.animation.Stop();
		pitcher.gameObject.SetActive(false);

		myCam.startCam();
		ikCatcher.gameObject.SetActive(true);
		setPaxec();
		gameUI.initUI_3();
		
		isStart = true;
		initThrow();
		mSndManager.playSnd(mSndManager.s_player);
	}
	
	public override void onMouseDown(){
		base.onMouseDown();
	}
	
	public override void makeFire(){
		base.makeFire();
		
		gameUI.playFinger(true, 0, 0);
	}
	
	public override void initThrow(){
		
		// Rows 0 to 6 show the finger hint and the arrow, row 7 shows the items and the fire
		// finger, and any higher count ends the tutorial. tuto_0 is indexed by mBallCnt, so it
		// needs at least 8 entries.
		if(mBallCnt < 7){
			int bType = Mathf.FloorToInt(tutData[mBallCnt, 3]);	
			gameUI.playFinger(true, tutData[mBallCnt, 2], bType);
			
			myCanvas.gameObject.SetActive(true);
			myCanvas.dspTutoDescriptionText(gConfig.gameLanguage.tuto_0[mBallCnt]);			
			initGreenBox();
			makeGreenBox();
			makeFrontBall();

			gameUI.displayArrow(true);					
		}else if(mBallCnt == 7){
			myCanvas.gameObject.SetActive(true);
			myCanvas.dspTutoDescriptionText(gConfig.gameLanguage.tuto_0[mBallCnt]);
			gameUI.itemVisible(true);
			initGreenBox();
			makeGreenBox();
			makeFrontBall();
			gameUI.fireFinger();
		}else{
			Destroy(myCanvas.gameObject);
			mSndManager.playSnd(mSndManager.s_tada);
			CpopCanvas mPop = sceneController.makePop(0);
			mPop.setTitle(gConfig.gameLanguage.tutoEnd_0[0]);
			string[] tStr = {gConfig.gameLanguage.tutoEnd_0[1]};
			mPop.setText(tStr);
			string[] tStr2 = {gConfig.gameLanguage.tutoEnd_0[2]};
			mPop.setBTText(tStr2);
			// Any button closes the popup and runs the same hand-back as onCancel: the tutorial
			// flag is set, the mode becomes counter, and endTuto is called.
			mPop.onPopClick += delegate(int Type, int id) {	
				 
				mPop.closePop();
				gameUI.removeFinger();								
				gConfig.isTutorial = 1;
				gConfig.gameMode = CgameConstant.MODE_COUNTER;
				sceneController.state = 4;
				sceneController.endTuto();
			};
		}
	}
	
	public override void onCancel(){
		gameUI.removeFinger();								
		gConfig.isTutorial = 1;
		gConfig.gameMode = CgameConstant.MODE_COUNTER;
		sceneController.state = 4;
		sceneController.endTuto();		
	}
	
	
	public override void shotBall(Vector2 dir, float rDis){
		totalY = 0;
		// totalPitch is left unchanged here, unlike in Cmode_2; only perPitch counts the throw.
		perPitch++;
		wildPitch = false;
		commonShot(dir, rDis);
		
		gameUI.playFinger(false, 0, 0);	
		myCanvas.gameObject.SetActive(false);
	}
		
	public override void initGreenBox(){
		
		float gX = tutData[mBallCnt, 0];
		float gY = tutData[mBallCnt, 4];
		// Tutorial targets use a fixed scale of 1.2, replacing the 1 set in modeInditData.
		greenBoxScale = 1.2f;
		
		gConfig.oriPos = new Vector3(gX, gY, cenPos.z);
	}
	
	public override void randomBallmake(){
		gConfig.curvePower = tutData[mBallCnt, 1];
	}
		
	public override void onTenProc(){
		base.onTenProc();
	}
	
	
	public override void onStrike(bool res){
		
		StartCoroutine("backCam2", 1.0f);
		
		if(!res){
			gameUI.displayResult("good");
		}

		// Random.Range(0, 2) yields 0 or 1, which picks one of two strike sounds.
		int sNum = Random.Range(0, 2);
		if(sNum == 0){
			mSndManager.playSnd(mSndManager.s_s_1_1);
		}else if(sNum == 1){
			mSndManager.playSnd(mSndManager.s_s_1_3);
		}

		gConfig.strikeCnt++;
		
		// Because the count advances only on a strike, a ball keeps the tutorial on the same row.
		mBallCnt++;
	}
	
	public override void do_ball(bool res){
		gameUI.displayResult("fail");
		mSndManager.playSnd(mSndManager.s_ball);
		StartCoroutine("backCam2", 1.0f);
		gConfig.ballCnt++;
	}
	
	
	/// <summary>
	/// Runs one second after a result. It removes the ball and the target, then either ends the
	/// game or turns the camera back and sets its step to 2.
	/// </summary>
	IEnumerator backCam2(float time){
		yield return new WaitForSeconds(time);

		clearBall();
		
		if(greenBox != null) Destroy(greenBox.gameObject);
		
		if(gConfig.isGameOver){			
			doGameOver(true);
		}else{
			myCam.backRot();
			myCam.step = 2;
		}

		ikCatcher.gameObject.SetActive(true);
		aniCatcher.gameObject.SetActive(false);
	}
	
	public override void hitReferee(Vector3 cSpeed){
		
	}

	public override void doGameOver(bool res){		
		sceneController.stopSound();		
		StopAllCoroutines();				
		gameUI.clearResult();
		
		if(frontBall != null){
			bulletArr.Remove(frontBall);
			Destroy(frontBall.gameObject);
		}
		
		makePannel();		
	}
	
	public override void cleanScore(){
		StartCoroutine("clearScore", 0.5f);
	}

	
	IEnumerator clearScore(float time){		
		yield return new WaitForSeconds(time);
		gameUI.clearScore();
	}
	
	public override void makePannel(){
		missionArr = new int[5];		
		// strikeCnt is divided as an int, so the result truncates; for example, 12 strikes fill 2
		// slots.
		int tCnt = Mathf.FloorToInt(gConfig.strikeCnt/5);		
		for(int i=0; i < tCnt; i++){
			missionArr[i] = 1;
		}

		gameUI.clearResult();		
		gameUI.clear();		
	}	


	public override void ballCatch(){
		doCatch();
		// Measures the distance in the x-y plane between the target center and where the ball
		// arrived. Anything closer than greenWidth times the scale counts as a strike.
		float dis = Vector2.Distance(new Vector2(gConfig.oriPos.x, gConfig.oriPos.y), new Vector2(gConfig.tarPos.x, gConfig.tarPos.y));
		float gWidth = greenWidth * greenBoxScale;
		bool isIn = false;

		if(dis < gWidth){
			isIn = true;
		}		
		
		if(isIn){			
			crfr.playAni("strike", 1);
			
			CtargetMC tarMC = greenBox.GetComponent<CtargetMC>();
			tarMC.twincle();
			
			Vector3 oriP = gConfig.oriPos;

			float tDis = Vector2.Distance(new Vector2(oriP.x, oriP.y), new Vector2(gConfig.tarPos.x, gConfig.tarPos.y));
			float tGWidth = greenWidth * greenBoxScale;			
			bool isTenType = false;
			
			
			
			// Within tenSize of the center counts as a bullseye. onTenProc runs, and onStrike gets
			// true, so the "good" text is skipped. Otherwise a hit effect spawns at the arrival
			// point, 0.5 lower in z, and is destroyed after 1.5 seconds.
			if(tDis < tenSize){
				isTenType = true;
				onTenProc();
			}else{
				tDis -= tenSize;				
				tGWidth -= tenSize;				
				Vector3 ePos = gConfig.tarPos;
				ePos.z -= 0.5f;				
				Transform effect = (Transform)Instantiate(mContainer.effect_0, ePos, Quaternion.identity);
				effect.parent = transform;
				Destroy(effect.gameObject, 1.5f);
			}
						
			onStrike(isTenType);
		}else{
			Vector3 bPos = gConfig.tarPos;
			bPos.z -= 0.5f;
			ballEffect(bPos);
			do_ball(false);	
		}
		
		// The fire effect coroutine is started before clearFire runs.
		if(isFire){
			StartCoroutine("fireEffectAni", 0.1f);		
		}

		clearFire();
	}


	
	

	
}
