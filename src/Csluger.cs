/*
 * Runs the batter's side of a pitch-and-swing loop. initSluger prepares the camera, pitcher and
 * inning counters, then enters either a guided sequence (sMode 0) or the regular counted mode
 * (sMode 1). touchClick sets state to 1 and starts reShot, which throws after one second with
 * speed, curve and target x drawn from leagueLevel. FixedUpdate adds up pointer drag into a swing
 * and asks myCol.chkHit whether the bat path meets the ball; a hit goes through onHit, which turns
 * drag direction, timing and accuracy into a launch velocity handed to main. A ball that passes z
 * 48 unhit goes to afterStrike, which updates the counts and schedules resetBat to bring the scene
 * back to state 0.
 */
using UnityEngine;
using System.Collections;

public class Csluger : MonoBehaviour {
	public Cmain main;
	public cameraLook myCam;
	public LayerMask CastMask;
	public Transform tBall;

	public int state;
	//-1:gameover 0:shot 1:play
	public Vector3 oldBall;
	/// <summary>
	/// oldPos is the pointer's screen position (z 0) from the previous drag step; it is set on
	/// press, updated every FixedUpdate while held and zeroed on release.
	/// </summary>
	public Vector3 oldPos, fPos;
	public bool isMDown;//마우스를 누르고 있는 상태
	public CgameData gConfig;
	public bool swing;
	/// <summary>
	/// Screen distance dragged since the pitch; a swing starts once it passes myCol.wid * 2.
	/// </summary>
	public float totalSwingDis;
	public Vector2 swingOldPos;
	/// <summary>
	/// 0 or 1 from an int Random.Range whose upper bound is excluded; 1 curves pitches toward
	/// negative x, 0 toward positive x and marks the pitcher as left.
	/// </summary>
	public int isRight;
	/// <summary>
	/// Set by reShot when the pitch's end x, tX + accelDis, lies within strikeZone of 0.
	/// </summary>
	public bool isStrike;
	/// <summary>
	/// 0 runs the guided sequence counted by tutoNum; 1 counts balls and strikes; resetBat treats 2
	/// like 0.
	/// </summary>
	public int sMode;
	public int tutoNum;
	public bool tutoEnable;
	/// <summary>
	/// Time.time at swing start; a swing held longer than 2 seconds is ended through onMouseUp.
	/// </summary>
	public float swingTime;
	public bool isFire;
	public Transform mFire, usedFire;
	/// <summary>
	/// waitAndStop waits this many seconds before pinning the ball at the plate, and dspMPH shows
	/// smaller values as higher speeds.
	/// </summary>
	public float ballSpeed;
	/// <summary>
	/// Index 0 carries the large weight in every pitch and hit formula; index 1 only adds small
	/// adjustments.
	/// </summary>
	public int[] leagueLevel;
	public Canvas tutoCanvas;
	public bool isFireBat;

	public CtutoCanvas myCanvas;
	public Transform batFire;
	public Ccolusion myCol;

	public bool isHit;
	public bool isFaul;
	public bool tazaRight;
	public bool isLine;
	public int mState;
	public float dPoint;
	public int bStep;
	public int ballCount;
	/// <summary>
	/// Half-width in x, around 0 at the plate, inside which a pitch counts as a strike; ballTx
	/// places edge pitches just outside it.
	/// </summary>
	public float strikeZone = 1.45f;

	public virtual void initSluger()
	{
		gConfig = CgameData.instance;
		oldBall = Vector3.zero;

		leagueLevel = gConfig.leagueLevel;

		isFireBat = false;
		// A zero isAttTuto selects the guided sequence; tutoEndStart and slugStart set it to 1 so
		// the next start goes straight to sMode 1.
		if(gConfig.isAttTuto == 0)
		{
			sMode = 0;
		}
		else
		{
			sMode = 1;
		}

		main.gameUI.loadTouch();
		myCam = Camera.main.GetComponent<cameraLook>();
		myCam.step = 0;
		myCam.animation.Stop();
		myCam.setSlugerCam();
		main.loadSluger();
		state = 0;
		isMDown = false;
		oldPos = Vector3.zero;
		main.mainStats = 150;
		swing = false;
		totalSwingDis = 0;
		isRight = Random.Range(0,2);
		swingTime = 0;

		main.sceneController.lightRotate(150);

		main.myPitcher.gameObject.SetActive(true);
		if(isRight == 0)
		{
			main.myPitcher.isLeft = true;
		}
		else
		{
			main.myPitcher.isLeft = false;
		}
		main.halfValue = 1;

		gConfig.initInning();
		gConfig.outCnt = 0;
		for(int i = 0; i < 3; i++)
		{
			gConfig.baseArr[0] = 0;
		}
		gConfig.outCnt = 0;
		gConfig.baseArr[0] = 0;
		gConfig.baseArr[1] = 0;
		gConfig.baseArr[2] = 0;

		// The guided mode hides the regular UI and shows the first description; the regular mode
		// shows counts and the guide line.
		if(sMode == 0)
		{
			Canvas canvas0;
			canvas0 = Instantiate(tutoCanvas) as Canvas;
			myCanvas = canvas0.GetComponent<CtutoCanvas>();
			myCanvas.dspTutoDescriptionText(gConfig.gameLanguage.tuto_1[0]);
			main.gameUI.loadFinger(true);
			main.gameUI.setVisible(false);
			isLine = false;
		}
		else if(sMode == 1)
		{
			initUI();
			loadLine();
		}

		main.gameUI.displayArrow(false);
		tutoNum = 0;
		tutoEnable = false;
		// Built and sized from main.dpi here, before FixedUpdate can read myCol.wid or call
		// chkHit.
		myCol = new Ccolusion();
		myCol.getSize(main.dpi);
	}

	public virtual void initUI()
	{
		//UI 상태 변경하기
		main.gameUI.displayBallCnt();
		main.gameUI.displayBase();
		main.gameUI.displayOut(gConfig.outCnt);
		main.gameUI.displayInning(gConfig.inning);
		main.gameUI.dspHalf(1);
		main.gameUI.setVisible(true);
		main.gameUI.displayArrow(false);
		main.gameUI.setWarning(false);
		main.gameUI.displayNextInn();
	}

	public IEnumerator afterReset(float wTime)
	{
		yield return new WaitForSeconds(wTime);
		resetBat();
	}

	public virtual void loadLine()
	{
		// The guide line appears only when both league levels are 0. The world point is the pitch
		// target height at plate distance, and its screen y is flipped because screen coordinates
		// count up from the bottom.
		if(leagueLevel[0]+leagueLevel[1] == 0)
		{
			isLine = true;
			Vector3 showPos = myCam.camera.WorldToScreenPoint(new Vector3(0, 2.7f, 45.0f));
			showPos.y = Screen.height - showPos.y;
			main.gameUI.loadLine(showPos.y);
		}
		else
		{
			isLine = false;
		}
	}

	public virtual void makeFire()
	{
		isFireBat = true;
		if(batFire != null)
		{
			Destroy(batFire.gameObject);
		}

		// Any previous effect is destroyed first, so at most one follows the bat; parenting it to
		// myBat makes it move with the swing.
		batFire = Instantiate(mFire) as Transform;
		if(tazaRight == true)
		{
			batFire.position = new Vector3(2.15f, 4.29f, 45.78f);
		}
		else
		{
			batFire.position = new Vector3(-2.15f, 4.29f, 45.78f);
		}
		batFire.parent = main.cpr.myBat;
		main.cpr.fireBat();

		if(gConfig.soundEffect == 1)
		{
			main.mSndManager.playSnd(main.mSndManager.s_yap);
			main.mSndManager.playSnd(main.mSndManager.s_slugger);
			// This looping sound keeps playing until a swing starts in FixedUpdate or
			// removeFireBat runs.
			audio.clip = main.mSndManager.s_elect;
			audio.loop = true;
			audio.Play();
		}
		if(sMode == 0)
		{
			main.gameUI.playFinger2(false, 0, Vector3.zero);
			main.gameUI.onlyItemVisible(true);
			main.gameUI.setTouchVisible(true);
		}
	}

	public virtual void removeFireBat()
	{
		audio.Stop();
		if(batFire != null)
		{
			Destroy(batFire.gameObject);
		}
		isFireBat = false;
	}

	public virtual void resetBat()
	{
		// The fire bat is removed only after a swing, so a pitch taken without swinging keeps it
		// for the next one.
		if(swing)
		{
			removeFireBat();
		}

		swing = false;
		isStrike = false;
		totalSwingDis = 0;
		tutoEnable = false;
		removeFire();
		myCam.step = 0;
		myCam.animation.Stop();
		myCam.setSlugerCam();

		Vector3 pos = main.hitter.position;
		// Snaps the hitter back to x -3.24 or 3.24, keeping the side it stood on.
		if(pos.x < 0)
		{
			pos.x = -3.24f;
		}
		else
		{
			pos.x = 3.24f;
		}
		main.hitter.position = pos;
		main.hitter.gameObject.SetActive(true);

		main.ikCatcher.gameObject.SetActive(false);
		main.aniCatcher.gameObject.SetActive(false);
		main.mContainer.referee.gameObject.SetActive(false);
		// Stops coroutines on main only; afterStrike and afterReset run on this component.
		main.StopAllCoroutines();
		main.clearBall();
		main.zuzaClear();
		myCam.step = 0;
		myCam.setSlugerCam();
		main.cpr.closeBat();
		main.myPitcher.gameObject.SetActive(true);
		main.pitcher.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

		main.myPitcher.step = 1000;
		main.myPitcher.animation.wrapMode = WrapMode.Once;
		main.myPitcher.animation.Play("windi");

		state = 0;

		if(sMode == 0 || sMode == 2)
		{
			// waitAndStop adds 1 to tutoNum per guided pitch. After three pitches tutoNum is 3 and
			// the item step runs; after the next pitch it is 4, state becomes -1 and the end popup
			// appears.
			if(tutoNum > 3)
			{
				state = -1;
				Destroy(main.hitter.gameObject);
				main.gameUI.setTouchVisible(false);
				main.mSndManager.playSnd(main.mSndManager.s_tada);
				CpopCanvas mPop;
				mPop = main.sceneController.makePop(0);
				mPop.setTitle(gConfig.gameLanguage.tutoEnd_1[0]);
				mPop.setText(new string[]{gConfig.gameLanguage.tutoEnd_1[1]});
				mPop.setBTText(new string[]{gConfig.gameLanguage.tutoEnd_1[2]});
				mPop.onPopClick += (int Type, int id) => {
					mPop.closePop();
					tutoEndStart();
				};
			}
			else if(tutoNum < 3)
			{
				main.gameUI.setTouchVisible(true);
			}
			else if(tutoNum == 3)
			{
				main.gameUI.onlyItemVisible(false);
				main.gameUI.itemVisible(true);

				main.gameUI.fireFinger();
				myCanvas.gameObject.SetActive(true);
				// With tutoNum at 3 this shows description index 4, the one that follows the three
				// pitch descriptions.
				myCanvas.dspTutoDescriptionText(gConfig.gameLanguage.tuto_1[tutoNum+1]);
				main.mSndManager.playSnd(main.mSndManager.s_tada);
			}
		}
		else if(sMode == 1)
		{
			main.subisReform();
			main.gameUI.setTouchVisible(true);
			lineVisible(false);
			// The item button returns only when stamina reaches fireStamina and no fire bat is
			// active.
			if(gConfig.stamina >= gConfig.fireStamina && isFireBat == false)
			{
				main.gameUI.itemVisible(true);
			}

		}

		main.pitcher.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
	}

	/// <summary>
	/// Called from the popup's click handler; marks the guided part done and restarts in regular
	/// mode through slugStart.
	/// </summary>
	public virtual void tutoEndStart()
	{
		main.gameUI.removeFinger();
		gConfig.isAttTuto = 1;
		gConfig.gameMode = CgameConstant.MODE_COUNTER;
		isFireBat = false;
		main.loadSluger();
		slugStart();
	}

	public virtual void lineVisible(bool res)
	{
		if(isLine)
		{
			main.gameUI.lineVisible(res);
		}
	}

	public virtual void slugStart()
	{
		gConfig.isAttTuto = 1;
		sMode = 1;
		main.gameUI.removeTutoTxt();
		main.gameUI.setVisible(true);
		main.subisReform();
		state = 0;
		initUI();
		resetBat();
		loadLine();
	}

	/// <summary>
	/// Starting the pitch hides the touch prompt and sets state 1, which FixedUpdate needs before
	/// it tracks swings.
	/// </summary>
	public virtual void touchClick()
	{
		state = 1;
		StartCoroutine("reShot", 0.5f);
		main.gameUI.setTouchVisible(false);
		lineVisible(true);
		if(sMode == 0)
		{
			myCanvas.gameObject.SetActive(false);
		}
	}

	public virtual void onMouseDown()
	{
		// Presses are ignored after the guided end (state -1) and during a swing, so a swing
		// cannot restart halfway through.
		if(state == -1)
		{
			return;
		}

		if(swing)
		{
			return;
		}
		isMDown = true;
		Vector2 mPos = Input.mousePosition;
		oldPos = Camera.main.ScreenToWorldPoint(new Vector3(mPos.x, mPos.y, 45));
		main.myTrail = Instantiate(main.mContainer.trail) as Transform;
		main.myTrail.position = main.gameUI.camera.ScreenToWorldPoint(new Vector3(mPos.x, mPos.y, Camera.main.transform.position.z - 1));
		oldPos = new Vector3(mPos.x, mPos.y, 0);
	}

	public virtual void onMouseUp()
	{
		isMDown = false;
		oldPos = Vector3.zero;
		if(main.myTrail != null)
		{
			// The trail is destroyed 0.5 s later rather than at once.
			Destroy(main.myTrail.gameObject, 0.5f);
		}
		// In the guided mode releasing clears swing, so a missed drag can be tried again; in sMode
		// 1 swing stays set until resetBat.
		if(sMode == 0)
		{
			swing = false;
		}
	}



	public virtual void removeFire()
	{
		if(usedFire != null)
		{
			Destroy(usedFire.gameObject);
		}
	}

	public virtual IEnumerator reShot(float wTime)
	{
		main.myPitcher.transform.LookAt(new Vector3(0, 0, 45));
		isHit = false;
		isFire = false;
		isFaul = false;
		// Fire pitches start from leagueLevel[0] 2. At level 3 the threshold is uniform in [0,
		// 2.1], and the ball is fire when a uniform value in [0, 10) falls under it, about 10% on
		// average.
		if(leagueLevel[0] > 1)
		{
			float fBallRan = Random.Range(0, 0 + leagueLevel[0]*0.7f);
			if(Random.Range(0f, 10f) < fBallRan)
			{
				isFire = true;

				usedFire = Instantiate(mFire) as Transform;
				Vector3 fPos = main.myPitcher.transform.position;
				fPos.y = 3f;
				usedFire.position = fPos;
				usedFire.parent = main.transform;
			}
		}

		main.gameUI.itemVisible(false);
		main.myPitcher.animation.wrapMode = WrapMode.Once;
		main.myPitcher.animation.Play("realThrow");

		yield return new WaitForSeconds(1.0f);

		// The lower bound is the shorter time. Levels 0/0 give 1.5 to 1.8; levels 3/2 give 1.08 to
		// 1.59.
		float maxSpeed = 1.5f - (0.12f * leagueLevel[0]) - (0.030f * leagueLevel[1]);
		float minSpeed = 1.8f - (0.070f * leagueLevel[0]);
		ballSpeed = Random.Range(maxSpeed, minSpeed);
		float accel = 0;
		float ranDirect = 0;
		float maxCurve = 2.0f + (2.5f * leagueLevel[0]) + (0.3f * leagueLevel[1]);
		int gameCnt = main.curGameCnt;

		// ranDirect is a chance out of 10 of a straight pitch. Levels 0/0 give 10 (always
		// straight); level 0 with a minor level gives 8, capped to 7; level 1 gives 6, level 2
		// gives 4, level 3 gives 2, and 4 or more never.
		if(leagueLevel[0] == 0 && leagueLevel[1] == 0)
		{
			ranDirect = 10;
		}
		else
		{
			ranDirect = 10 - (2 * (leagueLevel[0]+1));
			if(ranDirect > 7)
			{
				ranDirect = 7;
			}
		}

		float ranball = Random.Range(0f, 10f);
		// The empty branch is the straight pitch: accel stays 0.
		if(ranball < ranDirect)
		{

		}
		else if(isRight == 1)	// 우완
		{
			accel = Random.Range(-1.0f * maxCurve, 0);
		}
		else	//좌완
		{
			accel = Random.Range(0, maxCurve);
		}

		// accelDis is the sideways drift of a curve over the flight time, and the target is
		// shifted by -accelDis to offset it. For example accel -5 at ballSpeed 1.2 gives accelDis
		// -3.6.
		float accelDis = (accel * Mathf.Pow(ballSpeed, 2))/2.0f;
		float tX;

		// At level 0 there is no curve: the first 3 games throw down the middle, games 3 to 5 aim
		// within ±0.4 with a 10% edge chance, and later games aim within ±1.0 with a 20% edge
		// chance.
		if(leagueLevel[0] < 1)
		{
			accel = 0;
			accelDis = 0;

			if(gameCnt < 3)
			{
				tX = 0;
			}
			else if (gameCnt < 6)
			{
				tX = Random.Range(-0.4f, 0.4f);
				tX = ballTx(0.1f, tX, 0);
			}
			else
			{
				tX = Random.Range(-1.0f, 1.0f);
				tX = ballTx(0.2f, tX, 0);
			}
		}
		else if(leagueLevel[0] < 3)
		{
			// Level 1 with minor 0 gives wX 1.2, so the target is uniform in [-1.2 - accelDis, 1.2
			// - accelDis].
			float wX = 1.0f +(0.20f * leagueLevel[0])+(0.05f * leagueLevel[1]);
			tX = Random.Range(-1.0f * wX - accelDis, wX - accelDis);
			tX = ballTx(0.3f, tX, accelDis);
		}
		else
		{
			float wX = 1.0f +(0.20f * leagueLevel[0])+(0.05f * leagueLevel[1]);
			tX = Random.Range(-1.0f * wX - accelDis, wX - accelDis);
		}

		// With more than two balls the pitch is drawn inside the zone 80% of the time.
		if(gConfig.ballCnt > 2 && Random.Range(0,1.0f) < 0.8f)
		{
			tX = Random.Range(-1.0f * strikeZone - accelDis, strikeZone - accelDis);
		}

		if(sMode == 0)
		{
			tX = 0;
			accel = 0;
		}

		//불 올라가 있을 때는 랜덤으로 찌른다.
		if(isFire == true)
		{
			// A fire pitch ignores the curve and travels over a fixed time of 0.77.
			tX = Random.Range(-1.5f, 1.5f);
			accel = 0;
			accelDis = 0;
			ballSpeed = 0.77f;
			main.mSndManager.playSnd(main.mSndManager.s_fly);
		}
		else
		{
			main.mSndManager.playSnd(main.mSndManager.s_throw);
		}
		Vector3 shootV = main.getShotVelocityAtoB(new Vector3(0, 3, 0f), new Vector3(tX, 2.7f, 45), ballSpeed);
		tBall = main.makeBall2(new Vector3(0, 3, 0f), shootV, accel, isFire);

		Vector3 bScale = tBall.transform.localScale;
		bScale *= 1.5f;
		tBall.transform.localScale = bScale;

		if(Mathf.Abs(tX + accelDis) < strikeZone)
		{
			isStrike = true;
		}
		else
		{
			isStrike = false;
		}

		if(sMode == 0)
		{
			// Only the guided mode freezes the ball at the plate for a scripted swing.
			StartCoroutine("waitAndStop", ballSpeed);
		}
	}

	/// <summary>
	/// With probability _max the target moves to just outside the zone, half the time to each side,
	/// by strikeZone plus up to 0.2, minus the curve drift. With _max 0.3 a draw of 0.1 gives about
	/// -1.55 when there is no curve; a draw of 0.5 leaves tX unchanged.
	/// </summary>
	public virtual float ballTx(float _max, float tX, float _curvDis)
	{
		float ranDir = Random.Range(0.0f, 1.0f);
		if(ranDir < _max)
		{
			float plusM = Random.Range(0, 0.2f);
			if(ranDir < (_max/2.0f))
			{
				tX =  (-1.0f * (strikeZone+plusM)) - _curvDis;
			}
			else
			{
				tX = (strikeZone+plusM) -_curvDis;
			}
		}
		return tX;
	}

	/// <summary>
	/// Pins the guided pitch at (0, 2.76, 45), stores where it was in trainPos, and points the
	/// finger at its screen position.
	/// </summary>
	public IEnumerator waitAndStop(float wTime)
	{
		yield return new WaitForSeconds(wTime);
		Cball cba = (Cball)tBall.GetComponent("Cball");
		cba.trainPos = tBall.transform.position;
		Vector3 tPos = new Vector3(0, 2.76f, 45.0f);
		tBall.transform.position = tPos;
		tBall.rigidbody.isKinematic = true;
		Vector3 bPos = Camera.main.WorldToScreenPoint(tPos);

		if(tutoNum < 3)
		{
			main.gameUI.playFinger2(true, tutoNum, bPos);
			tutoNum++;
			myCanvas.gameObject.SetActive(true);
			myCanvas.dspTutoDescriptionText(gConfig.gameLanguage.tuto_1[tutoNum]);
			main.mSndManager.playSnd(main.mSndManager.s_tada);
		}
		else
		{
			main.gameUI.playFinger2(true, tutoNum, bPos);
			tutoNum++;
			main.mSndManager.playSnd(main.mSndManager.s_tada);
		}

		yield return new WaitForSeconds(0.2f);
		// Swings count in FixedUpdate only after this flag turns on, 0.2 s after the pause.
		tutoEnable = true;
	}

	public virtual void LateUpdate()
	{
		if(Input.GetMouseButtonDown(0))
		{
			onMouseDown();
		}
		if(Input.GetMouseButtonUp(0))
		{
			onMouseUp();
		}
		if(isMDown)
		{
			Vector3 mouse_pos= main.gameUI.camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z - 1));
			// The trail follows the pointer in the UI camera's space.
			mouse_pos.z = 1;		// move it a bit towards the camera
			if(main.myTrail != null)
			{
				main.myTrail.position = mouse_pos;
			}
		}


	}

	public virtual void FixedUpdate()
	{


		// Nothing runs between a ball's removal and the next pitch.
		if(tBall == null)
		{
			return;
		}

		if(state == 1)
		{
			if(isMDown)
			{
				Vector3 mPos = Input.mousePosition;
				Vector3 fPos = Camera.main.WorldToScreenPoint(tBall.position);
				fPos.z = mPos.z = 0;

				if(!swing)	//스윙중이 아닐 때
				{
					//드래그하는 거리가 배트에 얼마나 겹치는 판단한다.
					if(sMode == 0 && tutoEnable == false)
					{
						//윙을 못하게 한다.
						return;
					}
					// Pointer travel since the last step, in screen pixels, adds to totalSwingDis
					// until the swing threshold is crossed.
					float dis = Vector2.Distance(new Vector2(oldPos.x, oldPos.y), new Vector2(mPos.x, mPos.y));
					totalSwingDis += dis;
					if(totalSwingDis > (myCol.wid*2))
					{
						swingTime = Time.time;
						swing = true;
						audio.Stop();
						main.cpr.swing2();
						// Stamina is charged once per swing, and only in regular mode without the
						// fire bat.
						if(!isFireBat && sMode == 1)
						{
							main.staminaMinus(1);
						}
						main.mSndManager.playSnd(main.mSndManager.s_swing);
					}
				}
				if(swing)
				{
					float timeDis = Time.time - swingTime;
					if(timeDis > 2)
					{
						onMouseUp();
						return;
					}
				}
				if(swing && isHit == false)
				{
					// A hit is possible only while the ball is between z 38 and 47.5, and isHit
					// limits each pitch to one hit.
					if(tBall.position.z > 38.0f)	//공이 타격 존
					{
						if (tBall.position.z < 47.5f && swing && !main.isDeadBall && myCol.chkHit(oldPos, mPos, oldBall, fPos))
						{
							//즉...공의 위치와 배트의 몸청 만난다. 
							onHit(myCol.mDir, myCol.speed / Time.deltaTime, myCol.accuracy, myCol.mAng);

							isHit = true;
						}
					}
				}
				oldPos = mPos;
				oldBall = fPos;
			}

			// A ball past z 48 ends the pitch. A foul was already settled in onHit, so only other
			// balls go to afterStrike.
			if(tBall.position.z > 48.0f)
			{
				dspMPH();
				Destroy(tBall.gameObject);
				if(isFaul == false)
				{
					main.mSndManager.playSnd(main.mSndManager.s_catch2);
					StartCoroutine("afterStrike", 0.4f);
				}
				// The ball goes only at the end of the frame; a later physics step in this frame
				// must not count it again.
				tBall = null;
				return;
			}
		}
		// The shadow follows the ball at ground height.
		Vector3 shadowP = tBall.position;
		shadowP.y = 0;
		main.myShadow.position = shadowP;
	}

	/// <summary>
	/// Ray normalizes its direction, so the cross product's magnitude is the perpendicular distance
	/// from point to the line. Origin 0, direction (0,0,5) and point (3,0,7) give 3.
	/// </summary>
	public virtual float chkDistance(Vector3 direction, Vector3 startingPoint, Vector3 point)
	{
		Ray ray = new Ray(startingPoint, direction);
		float distance = Vector3.Cross(ray.direction, point - ray.origin).magnitude;
		return distance;
	}

	//스윙 하여 설정...
	public virtual void onHit(Vector3 dir, float batPower, float _accuracy, float _ang)
	{
		lineVisible(false);
		// In the guided mode the overlay closes on contact, but if the pause had not yet enabled
		// swings the method stops after clearing effects.
		if(sMode == 0)
		{
			main.gameUI.tutoVisible2(false);
			myCanvas.gameObject.SetActive(false);
		}
		dspMPH();
		removeFire();
		if(sMode == 0)
		{
			if(tutoEnable == false)
			{
				return;
			}
			main.gameUI.playFinger2(false, 0, Vector3.zero);
		}

		main.mSndManager.playSnd(main.mSndManager.s_wow2);
		// 정확도는 0 ~ 1(최고)
		float fAngle = Vector2.Angle(dir, Vector2.right);
		fAngle = -1.0f*(fAngle - 90);			// -90 ~ 90
		if(float.IsNaN(_ang))
		{
			_ang = 0;
		}
		else
		{
			_ang = Mathf.Clamp(_ang, -30.0f, 30.0f);
		}
		fAngle = fAngle - _ang;

		// Swing speed clamped to 0..30 adds up to 3, and a lower _accuracy adds up to 10. Speed 15
		// and accuracy 0.2 give 35 + 1.5 + 8 = 44.5, before the upAttack bonus and the league
		// penalty.
		batPower = 35 + (Mathf.Clamp(batPower, 0, 30)/30 * 3) + (1.0f - _accuracy) * 10;
		batPower = batPower + Random.Range(gConfig.upAttack * 0.7f, gConfig.upAttack*1.3f);

		float minusP = (leagueLevel[0]*1.5f) + (leagueLevel[1]*0.2f);
		batPower = batPower - Random.Range(minusP*0.5f, minusP);

		Vector3 mPos = tBall.position;
		// dis is how far the ball is past the plate plane at contact. dis -0.5 (early) gives
		// launch angle 24 and power -2; dis +0.5 (late) gives angle 39 and power -8.5.
		float dis = mPos.z - 45.0f;
		float angle = 0; //-10 ~ 50
		if(dis < 0)
		{
			angle = 34 + (20 * dis);
			batPower = batPower + (4 * dis);
		}
		else
		{
			angle = 34 + (10 * dis);
			batPower = batPower - (17 * dis);
		}
		if(isFireBat)
		{
			batPower = batPower + 10;
			// A fire bat adds 10 and finally forces power into 52..60 and launch angle into
			// 20..45, whatever the timing.
			batPower = Mathf.Clamp(batPower, 45.0f, 60.0f);
			angle = Mathf.Clamp(angle, 20.0f, 45.0f);
			main.mSndManager.playSnd(main.mSndManager.s_fly);
			Transform mBoom = Instantiate(main.mContainer.effect_1, tBall.position, Quaternion.identity) as Transform;
			Destroy(mBoom.gameObject, 1.5f);
			main.mSndManager.playSnd(main.mSndManager.s_bang);
			batPower = Mathf.Clamp(batPower, 52.0f, 60.0f);
		}
		else
		{
			main.mSndManager.playSnd(main.mSndManager.s_hit);
			batPower += 1.5f;
			// The large effect needs low _accuracy, contact within 0.35 of the plate and a strike
			// pitch; other hits get main.ballEffect.
			if(_accuracy < 0.1f && Mathf.Abs(dis) < 0.35f && isStrike)
			{
				Transform mBoom = Instantiate(main.mContainer.effect_1, tBall.position, Quaternion.identity) as Transform;
				Destroy(mBoom.gameObject, 1.5f);
			}
			else
			{
				main.ballEffect(tBall.position);
			}
		}
		if(float.IsNaN(fAngle))
		{
			fAngle = 0;
		}
		else
		{
			fAngle = Mathf.Clamp(fAngle, -60, 60);
		}

		if(float.IsNaN(angle))
		{
			angle = 0;
		}
		else
		{
			angle = Mathf.Clamp(angle, -10, 50);
		}

		// A NaN power becomes 20, which skips the 25..60 clamp.
		if(float.IsNaN(batPower))
		{
			batPower = 20;
		}
		else
		{
			batPower = Mathf.Clamp(batPower, 25.0f, 60.0f);
		}
		if(sMode == 1)
		{
			if(isFireBat == false)
			{
				// A hit on a ball pitch without the fire bat becomes a foul 30% of the time: the
				// high angle sends it backward with low power, and isFaul keeps FixedUpdate from
				// counting it again. Otherwise it becomes a flat hit with 10% less power.
				if(isStrike == false)
				{
					float ranFaul = Random.Range(0.0f, 100.0f);
					if(ranFaul < 30)
					{
						angle = Random.Range(150.0f, 170.0f);
						if(fAngle > 0)
						{
							fAngle = Random.Range(-45.0f, -12.0f);
						}
						else
						{
							fAngle = Random.Range(20.0f, 45.0f);
						}

						batPower = Random.Range(10.0f, 15.0f);
						isFaul = true;
					}
					else
					{
						angle = Random.Range(-5.0f, 5.0f);
						batPower = batPower * 0.9f;
					}
				}
			}
			else
			{
				if(isStrike == false)
				{
					//볼일때...
					if(mPos.x < 0)
					{
						fAngle = Random.Range(40.0f, 55.0f);
					}
					else
					{
						fAngle = Random.Range(-55.0f, -40.0f);
					}
				}
			}

		}

		Vector3 shootV = Vector3.zero;
		Vector3 oDir = new Vector3(0, 0,-1);
		// Starting from -z, toward the pitcher, the x rotation raises the ball by the launch angle
		// and the y rotation turns it left or right. Angles past 90 send it toward +z, behind the
		// plate.
		oDir = Quaternion.Euler(angle, 0, 0) * oDir;
		oDir = Quaternion.Euler(0, fAngle, 0) * oDir;

		Vector3 ballDir = new Vector3(0, 0,-1);
		// ballDirection keeps only the horizontal heading, without elevation.
		ballDir = Quaternion.Euler(0, fAngle, 0) * ballDir;
		ballDir.Normalize();

		oDir = oDir * batPower;
		shootV = oDir;
		//타격일때에 설정한 수치를 같이 보낸다.
		main.shoot_pow = shootV;
		main.shoot_Pos = tBall.position;
		main.ballDirection = ballDir;
		main.shotBallData();
		if(isFaul)
		{
			main.isFaul = true;
		}
		main.slugHiting(sMode);
		tutoEnable = false;
	}

	public virtual IEnumerator afterStrike(float wTime)
	{
		yield return new WaitForSeconds(wTime);

		// A swing that missed counts as a strike even on a ball pitch. The counts change only in
		// sMode 1; on a strikeout or walk the counts reset and no afterReset is started here.
		if(isStrike || swing == true)
		{
			if(sMode == 1)
			{
				gConfig.strikeCnt ++;
			}
			if(gConfig.strikeCnt > 2)
			{
				main.gameUI.displayResult("sout");
				main.gameUI.displayBallCnt();
				gConfig.strikeCnt = 0;
				gConfig.ballCnt = 0;
				main.mSndManager.playStrike(3);
				main.onStrikeOut();

				removeFireBat();
			}
			else
			{
				if(gConfig.strikeCnt == 2)
				{
					main.mSndManager.playStrike(2);
				}
				else
				{
					main.mSndManager.playStrike(1);
				}
				main.gameUI.displayResult("strike");
				StartCoroutine("afterReset", 1.8f);
			}

			main.gameUI.displayBallCnt();
		}
		else
		{
			main.gameUI.displayResult("ball");
			if(sMode == 1)
			{
				gConfig.ballCnt ++;
			}

			main.mSndManager.playBall(gConfig.ballCnt);

			if(gConfig.ballCnt > 3)
			{
				gConfig.strikeCnt = 0;
				gConfig.ballCnt = 0;

				main.gameUI.displayResult("fball");
				main.gameUI.displayBallCnt();
				//1루에 무조건 보낸다. 만약 1루에 주자가 있으면 2루로 보낸다.

				main.calBase(5);

				main.mSndManager.playSnd(main.mSndManager.s_hited);
				removeFireBat();
			}
			else
			{
				main.gameUI.displayBallCnt();
				StartCoroutine("afterReset", 1.8f);
			}
		}
	}

	public virtual void dspMPH()
	{
		// Maps flight time to a displayed speed: 1.5 shows 81, 1.8 shows 69, and the fire pitch's
		// 0.77 shows about 110.
		float speed = 65.0f + 60 * (1.5f - (ballSpeed - 0.4f)) / 1.5f;
		main.gameUI.displayMPH(speed);
	}

	void OnGUI()
	{
	}

	/// <summary>
	/// Overridable hooks with no behavior in this class.
	/// </summary>
	public virtual void flyEnd(int type){}


	public virtual void clear(){}
	public virtual void replayBat(){}
	public virtual void gotoMainUI(){}
}
