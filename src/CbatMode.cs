/*
 * Runs a gauge-based batting challenge as a Csluger mode: initSluger spawns the hitter, both
 * canvases and the target ring, and wires the button and menu callbacks, and choosing an unlocked
 * stage in the menu resets data and sets mState to 1. Each pitch starts with touchClick, which
 * spends gauge points and runs reShot to pick speed, aim and curve from bStep and ballCount. onHit
 * turns the swipe into a launch vector, flyEnd scores distance times gop back into the gauge, and
 * afterStrike applies the strike or ball result. resetBat runs after each pitch and ends the game
 * once the gauge is empty (mState 2), and gotoMainUI returns to the menu (mState 0).
 */
using UnityEngine;
using System.Collections;

public class CbatMode : Csluger {
	//grobal

	public Canvas			batMain;
	public Canvas			batCanvas;

	CbatCanvas				cUI;

	/// <summary>
	/// Set by onHit and cleared by the first flyEnd, so a single flight is scored once.
	/// </summary>
	public bool				isFlying;

	float					dist;
	/// <summary>
	/// Gauge value, kept between 0 and maxGauge by changeGauge; it starts full and reaching 0 ends
	/// the game at the next resetBat.
	/// </summary>
	float					gPoint;
	public Transform		gEffect;
	public Transform		hEffect;

	bool					isGameOver;

	public Transform		mTarget;
	Ccircle					myTarget;
	/// <summary>
	/// Multiplier on scored distance; plusGop replaces it and resetBat puts it back to 1.
	/// </summary>
	public float			gop;

	float					MINUS_POINT;
	float					maxGauge=2500;

	/// <summary>
	/// Raised by plusFire and lowered by the fire button; resetBat shows the fire button only while
	/// it is above 0.
	/// </summary>
	public int				fireCnt;

	CbatMain				cbm;
	bool					pitcherLeft;

	/// <summary>
	/// Point at z 45 that calPoint measures flight distance from; the pitch also aims at z 45.
	/// </summary>
	Vector3					sPos = new Vector3(0,0,45);

	//--------------------------------------------------------------------
	//init Bat UI
	public void initBatData() {
		oldBall						= Vector3.zero;		//for pitching
		isFireBat					= false;			//for player
		mState						= 0;
		sMode						= 1;
		isMDown						= false;
		oldPos						= Vector3.zero;
		main.mainStats				= 150;				//limit of baseball (down)
		swing						= false;
		totalSwingDis				= 0;
		swingTime					= 0;
		dist						= 0;
		dPoint						= 0;
		isFlying					= false;
		isGameOver					= false;
		gPoint						= maxGauge;
		gop							= 1;
		MINUS_POINT					= 200;
		fireCnt						= 0;
		ballCount					= 0;

		// Speeds grow with the stage, e.g. bStep 0 passes 4.5 and 2.5, bStep 2 passes 5.5 and 3.3.
		main.subiSetSpeed(4.5f+0.5f*bStep,2.5f+0.4f*bStep,0);
	}
	//---------------------------------------------------------------------
	//init game data 
	public override void replayBat() {
		// Coin flip for pitcher side; isRight 1 (right) makes reShot pick negative curve
		// acceleration, 0 positive.
		if(Random.Range(0.0f,1.0f)<0.5f) {	
			pitcherLeft			= true;
			isRight				= 0;
		} else {
			pitcherLeft			= false;
			isRight				= 1;
		}
		main.myPitcher.isLeft	= pitcherLeft;
		main.myPitcher.reset();

		// The coroutine is started by name, so its method name must stay waitAndReplay.
		StartCoroutine("waitAndReplay",0.5f);
	}
	public IEnumerator waitAndReplay(float wTime) {
		yield return new WaitForSeconds(wTime);

		initBatData();

		cUI.gameObject.SetActive(true);
		cUI.dspGauge(gPoint/maxGauge);
		cUI.dspDist(dPoint);
		cUI.setBtVisible(true);

		main.hitter.gameObject.SetActive(true);
		main.cpr.fireBat();
		// mState 1 marks a running game, while state -1 keeps onMouseDown ignoring input until
		// touchClick sets state 1.
		mState						= 1;
		state						= -1;
		setTargetPos();
	}
	//--------------------------------------------------------------------
	//init game data 
	public override void initSluger () {
		// Starts with the menu shown; play only begins from the menuClick callback.
		mState						= 0;							//game off

		gConfig						= CgameData.instance;		//gameConfig
		initBatData();

		//level
		leagueLevel					= gConfig.leagueLevel;			//  0:Prp  1:Mino 2:Majo

		myCam						= Camera.main.GetComponent<cameraLook> ();
		myCam.step					= 0;
		myCam.animation.Stop ();
		myCam.setSlugerCam ();

		loadSluger();
		main.sceneController.lightRotate (150);
		main.myPitcher.gameObject.SetActive(true);

		if(Random.Range(0.0f,1.0f)<0.5f) {	
			pitcherLeft			= true;
			isRight				= 0;
		} else {
			pitcherLeft			= false;
			isRight				= 1;
		}
		main.myPitcher.isLeft	= pitcherLeft;

		gConfig.outCnt				= 0;
		for(var i=0;i<3;i++) {
			gConfig.baseArr[i]	= 0;
		}

		initUI();					//pitchUI

		myCol						= new Ccolusion();
		myCol.getSize				(main.dpi);

		var t_batUI					= Instantiate(batCanvas) as Canvas;
		cUI							= t_batUI.GetComponent("CbatCanvas") as CbatCanvas;

		// Button ids: 0 is the gauge touch that starts a pitch, 1 uses a fire charge, 2 cancels.
		cUI.batClick				+= delegate(int id) {
										if(id==0) {		//touch (gauge
											cUI.setBtVisible(false);
											cUI.setFireBt(false);
											touchClick();
										} else if(id==1) {	//fire (btFire
											cUI.setFireBt(false);
											// The fire button is hidden right away, and resetBat
											// re-shows it only while charges remain, so each press
											// uses one charge.
											fireCnt--;
											makeFire();
										} else if(id==2){		//cancelBt
											main.onCancel();
										}
										
									};

		// The target is created once here and reused; setTargetPos only moves and shows it.
		makeTarget();		//create focus Ball
		myTarget.setActive(false);

		cUI.setFireBt(true);

		cUI.gameObject.SetActive(false);
		
		// Indexed by menu id for the lock message, so id 0 gets an empty name.
		string [] lgName			= new string[]{"","ROOKIE","MINOR"};

		var t_batMain				= Instantiate(batMain) as Canvas;
		cbm							= t_batMain.GetComponent("CbatMain") as CbatMain;
		cbm.setButtons(gConfig.batOpens);
		cbm.menuClick				+= delegate(int id) {
			// Id -1 leaves the mode instead of choosing a stage.
			if(id==-1) {
				Debug.Log("state:"+state);
				main.gotoMain();
				return;
			}

			int [] ops						= gConfig.batOpens;
			// An entry of 1 in batOpens marks the stage as open; its id becomes bStep, which sets
			// pitch speed and curve in reShot and initBatData.
			if(ops[id]==1) {
				bStep					= id;
				initBatData();
				mState					= 1;

				cbm.gameObject.SetActive(false);
				cUI.gameObject.SetActive(true);
				cUI.dspGauge(gPoint/maxGauge);
				cUI.dspDist(0);

				// Stage 2 uses stadium 4; the other stages pass their id straight through.
				if(id==2) {
					main.sceneController.changeStadium(4);	//all-star stadium
				} else {
					main.sceneController.changeStadium(id);
				}
				resetBat();
				main.sceneController.stopSound();
				main.mSndManager.playSnd(main.mSndManager.s_player3);
			} else {
				// Locked stage: a popup with Korean text when sysLang is 2 and English text for
				// any other language.
				var mPop				= main.sceneController.makePop(0);
				var sLang				= gConfig.sysLang;
				if(sLang==2) {
					mPop.setTitle("잠김");
					mPop.setText(new string[]{lgName[id]+" 15,000 ft 이상의 기록이 필요합니다."});
				} else {
					mPop.setTitle("LOCK");
					mPop.setText(new string[]{"You Need "+lgName[id]+" 15,000 ft"});
				}
				mPop.setBTText(new string[]{"OK"});
				mPop.onPopClick		+= delegate(int Type, int _id) {
					mPop.closePop();
				};

			}
		};

		main.myPitcher.errorValue	= 0;
		state						= -1;
	}
	public void makeGameUI() {

	}
	//---------------------------------------------------------------------
	public override void touchClick () {
		// Each pitch costs MINUS_POINT (200), and state 1 lets onMouseDown start a swing.
		state					= 1;
		changeGauge(-MINUS_POINT);
		StartCoroutine("reShot",0.5f);
	}
	//---------------------------------------------------------------------
	public override void resetBat () {
		// The pitcher side is restored before the base reset, which may rebuild the pitcher.
		main.myPitcher.isLeft	= pitcherLeft;
		base.resetBat ();
		
		for(var i=0;i<3;i++) {
			gConfig.baseArr[i]	= 0;
		}
		main.myCam.StopAllCoroutines ();
		main.aniCatcher.gameObject.SetActive (false);

		//gameOver
		if(gPoint<=0) {
			isGameOver			= true;

			cUI.gameObject.SetActive(false);
			main.hitter.gameObject.SetActive(false);
			myTarget.setActive(false);

			main.doGameOver(true);
			// Setting mState 2 here stops setTargetPos from running below.
			mState				= 2;
		} else {
			gConfig.outCnt		= 0;
			gConfig.strikeCnt	= 0;
			gConfig.ballCnt		= 0;
			isFlying			= false;
			gop					= 1;

			cUI.setBtVisible(true);
		}

		//change UI
		if(fireCnt>0) {
			cUI.setFireBt(true);
		} else {
			cUI.setFireBt(false);
		}

		// Only reposition the catchable target while a game runs. With mState 0 the menu is
		// showing, and with mState 2 the game is over; a replay shows it again.
		if(mState==1) {
			setTargetPos();
		}
	}
	public void loadSluger () {
		main.isBunt				= false;
		main.sluger				= false;
		main.isDeadBall			= false;
		main.dspAniCatcher		(false);

		//calc Direction, velocity and shot
		gConfig.tarPos			= main.cenPos;

		//remake 2 player
		Quaternion Lq			= Quaternion.LookRotation(new Vector3(-1,0,0));

		bool tazaRight			= true;
		// A left-handed hitter spawns at negative x and is mirrored in the block at the end of
		// this method.
		if(Random.Range(0.0f,1.0f)<0.0f) {	//random hitter
			tazaRight			= false;
			main.hitter			= (Instantiate(main.mContainer.zuza_pf,new Vector3(-12.24f,0,45),Lq)) as Transform;
		} else {
			main.hitter			= (Instantiate(main.mContainer.zuza_pf,new Vector3(12.24f,0,45),Lq)) as Transform;
		}
		this.tazaRight			= tazaRight;
		Destroy(main.hitter.collider);
		main.hitter.parent		= main.transform;

		main.cpr				= main.hitter.GetComponent("Cplayer") as Cplayer;
		main.cpr.initTaza		();
		main.cpr.main			= main;
		main.cpr.state			= 1;
		main.cpr.reayBat		();

		main.cpr.isRight		= tazaRight;
		main.cpr.changeUniform	(gConfig.curUniform);			//current player UI change (game data
		main.cpr.changeFace		(gConfig.curFace);
		main.cpr.changeBat		(gConfig.upAttack);

		gConfig.ballCnt			= 0;
		gConfig.strikeCnt		= 0;

		main.ikCatcher.gameObject.SetActive(false);
		main.aniCatcher.gameObject.SetActive(false);
		main.mSndManager.playSnd(main.mSndManager.s_player3);

		if(!tazaRight) {
			Vector3	rScale			= main.hitter.localScale;
			rScale.x				*=-1;
			main.hitter.localScale	= rScale;
			main.hitter.rotation	= Quaternion.Euler(new Vector3(0,90,0));

		}
	}
	//---------------------------------------------------------------------
	float calPoint() {
		// Height is dropped so only ground distance counts, e.g. 100 units gives
		// floor(100*0.59*3.28) = 193.
		Vector3 bPos			    = main.bulletObj.position;
		bPos.y					    = 0;
		int pp					    = Mathf.FloorToInt(Vector3.Distance (sPos,bPos)*0.59f*3.28f);
		return 1*pp;
	}
	/// <summary>
	/// Clamps the gauge to 0..maxGauge, e.g. 2400+300 stays at 2500 and 150-200 drops to 0.
	/// </summary>
	void changeGauge(float num) {
		gPoint						+=num;
		if(gPoint>maxGauge) {
			gPoint					= maxGauge;
		}

		if(gPoint<=0) {
			gPoint					= 0;
			cUI.dspGauge(0);
		} else {
			cUI.dspGauge(gPoint/maxGauge);
		}
	}
	public void plusGop(float num) {	//get coin
		main.mSndManager.playSnd(main.mSndManager.s_ring);
		main.mSndManager.playSnd(main.mSndManager.s_item);

		// Replaces the multiplier rather than adding to it.
		gop = num;
	}
	public void plusFire() {	//get coin
		main.mSndManager.playSnd(main.mSndManager.s_ring);
		main.mSndManager.playSnd(main.mSndManager.s_item);

		fireCnt++;
	}
	public override void flyEnd(int type) {			//-1 out,0 normal,foul,1homerun

		// Guard so a second flyEnd call for the same ball scores nothing.
		if(isFlying) {
			isFlying			= false;

			if(type>0) {
				//get score
				Vector3 pPos	= main.bulletObj.position;
				// Types 1 to 3 score ground distance; type 4 and up adds the predicted rest of the
				// flight, e.g. 300 plus 50*0.59*3.28 = 396.76, which floors to 396 with gop 1.
				if(type<4) {
					dist			= calPoint()*gop;
				} else {
					dist			= (calPoint()+getHomeRunDis()*0.59f*3.28f)*gop;
					dist			= Mathf.Floor(dist);
					//homerun effect
					Transform mTM	= Instantiate(hEffect)as Transform;
					mTM.position	= pPos;
					Destroy(mTM.gameObject,3);
				}

				// The scored distance also refills the gauge, up to maxGauge.
				changeGauge(dist);

				dPoint				+= dist;
				cUI.dspDist			(dPoint);

				if(type==1) {
					pPos.y			= 0.1f;
					Transform mTT	= Instantiate(gEffect)as Transform;
					mTT.position	= pPos;
					Destroy(mTT.gameObject,3);
				}

				Vector3 screenPos	= Camera.main.WorldToScreenPoint(pPos);
				main.gameUI.displayScore(Mathf.FloorToInt(dist),new Vector2(screenPos.x,screenPos.y));
			} else if(type == -1){
				// An out costs a third of the gauge (about 833); type 0 changes nothing.
				changeGauge(-maxGauge/3);
			}
		}
	}
	//----------------------------------------------------------------------
	public override IEnumerator afterStrike(float wTime) {		//strick point
		yield return new WaitForSeconds(wTime);

		//next Fitching
		if (isStrike || swing) {
			main.mSndManager.playStrike	(1);
			main.gameUI.displayResult	("strike");
			StartCoroutine("afterReset",1.8f);
			changeGauge(-700);
		} else {
			main.gameUI.displayResult	("ball");
			main.mSndManager.playBall	(1);
			StartCoroutine("afterReset",1.8f);
			changeGauge					(200);
		}

	}
	public override void onHit (Vector3 dir,float batPower,float _accuracy,float _ang){
		lineVisible				(false);

		if(sMode==0) {
			main.gameUI.tutoVisible2(false);
			myCanvas.gameObject.SetActive(false);
		}
		dspMPH					();
		removeFire				();
		main.mSndManager.playSnd(main.mSndManager.s_wow2);
		// Vector2.Angle is 0..180, so a swipe to the right gives 90, straight up gives 0 and to
		// the left gives -90; _ang then shifts it by at most 30.
		float _angle            = Vector2.Angle(dir,Vector2.right);
		_angle                  = (_angle-90) * -1;

		if(float.IsNaN(_ang)) {
			_ang				= 0;
		} else {
			_ang				= Mathf.Clamp(_ang,-30,30);
		}
		_angle					-= _ang;

		// Base power is 39, plus up to 3 from swing speed and up to 10 as accuracy nears 0, e.g.
		// 15 and 0.5 give 39+1.5+5 = 45.5.
		batPower				= 39+Mathf.Clamp(batPower,0.0f,30.0f)/30.0f * 3.0f + (1.0f-_accuracy)*10;
		batPower				+= Random.Range(0.0f,gConfig.upAttack/2.0f);

		// Contact timing is measured against z 45: -0.5 gives _Xdir 24 and power -2.5, while +0.2
		// gives _Xdir 36 and power -4.
		float tError			= tBall.position.z-45;

		float _Xdir;
		if(tError<0) {
			_Xdir				= 34+20*tError;
			batPower			+= tError*5;
		} else {
			_Xdir				= 34 + tError*10;
			batPower			-= tError*20;
		}

		// A fire bat ends with power 52 to 60 and a launch pitch of 17 to 45.
		if(isFireBat) {
			batPower			+= 10;
			batPower			= Mathf.Clamp(batPower,45,60);
			_Xdir				= Mathf.Clamp(_Xdir,17,45);
			main.mSndManager.playSnd(main.mSndManager.s_fly);
			Transform tT		= Instantiate(main.mContainer.effect_1,tBall.position,Quaternion.identity) as Transform;
			Destroy				(tT.gameObject,1.5f);
			main.mSndManager.playSnd(main.mSndManager.s_bang);
			batPower			= Mathf.Clamp(batPower,52,60);
		} else {

			main.mSndManager.playSnd(main.mSndManager.s_hit);
			// Near-perfect contact on a strike only changes the visual effect; power stays as
			// computed.
			if(_accuracy<0.1f && Mathf.Abs(tError)<0.35f && isStrike) {
				batPower		= batPower;
				Transform tT	= Instantiate(main.mContainer.effect_1,tBall.position,Quaternion.identity) as Transform;
				Destroy			(tT.gameObject,1.5f);
			} else {
				main.ballEffect	(tBall.position);
			}
		}

		if(float.IsNaN(_angle)) {
			_angle				= 0;
		} else {
			_angle				= Mathf.Clamp(_angle,-60,60);
		}

		if(float.IsNaN(_Xdir)) {
			_Xdir				= 0;
		} else {
			_Xdir				= Mathf.Clamp(_Xdir,-10,50);
		}

		// NaN falls back to fixed values; otherwise power ends in 25..60 before the non-strike
		// changes below.
		if(float.IsNaN(batPower)) {
			batPower			= 30;
		} else {
			batPower			= Mathf.Clamp(batPower,25,60);
		}
		
		// A normal bat on a pitch outside the zone fouls 30% of the time, with a steep pitch of
		// 150..170, flipped side and power 10..15; otherwise it flies flat (-5..5) at 90% power.
		if(!isFireBat) {
			if(!isStrike) {
				float fRan		= Random.Range(0.0f,100.0f);
				float faRan		= 30;
				if(fRan<faRan) {
					_Xdir		= Random.Range(150.0f,170.0f);
					if(_angle>0) {
						_angle	= Random.Range(-45.0f,-12.0f);
					} else {
						_angle	= Random.Range(20.0f,45.0f);
					}
					batPower	= Random.Range(10.0f,15.0f);

					isFaul		= true;
				} else {
					_Xdir		= Random.Range(-5.0f,5.0f);
					batPower	*= 0.9f;
				}
			}
		} else if (!isStrike) {
			if(tBall.position.x<0) {
				_angle			= Random.Range(40.0f,55.0f);
			} else {
				_angle			= Random.Range(-55.0f,-40.0f);
			}
		}

		// The launch starts along -z, is pitched by _Xdir about x, then turned by _angle about y
		// and scaled by power; ballDirection gets the horizontal turn only.
		Vector3 env				= Vector3.zero;
		Vector3 dirVect			= new Vector3(0,0,-1);
		dirVect					= Quaternion.Euler(_Xdir,0,0)*dirVect;
		dirVect					= Quaternion.Euler(0,_angle,0)*dirVect;

		Vector3 shootDir		= new Vector3(0,0,-1);
		shootDir				= Quaternion.Euler(0,_angle,0)*shootDir;
		shootDir.Normalize		();

		dirVect					*= batPower;
		env						= dirVect;

		main.shoot_pow			= env;
		main.shoot_Pos			= tBall.position;
		main.ballDirection		= new Vector3(0,0,-1);
		main.ballDirection		= Quaternion.Euler(0,_angle,0)*main.ballDirection;
		main.ballDirection.Normalize();

		main.shotBallData		();

		if(isFaul) {
			main.isFaul			= true;
		}

		main.slugHiting			(sMode);
		isFlying				= true;
		tutoEnable				= false;
	}
	//---------------------------------------------------------------------
	public float getHomeRunDis () {
		// Predicts horizontal travel without drag: time to the peak is vy/g, the peak adds vy²/2g,
		// and the fall takes sqrt(2h/g). E.g. y 2, vy 9.8 and horizontal speed 10 give 1 + 1.19 s,
		// so about 21.9.
		float gravit			= 9.8f;
		Vector3 shot_pos        = main.bulletObj.position;
		Vector3 shot_vel        = main.bulletObj.rigidbody.velocity;
		float ground			= shot_pos.y;
		float t					= 0;

		float maxH              = 0;
		float maxT              = 0;

		if(shot_vel.y>0) {
			maxT                = shot_vel.y/gravit;
			maxH				= shot_vel.y*maxT - 0.5f*gravit * Mathf.Pow(maxT,2);
			ground				+= maxH;
		}

		float upT               = Mathf.Sqrt(2*ground/gravit);
		t						= maxT+upT;

		float disX              = (t)*Mathf.Sqrt(shot_vel.x*shot_vel.x + shot_vel.z*shot_vel.z);

		return disX;
	}
	void makeTarget () {
		Transform tTarget		= Instantiate (mTarget)as Transform;
		tTarget.parent			= main.transform;

		myTarget				= tTarget.GetComponent("Ccircle") as Ccircle;
		myTarget.main			= this;
	}
	void setTargetPos () {
		myTarget.setActive		(true);

		// Random spot in the outfield box that faces the plate height line at z 45.
		Vector3 tPos			= new Vector3(Random.Range(-60.0f,60.0f),Random.Range(22.0f,40.0f),Random.Range(-134.0f,-35.0f));
		myTarget.transform.position	= tPos;
		myTarget.transform.LookAt(new Vector3(0,tPos.y,45));

		// With no fire charges, 20% of targets get type 2; otherwise targets past z -85 get type
		// 1, so type 2 only appears with no charges.
		int rType				= 0;

		if(fireCnt==0) {
			if(Random.Range(0.0f,1.0f)<0.2f) {
				rType			= 2;
			} else if(tPos.z<-85) {
				rType			= 1;
			}
		} else {
			if(tPos.z<-85) {
				rType			= 1;
			}
		}
		myTarget.setGopImg(rType);
	}
	//action=============================================================================
	public override IEnumerator reShot (float wTime) {
		main.myPitcher.transform.LookAt(new Vector3(0,0,45));

		isHit				= false;
		isFire				= false;
		isFaul				= false;

		// Fire-ball chance is bStep*0.12 in 10, so 1.2% at stage 1 and 2.4% at stage 2.
		if(bStep>0) {
			float fBallRan	= bStep * 0.12f;
			if(Random.Range(0.0f, 10.0f)<fBallRan) {
				isFire			= true;
				usedFire		= Instantiate(mFire)as Transform;
				Vector3 fPos	= main.myPitcher.transform.position;
				fPos.y			= 3;
				usedFire.position	= fPos;
				usedFire.parent		= main.transform;
			}
		}

		main.myPitcher.animation.wrapMode	= WrapMode.Once;
		main.myPitcher.animation.Play("realThrow");
		yield return new WaitForSeconds(1);		//wait

		float nRan 			= 0;
		float maxCurve		= 0;
		float maxSpeed		= 1.5f;
		float minSpeed		= 1.8f;
		float accel			= 0;
		float tX			= 0;
		float accelDis		= 0;

		if(bStep==0) {
			// The fast bound drops 0.01 per ball, reaching 0.9 at the 60-ball cap, and the floor
			// below keeps ballSpeed at or above 0.9.
			maxSpeed		= 1.5f-ballCount*0.01f;
			minSpeed		= 1.8f;
			ballSpeed		= Random.Range(maxSpeed,minSpeed);
			if(ballSpeed<1) {
				ballSpeed		= 0.9f;
			}
			//-----------------------------------------------
			if(ballCount<5) {
				accel				= 0;
				tX					= 0;
			} else if(ballCount<10) {
				accel				= 0;
				tX					= Random.Range(-0.5f,0.5f);
			} else if(ballCount<15) {
				accel				= 0;
				tX					= Random.Range(-1.0f,1.0f);
			} else if(ballCount<20) {
				tX					= Random.Range(-1.0f,1.0f);
				nRan				= Random.Range(0.0f,1.0f);
				if(nRan<0.5f) {
					tX					= 0;
					maxCurve			= 3;
				}
			} else if(ballCount<25) {
				tX					= Random.Range(-1.0f,1.0f);
				nRan				= Random.Range(0.0f,1.0f);
				if(nRan<0.5f) {
					maxCurve			= 3;
				}
			} else {
				tX					= Random.Range(-1.0f*strikeZone,strikeZone);
				nRan				= Random.Range(0.0f,1.0f);
				if(nRan<0.5f) {
					// The curve grows by ballCount/10, e.g. 60 balls gives 9, below the 13 cap.
					maxCurve			= 3+ballCount/10.0f;
				}
			}
		} else if(bStep==1) {
			maxSpeed		= 1.3f-ballCount*0.01f;
			minSpeed		= 1.5f;
			ballSpeed		= Random.Range(maxSpeed,minSpeed);
			if(ballSpeed<0.8f) {
				ballSpeed		= 0.8f;
			}

			tX					= Random.Range(-1.2f*strikeZone,1.2f*strikeZone);
			nRan				= Random.Range(0.0f,1.0f);
			if(nRan<0.5f) {
				maxCurve			= 5+ballCount/10.0f;
			}
		} else if(bStep==2) {
			maxSpeed		= 1.0f-ballCount*0.01f;
			minSpeed		= 1.3f;
			ballSpeed		= Random.Range(maxSpeed,minSpeed);
			if(ballSpeed<0.6f) {
				ballSpeed		= 0.6f;
			}

			tX					= Random.Range(-1.3f*strikeZone,1.3f*strikeZone);
			nRan				= Random.Range(0.0f,1.0f);
			if(nRan<0.5f) {
				maxCurve			= 5+ballCount/5.0f;
			}
		}
		//------------------------------------------------------------
		if(maxCurve>0) {
			if(maxCurve>13) {
				maxCurve			= 13;
			}
			if(isRight==1) {
				accel				= Random.Range(-1*maxCurve,0);
			} else {
				accel				= Random.Range(0,maxCurve);
			}
			accelDis				= accel*Mathf.Pow(ballSpeed,2)/2;
			tX						= Random.Range(-1*tX-accelDis,tX-accelDis);
		}
		if(isFire) {
			tX						= Random.Range(-1.5f,1.5f);
			accel					= 0;
			accelDis				= 0;
			ballSpeed				= 0.77f;

			main.mSndManager.playSnd(main.mSndManager.s_fly);
		} else {
			main.mSndManager.playSnd(main.mSndManager.s_throw);
		}
		//---------------------------------------------------------------
		Vector3 shootV			= main.getShotVelocityAtoB(new Vector3(0,3,0),new Vector3(tX,2.7f,45),ballSpeed);
		tBall					= main.makeBall2(new Vector3(0,3,0),shootV,accel,isFire);
		Vector3 bScale			= tBall.transform.localScale;
		bScale					*= 1.5f;
		tBall.transform.localScale	= bScale;

		// Strike is judged on aim plus curve drift against strikeZone.
		if(Mathf.Abs(tX+accelDis)<strikeZone) {
			isStrike				= true;
		} else {
			isStrike				= false;
		}

		// The cap keeps speed drops and curve growth from rising past 60 balls.
		ballCount				++;
		if(ballCount>60) {
			ballCount				= 60;
		}
	}
	//----------------------------------------------------
	public override void onMouseDown () {
		// Input is ignored while the menu or a pitch change holds state -1, or mid swing.
		if(state==-1) {
			return;
		}

		if(swing) {
			return;
		}

		isMDown					= true;
		Vector2 mPos			= Input.mousePosition;
		oldPos					= Camera.main.ScreenToWorldPoint(new Vector3(mPos.x,mPos.y,45));

		if(state==1) {
			main.myTrail		= Instantiate(main.mContainer.trail)as Transform;
			main.myTrail.position	= main.gameUI.camera.ScreenToWorldPoint(new Vector3(mPos.x,mPos.y,Camera.main.transform.position.z-1));
			// During a pitch, oldPos is overwritten with screen coordinates instead of the world
			// point above.
			oldPos				= new Vector3(mPos.x,mPos.y,0);
		}
	}
	//---------------------------------------------------------------------
	public override void clear () {
		// Destroys the two canvases made in initSluger.
		Destroy					(cbm.gameObject);
		Destroy					(cUI.gameObject);
	}
	public override void gotoMainUI () {
		state					= -1;
		StartCoroutine("waitAndMainMenu",0.5f);
	}
	IEnumerator waitAndMainMenu (float wTime) {
		yield return new WaitForSeconds(wTime);

		// Hides the target and shows the menu with mState 0, so resetBat stops moving the target.
		myTarget.setActive		(false);
		cbm.gameObject.SetActive(true);
		mState					= 0;		//pitche game Off

		main.hitter.gameObject.SetActive(true);
		main.cpr.playAni2		("idle0",0);

		initBatData				();
		cbm.setButtons			(gConfig.batOpens);
	}
}
