/*
 * Drives one batter or runner through a state machine in FixedUpdate: walk to the batting spot,
 * wait, run between bases, coast after stopping, hold on a fly ball, then jog off and destroy
 * itself. Each leg set up by runBase is a time-based Lerp from a fixed start point. On arriving,
 * the runner decides whether to take another base by comparing its own running time with
 * chkTracerTime, the time fielders need to get the ball to that base. The choice uses flags and
 * positions on the shared Cmain object, so those must be current during play.
 */
using UnityEngine;
using System.Collections;

public class Cplayer : MonoBehaviour {
	public bool isRight;
	/// <summary>
	/// 0 walk in, 1 wait at the plate, 2 run to a base, 3 coast to a stop, 4 hold on a fly ball,
	/// 200 jog off, -1 idle.
	/// </summary>
	public int state;
	/// <summary>
	/// Batting spot chosen by setRight; the walk-in ends here.
	/// </summary>
	private Vector3 tPos;
	public Cmain main;
	public Transform myObj;
	public float average;
	public Rigidbody tRigid;
	public Vector3 tPower;
	public Transform myBat;
	public Transform[] mySpines;
	public int uni_id;
	public int ufa_id;

	public Transform myBody;
	public Transform myCap;

	public bool sliding;
	/// <summary>
	/// Units per second; it sets leg duration, the margins used to decide on advancing, and the
	/// coasting and jog-off speeds.
	/// </summary>
	public float speed;

	public Mesh[] body;
	// Use this for initialization
	void Start () {}

	public void initTaza(){
		uni_id = 0;
		ufa_id = 0;
		this.gameObject.layer = 10;
		this.myObj.animation.CrossFade ("walk");
		this.myObj.animation.wrapMode = WrapMode.Loop;
		live = true;
		myBat.tag = "bat";
		isBack = false;
		// Destroys the dust object, so calling this again would fail.
		Destroy (dust.gameObject);
	}

	public void initZuza(){
		this.gameObject.layer = 10;
		isBack = false;
		isBaseOver = false;
		live = true;
		homeCam = false;
		// Removes the root collider, so this runner no longer takes collisions on it.
		Destroy (this.transform.collider);
		maxTarRu = 0;
	}

	public void shadow(bool res){
		mShadow.gameObject.SetActive (res);
	}

	IEnumerator unfreez(float wTime){
		yield return new WaitForSeconds (wTime);
		foreach (Transform tf in mySpines) {
			tf.rigidbody.constraints = RigidbodyConstraints.None;
			// Frees each spine body and pushes it with a force whose x scales with tPower.x;
			// tPower.x = 2 gives (300, 1000, 0).
			tf.rigidbody.AddForce(new Vector3 (tPower.x*150, 1000, 0));
		}
	}

	private Vector3 startPoint;
	private float sTime;
	private float duration;
	private Vector3 tarPos;
	/// <summary>
	/// Base index the runner is heading for; reaching 3 counts as scoring through main.homeIn.
	/// </summary>
	public int tarRu;
	public bool isBack;

	public bool isBaseOver;
	public int zuID;
	public bool live;
	public Transform mShadow;
	public bool homeCam;

	public Transform dust;
	public int maxTarRu;
	public int orignRu;


	/// <summary>
	/// Starts a new leg and resets the sliding flag, so each leg can slide at most once.
	/// </summary>
	public void runBase(int tNum){
		isBaseOver = false;
		sliding = false;
		tarRu = tNum;
		tarPos = main.getRuPos (tNum);
		sTime = Time.time;
		// Leg time in seconds; 30 units at speed 10 gives 3 s, and FixedUpdate lerps over it.
		duration = Vector3.Distance (this.transform.position, tarPos) / speed;

		// The start point is stored so that the Lerp fraction is measured from a fixed point and
		// not from the moving position.
		startPoint = this.transform.position;
		this.transform.LookAt (tarPos);

		// The run clip is skipped when main.zangTa or main.isHomeRun is set, which leaves whatever
		// clip was already playing.
		if (!main.zangTa && !main.isHomeRun) {
			myObj.animation.wrapMode = WrapMode.Loop;
			myObj.animation.Play ("run_0");
		}


		myBat.gameObject.SetActive (false);
		state = 2;
	}

	public void setRight(bool res){
		this.state = 0;
		this.isRight = res;
		if (isRight) {
			tPos = new Vector3 (2.8f, 0, 45);
		} else {
			Vector3 tempVec = this.myObj.transform.localScale;
			// A left-hander is mirrored by negating the model's x scale rather than by using a
			// separate model.
			tempVec.x = -1*tempVec.x;
			this.myObj.transform.localScale = tempVec;
			tPos = new Vector3 (-2.8f, 0, 45);
		}
	}

	public void removeColider(){
		Rigidbody[] rigs = GetComponentsInChildren<Rigidbody> ();
		foreach (Rigidbody rb in rigs) {
			// Puts every child rigidbody to sleep; their colliders stay in place.
			rb.Sleep ();
		}
	}

	public void afterKinematic(){
		tRigid.velocity = new Vector3 (0, 40, 200);
		// The bat is moved up to this object's parent so it can fly off on its own, and it is
		// removed after 3 s.
		myBat.parent = this.transform.parent;
		
		myBat.rigidbody.velocity = new Vector3 (0,5,10);
		myBat.rigidbody.angularVelocity = new Vector3(5,3,0);
		Destroy (myBat.gameObject, 3);	
	}



	void FixedUpdate () {
		if (state == 0) {
			this.transform.Translate (Vector3.forward * 4.3f * Time.deltaTime);
			// The walk heads toward decreasing x, so arrival is detected once x drops below the
			// batting spot.
			if (this.transform.position.x < tPos.x) {
				arriveHome ();
			}
		} else if (state == 1) {
			//wait
		} else if (state == 2) {
			// This local copy shadows the field and holds the seconds elapsed in the current leg.
			float sTime = Time.time - this.sTime;
			if (sTime < duration) {
				// Slides only into a base other than 0, only when the ball is being thrown to that
				// same base, and only in the last 1.5 s.
				if (!sliding && tarRu != 0 && main.throwballTarget == tarRu && sTime > duration -1.5f) {
					sliding = true;
					myObj.animation.wrapMode = WrapMode.Once;
					myObj.animation.Play ("sliding");
				}
				this.transform.position = Vector3.Lerp (startPoint, tarPos, (Time.time - this.sTime) / duration);
				if(tarRu == 0 && main.flyBall && !isBack){
				// On a fly ball toward base 0 with fewer than two outs, the runner stops short in
				// the last second and waits in state 4.
				if(sTime > duration -1 && main.gConfig.outCnt < 2) {
						state = 4;
						playAni2("run_stop", 1);
						return;
					}
				}
				if(tarRu == 3){
					// homeCam makes the camera switch and the sound happen only once per run home,
					// in the last 2 s.
					if(!homeCam && live && duration - sTime < 2.0f){
						homeCam = true;
						main.myCam.step = 13;
						main.myCam.targetObj = this.transform;
						main.mSndManager.playSnd(main.mSndManager.s_wow);
					}
				}
			} else {

				if(!live){
					if(main.zangTa){
						tarRu++;
						// A runner who is out keeps advancing one base per leg only while
						// main.zangTa is set, capped at maxTarRu and at base 3.
						if(tarRu > 3 || tarRu > maxTarRu){
							tarRu = 3;
							runStop();
						}else{
							runBase(tarRu);
						}
					}else{
						runStop();
					}
					return;
				}
				isBaseOver = true;
				if(tarRu == 3){
					state = -1;
					main.homeIn(this);
					runStop();
					return;
				}
				if(main.wildPitch){
					runStop();
					return;
				}
				float dist = 63f / speed;
				float tTime = chkTracerTime(tarRu +1);
				// Because && binds tighter than ||, a home run always advances. Otherwise, at
				// speed 9 the next base takes 7 s, so it advances only if fielders need more than
				// 7.6 s and no runner with a different zuID is heading there.
				if (dist + 0.6f < tTime && !main.isSameTargetRu (zuID, tarRu +1) || main.isHomeRun) {
					tarRu ++;
					runBase (tarRu);
				} else {
					runStop ();
				}
			}
		}else if(state == 3){

			this.transform.position = Vector3.Lerp(this.transform.position
				, tarPos, 0.1f * speed * Time.deltaTime);
			float dist = Vector3.Distance(this.transform.position, tarPos);
			if(dist < 3)
			{
				state = -1;
				if(tarRu == 3){
					StopAllCoroutines();
					// A runner who stopped at home starts leaving after 0.1 s; StopAllCoroutines
					// first cancels any pending startBack.
					StartCoroutine("startBack", 0.1f);
				}
			}
		}else if(state == 4){
			if (main.bulletObj != null) {
				Vector3 tempN = main.bulletObj.position;
				// The ball position is flattened to the ground so the runner turns only around its
				// vertical axis.
				tempN.y = 0;

				this.transform.LookAt (tempN);

				if(!main.flyBall){
					float dist = 50f / speed;
					float tTime = chkTracerTime(tarRu);
					// Once the fly ball is down, the runner goes on if 50 / speed beats the
					// fielders' time and the base is free; otherwise it falls back one base (never
					// below 0) if that base is free, and failing that it still goes on.
					if (dist < tTime && !main.isSameTargetRu (zuID, tarRu)) {
						runBase (tarRu);
					} else {
						int altRu = tarRu -1;
						if(altRu < 0){
							altRu =0;
						}
						if(!main.isSameTargetRu (zuID, altRu)){
							runBase(altRu);
						}else{
							runBase(tarRu);
						}
					}
				}
			}
		}else if(state == 200){
			Vector3 tempV = tarPos - this.transform.position;
			if(tempV.magnitude > 1){
				tempV.Normalize();
				// Jogs off at 40% of running speed and is destroyed once within 1 unit of the exit
				// point.
				this.transform.position += tempV *  speed * 0.4f* Time.deltaTime;
			}else{
				Destroy(this.gameObject);
			}
		}
	}
	public void winJog(){
		myObj.animation.wrapMode = WrapMode.Loop;
		myObj.animation.CrossFade ("win_jog", 0.3f);
		// Uses the same exit point as startBack.
		tarPos = new Vector3 (47, 0, 45);
		this.transform.LookAt (tarPos);
		state = 200;
	}

	public void runStop(){

		myObj.animation.wrapMode = WrapMode.Once;
		myObj.animation.CrossFade ("run_stop", 0.3f);

		// The stop clip plays at half speed.
		myObj.animation ["run_stop"].speed = 0.5f;

		Vector3 vecF = this.transform.forward;
		// At base 0 or base 3, a runner who is not heading back coasts 10 units forward in state
		// 3; every other case halts at once.
		if (tarRu == 0 || tarRu >= 3) {
			if (!isBack) {
				vecF.Normalize ();
				vecF *= 10;
				
				tarPos = this.transform.position + vecF;
				state = 3;
			} else {
				state = -1;
			}
		} else {
			state = -1;
		}
	}

	public void backLocker(){
		// A runner already in state 200 is left alone; otherwise any pending coroutine is
		// cancelled before leaving starts after 0.5 s.
		if (state != 200) {
			StopAllCoroutines ();
			StartCoroutine ("startBack", 0.5f);
		}
	}

	IEnumerator startBack(float wTime){
		yield return new WaitForSeconds (wTime);
		// Stopping the current clip first lets the jog clip start from its beginning.
		myObj.animation.Stop ();

		tarPos = new Vector3 (47, 0, 45);
		this.transform.LookAt (tarPos);
		state = 200;
		myObj.animation.wrapMode = WrapMode.Loop;
		if (tarRu == 3) {
			bool jogg = false;
			// A game-over result decides whether a runner who scored jogs as a winner. For
			// mainStats 150 it checks for a home win; otherwise it checks for a home loss.
			if(main.isClosed){
				//경기 종료상태
				int homeRes = main.gConfig.gameResult[0];
				if(main.mainStats == 150){
					if(homeRes == CgameConstant.GAME_RES_WINNING){
						jogg = true;
					}
				}else{
					if(homeRes == CgameConstant.GAME_RES_LOSTING){
						jogg = true;
					}
				}
			}
			if(main.isHomeRun|| jogg)
			{
				myObj.animation.Play ("win_jog");
			}else{
				
				myObj.animation.Play ("jog");
			}
		} else {
			myObj.animation.Play ("jog");
		}
	}

	/// <summary>
	/// Estimates the seconds fielders need to get the ball to base _tarRu; 10 means no fielder
	/// qualifies.
	/// </summary>
	private float chkTracerTime(int _tarRu){
		float sTime = 10;
		Vector3 mTarget = main.getRuPos (_tarRu);
		if (main.isCatch) {
			for (int i=0; i<main.subiArr.Count; i++) {
				Csubi temp = main.subiArr [i] as Csubi;
				// The first fielder in step 100 holding the ball gives a straight throw time; if
				// none is found the result is 0, so the runner never takes the base.
				if (temp.step == 100) {
					float tDist = Vector3.Distance (mTarget, temp.transform.position);
					float tTime = tDist / main.baseThrowV;
					return tTime;
				}
			}
			return 0;
		} else if (main.bulletObj != null) {
			Vector3 nBallPos = main.bulletObj.position;
			nBallPos.y = 0;
			Vector3 nBallPosA = main.shoot_Pos;
			nBallPosA.y = 0;

			// A ball at rest has a speed of 0, which makes tTime infinite, so that fielder is
			// never picked through the catch path.
			Vector3 tBallVec = main.bulletObj.rigidbody.velocity;
			tBallVec.y = 0;
			float nBVSpd = tBallVec.magnitude;

			for (int i=0; i<main.subiArr.Count; i++) {
				Csubi temp = main.subiArr [i] as Csubi;
				if (temp.step == CgameConstant.SUBI_STEP_HIT || temp.step == CgameConstant.SUBI_STEP_FINALSTOP) {
					float d1 = Vector3.Distance(nBallPos, nBallPosA);
					float d2 = Vector3.Distance(temp.tarPos, nBallPosA);
					Vector3 t3 = nBallPosA + (main.ballDirection * 200);
					float tDist = Vector3.Distance (temp.transform.position, t3)/temp.speed 
						+ Vector3.Distance (mTarget, t3) / main.baseThrowV;
					float tTime = Vector3.Distance(nBallPos, temp.tarPos) / nBVSpd;
					// If the ball has already passed this fielder's target point, the time is his
					// run to a point 200 units along the ball's direction plus a throw from there
					// to the base.
					if(d1 > d2){
						if(tDist < sTime){
							sTime = tDist;
						}
					}else{
						if(temp.isCanCatch){
							// A fielder able to catch costs the ball's travel time to his target
							// point plus a throw from that point to the base.
							float aTime = tTime + Vector3.Distance (mTarget, temp.tarPos) / main.baseThrowV;
							if(aTime < sTime){
								sTime = aTime;
							}
						}else if(tDist < sTime ){
							sTime = tDist;
						}
					}
				}
			}

			// The smallest estimate over all qualifying fielders wins.
			return sTime;
		}


		return sTime;
	}

	public void arriveHome(){
		state = 1;
		this.transform.position = tPos;
		// main is told the walk-in is done before the batting stance begins.
		main.playerMoveDone ();
		reayBat ();
	}
	
	public void reayBat(){
		Quaternion rot;
		if (isRight) {
			rot = Quaternion.LookRotation (new Vector3 (0, 0, -1));
			this.myObj.transform.rotation = rot;
		} else {
			rot = Quaternion.LookRotation (new Vector3 (0, 0, -1));
			this.myObj.transform.rotation = rot;
		}
		playBat ();
		shadow (true);
	}

	public void closeBat(){
		myObj.animation.CrossFade ("idle0");
		myObj.animation.wrapMode = WrapMode.Loop;
	}


	void OnCollisionEnter(Collision collision) {
	}

	public void swing2(){
		if (isRight) {
			Quaternion rot = Quaternion.LookRotation (new Vector3 (0, 0, -1));
			this.myObj.transform.rotation = rot;
		}
		myObj.animation.CrossFade ("swing0");
		// Plays the swing 30% faster, and turns the batter to face -z only when batting
		// right-handed.
		myObj.animation ["swing0"].speed = 1.3f;
		myObj.animation.wrapMode = WrapMode.Once;

	}

	public void swing3(){
		myObj.animation.CrossFade ("swing0");
		myObj.animation ["swing0"].speed = 1.0f;
		myObj.animation.wrapMode = WrapMode.Once;
		// Returns to looping idle 1 s after the swing.
		StartCoroutine("toIdleAni", 1f);
	}


	public void swing(){
		// Cancels a pending toIdleAni so it cannot cut the swing short.
		StopAllCoroutines ();
		Quaternion rot = Quaternion.LookRotation (new Vector3 (0, 0, -1));
		myObj.transform.rotation = rot;
		myObj.animation.CrossFade ("swing0");
		myObj.animation ["swing0"].speed = 1.0f;
		myObj.animation.wrapMode = WrapMode.Once;
	}

	public void dead(){
		Quaternion rot = Quaternion.LookRotation (new Vector3 (0, 0, -1));
		myObj.transform.rotation = rot;
		myObj.animation.CrossFade ("dead0");
		myObj.animation.wrapMode = WrapMode.Once;
	}
	public void deadHit(){
		Quaternion rot = Quaternion.LookRotation (new Vector3 (0, 0, -1));
		myObj.transform.rotation = rot;
		myObj.animation.CrossFade ("dead_hit");
		myObj.animation.wrapMode = WrapMode.Once;
	}

	IEnumerator afterDie(float wTime){
		yield return new WaitForSeconds (wTime);
		myObj.animation.Stop ();
		myObj.animation.enabled = false;
	}


	public void playAni2(string aName, int mode){
		// Mode 0 loops and mode 1 plays once; any other value keeps the current wrap mode.
		if (mode == 0) {
			myObj.animation.wrapMode = WrapMode.Loop;
		} else if (mode == 1) {
			myObj.animation.wrapMode = WrapMode.Once;
		}
		myObj.animation.Play (aName);
	}

	public void playAni(string aName){
		Quaternion rot = Quaternion.LookRotation (new Vector3 (0, 0, -1));
		myObj.transform.rotation = rot;
		myObj.animation.CrossFade (aName);
		myObj.animation.wrapMode = WrapMode.Once;
	}

	public void fireBat(){
		myObj.animation.CrossFade ("readyBat");
		myObj.animation.wrapMode = WrapMode.Once;
		myObj.animation.PlayQueued ("idle0");
		StartCoroutine ("toIdleAni", 1.7f);
	}

	public void playBat(){
		// About 40% of the time the batter first plays readyBat once, then idle0 is queued and
		// loop mode is restored after 1.7 s.
		if (Random.Range (0.0f, 1.0f) < 0.4f) {
			myObj.animation.CrossFade ("readyBat");
			myObj.animation.wrapMode = WrapMode.Once;
			myObj.animation.PlayQueued ("idle0");
			StartCoroutine ("toIdleAni", 1.7f);
		} else {
			myObj.animation.CrossFade ("idle0");
			myObj.animation.wrapMode = WrapMode.Loop;
		}
	}

	IEnumerator toIdleAni(float wTime){
		yield return new WaitForSeconds (wTime);
		myObj.animation.CrossFade ("idle0");
		myObj.animation.wrapMode = WrapMode.Loop;
	}

	public void changeUniform(int num){
		Material[] myMat = myBody.renderer.sharedMaterials;
		myMat [0].mainTexture = Resources.Load<Texture2D> ("uniform/uni_" + num);
		myBody.renderer.sharedMaterials = myMat;
		// The cap takes the uniform texture through its own material instance.
		myCap.renderer.material.mainTexture = myMat[0].mainTexture;
	}
	
	public void changeFace(int num){
		Material[] myMat = myBody.renderer.sharedMaterials;
		myMat [1].mainTexture = Resources.Load<Texture2D> ("face/tface_" + num);
		myBody.renderer.sharedMaterials = myMat;
	}

	public void changeBody(int num){
		// num must be a valid index into body.
		myBody.GetComponent<SkinnedMeshRenderer> ().sharedMesh = body [num];
	}

	public void changeBat(int num){
		Material tempMat = myBat.renderer.sharedMaterial;
		// Edits the shared bat material, so every bat that uses it changes too.
		tempMat.mainTexture = Resources.Load<Texture2D> ("bat/bat_" + num);
		myBat.renderer.sharedMaterial = tempMat;

	}
}
