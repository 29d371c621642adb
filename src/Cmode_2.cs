/*
 * Runs a score-attack mode as a Cmain variant. Play continues until three balls use up rBallCnt.
 * Each strike raises mBallCnt, which makes later targets smaller, places them further off-center
 * and eventually hides them. Results arrive in onStrike and do_ball, and each schedules backCam2
 * to clear the throw. At game over, makePannel keeps any new high score in the shared config and
 * shows a popup whose buttons send the score, go to the main screen or replay.
 */
using UnityEngine;
using System.Collections;

public class Cmode_2 : Cmain {
	public int rBallCnt;	
	public int mBallCnt;
	public int remainBall;


	public Canvas trResCanvas;

	public Cmode_2(){

	}

	public override void modeInditData(){
		// Each upSpeed level adds 5 to the maximum speed; for example, level 2 gives 75.
		gConfig.maxSpeed = 65 + 5 * gConfig.upSpeed;
		endTime = 1f;

		mBallCnt = 0;
		rBallCnt = 3;

		greenBoxScale = 1;


		mContainer.referee.gameObject.SetActive(false);
		isReferee = false;
		Transform floor = Instantiate(mContainer.fence) as Transform;
		Vector3 pos = new Vector3(0, -0.1F, 47F);
		floor.position = pos;
		floor.parent = transform;

		remainBall = 10;		
	}	

	public override void newStart(){
			
		sceneController.lightRotate(37);

		myCam.animation.Stop();
		pitcher.gameObject.SetActive(false);

		myCam.startCam();
		ikCatcher.gameObject.SetActive(true);
		setPaxec();
		gameUI.initUI_2();
		gameUI.dspballCnt(rBallCnt);

		isStart = true;
		gConfig.strikeCnt = 0;
		gConfig.ballCnt = 0;
		initThrow();
		mSndManager.playSnd(mSndManager.s_player);
	}

	public override void onCancel(){
		// A timeScale of 0 means the pause popup is open, so a second cancel leaves for the main
		// screen and restores normal time.
		if(Time.timeScale == 0){
			gotoMain();
			Time.timeScale = 1;
		}else{
			Time.timeScale = 0;
			makePausePop();
		}
	}
	
	public override void initThrow(){
		
		// Running out of balls is checked here, when the next throw is set up, rather than in
		// do_ball.
		if(rBallCnt < 1)
			doGameOver(true);
		else{			
			isFire = false;	
			initGreenBox();		
			makeGreenBox();		
			makeFrontBall();
		}
	}

	public override void makeGreenBox(){
		base.makeGreenBox();

		// From 19 strikes on, the target is still created but hidden. From 26 strikes on,
		// makeFrontBall also hides the aim arrow.
		if(mBallCnt > 18){
			greenBox.gameObject.SetActive(false);
		}
	}

	public override void makeFrontBall(){
		base.makeFrontBall();

		if(mBallCnt > 25){
			gameUI.displayArrow(false);			
		}else{
			gameUI.displayArrow(true);						
		}
	}
	
	
	public override void shotBall(Vector2 dir, float rDis){
		totalY = 0;
		totalPitch++;
		perPitch++;
		wildPitch = false;
		commonShot(dir, rDis);	
	}
	
	
	public override void randomBallmake(){	
		
		// Random.Range(0, 6) returns an int from 0 to 5, so the curve is a whole number, and the
		// 0.5 check only leaves 0 at 0. The sign is flipped for targets left of center, and a fire
		// ball never curves.
		float rNum = 1f * Random.Range(0, 6);
		if(Mathf.Abs(rNum) < 0.5f){
			rNum = 0f;
		}
		gConfig.curvePower = rNum;
		
		if(gConfig.oriPos.x < 0){
			gConfig.curvePower *= -1;
		}
		
		if(isFire){
			gConfig.curvePower = 0;
		}
	}
		
	public override void initGreenBox(){
		
		float tX = 0;
		float tY = cenPos.y;
		
		// Under 4 strikes, the target stays centered at center height. From 4 to 7 strikes, x
		// varies within plus or minus 1.5; from 8 on, within plus or minus 2.5. From 4 strikes on,
		// y is random between 1 and 2.8.
		if(mBallCnt < 4){
			tX = 0;
		}else if(mBallCnt < 8){
			tX = Random.Range(-1.5f, 1.5f);
		}else{
			tX = Random.Range(-2.5f, 2.5f);
		}
		
		if(mBallCnt >= 4){
			tY = Random.Range(1f, 2.8f);
		}
		
		// The scale shrinks by 0.02 per strike and stops at 0.5; for example, 10 strikes give 0.8,
		// and 25 or more give 0.5.
		greenBoxScale = 1 - 0.02f * mBallCnt;

		if(greenBoxScale < 0.5f){
			greenBoxScale = 0.5f;
		}

		gConfig.oriPos = new Vector3(tX, tY, cenPos.z);
	}
		
	public override void onTenProc(){
		base.onTenProc();
	}
	
	
	public override void onStrike(bool res){
		
		StartCoroutine("backCam2", 1.0f);
		
		if(!res){
			gameUI.displayResult("good");
		}


		
		int sNum = Random.Range(0, 2);
		if(sNum == 0){
			mSndManager.playSnd(mSndManager.s_s_1_1);
		}else if(sNum == 1){
			mSndManager.playSnd(mSndManager.s_s_1_3);
		}
		
		gConfig.strikeCnt++;
		
		mBallCnt++;
	}
	
	public override void do_ball(bool res){
		rBallCnt--;
		gameUI.dspballCnt(rBallCnt);
		mSndManager.playSnd(mSndManager.s_ball);
		comboFail();
		StartCoroutine("backCam2", 1.0f);
		gConfig.ballCnt++;

		gameUI.displayResult("fail");
	}
	
	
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
		
		mSndManager.playSnd(mSndManager.s_gameOver);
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
		// Integer division, then a cap at 5, keeps the loop inside the 5-slot array; for example,
		// 32 strikes give 6, which is capped to 5.
		int tCnt = Mathf.FloorToInt(gConfig.strikeCnt/5);
		if(tCnt > 5){
			tCnt = 5;
		}
		
		for(int i=0; i < tCnt; i++){
			missionArr[i] = 1;
		}					

		gameUI.clearResult();			
		gameUI.clear();

		Canvas tR = Instantiate(trResCanvas) as Canvas;
		CpopCanvas mResCanvas = tR.GetComponent<CpopCanvas>();

		bool isNew = false;
		// Only a strictly higher total replaces the stored high score; otherwise the new-record
		// mark is hidden below.
		if(gConfig.totalPoint > gConfig.trHighScore){
			isNew = true;
			gConfig.trHighScore	= gConfig.totalPoint;
		}

		mResCanvas.setTitle(gConfig.gameLanguage.result[2]);
		string[] a = {string.Format("{0:#,###0}", gConfig.totalPoint), string.Format("{0:#,###0}", gConfig.trHighScore)};		
		mResCanvas.setText(a);

		if(!isNew){
			mResCanvas.marks[0].enabled = false;
		}
		
		// On platform number 2, the send-score button is disabled.
		if(gConfig.plaformNum == 2){
			mResCanvas.sndBtnDisable();
		}

		// Button id 0 sends the stored high score with score id 0, id 1 returns to the main
		// screen, and id 2 replays.
		mResCanvas.onPopClick += delegate(int _type, int id) {
			
			if(id == 0){		
				sceneController.PGP_sendScore(0, gConfig.trHighScore);								
			}else if(id == 1){
				mResCanvas.closePop();
				gotoMain();
			}else if(id == 2){						
				mResCanvas.closePop();
				replay();
			}
			
			
		};
	}

}
