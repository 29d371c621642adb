/*
 * Moves one camera through numbered states: public methods either snap it to a fixed view or set
 * step, and Update reads step each frame to ease toward or turn after main.bulletObj, myBall or
 * targetObj. Steps 2 and 5 end by snapping to the home view; every other step runs until a caller
 * changes step. Coroutines time the switch to ball following after a hit and hide colorPaper after
 * a delay.
 */
using UnityEngine;
using System.Collections;

public class cameraLook : MonoBehaviour {

	public Transform myBall;
	/// <summary>
	/// Selects the Update branch; -1 and 0 both leave the camera still, but startMove acts only on
	/// 0.
	/// </summary>
	public int step=0;
	/// <summary>
	/// Home batting view, set in Start; steps 2 and 5, startCam and backRot all snap back to it.
	/// </summary>
	public Quaternion cameraRot;
	public Vector3 cameraPos;
	public Cmain main;

	public int aniCnt;
	private Quaternion ranRot;
	/// <summary>
	/// Lerp fraction for step 3; it only grows, so after about 3 s it passes 1 and the camera sits
	/// on the target until something resets it.
	/// </summary>
	public float t;
	public int targetObjID;
	// Use this for initialization
	void Start () {
		step=0;
		cameraRot = Quaternion.Euler(new Vector3(5.5f,0,0));
		cameraPos = new Vector3(0,3.2f,-4.15f);

		titleCamRot = Quaternion.Euler(new Vector3(359f,173f,0));
		titleCamPos = new Vector3(-4.7f,3.8f,-5.1f);
		aniCnt = 1;
	}

	public void startCam () {
		step =-1;
		transform.position = cameraPos;
		transform.rotation  = cameraRot;
		camera.fieldOfView = 18.7f;
	}

	public void setX ( float _x  ) {
		Vector3 newPos = transform.position;
		newPos.x = _x;
		transform.position = newPos;
	}

	/// <summary>
	/// Read only by step 10; the other steps declare a local targetPos that hides this field.
	/// </summary>
	public Vector3 targetPos;
	/// <summary>
	/// Tracked by steps 11, 13 and 15; when it is null, step 13 plays closeCam and stops.
	/// </summary>
	public Transform targetObj;


	public void setTeamCam () {
		transform.position = new Vector3(0,3.2f,7.5f);
		transform.rotation  = Quaternion.Euler(new Vector3(0.78f,180,0));
		camera.fieldOfView = 70;
	}


	/// <summary>
	/// Needs targetObj set first, or the next frame plays closeCam and returns step to -1.
	/// </summary>
	public void setBaseRun () {
		step = 13;
	}
	public void setBaseThrow ( Vector3 bPos ,Vector3 tRuPos ) {
		transform.position = new Vector3(0,9,7);
		transform.LookAt ( bPos );
		step = 7;
	}
	/// <summary>
	/// Puts the camera 20 units along -x at height 4.5, aimed 4 up on the target; step 15 then
	/// re-places it each frame 5 units further along -z.
	/// </summary>
	public void setSluger ( Transform tObj) {
		targetObj = tObj;
		Vector3 tPos = tObj.position;
		transform.position = new Vector3(tPos.x - 20f,4.5f,tPos.z);
		tPos.y =4;
		transform.LookAt(tPos);
		step =15;
	}

	/// <summary>
	/// These fixed views and the ones below leave step unchanged, so any running Update step keeps
	/// moving the camera away from them.
	/// </summary>
	public void setInfoCam () {
		transform.position = new Vector3(0,3.65f,7.47f);
		transform.rotation  = Quaternion.Euler(new Vector3(4.17f,180,0));
		camera.fieldOfView = 60;
	}

	public void setMiniCam () {
		transform.position = new Vector3(0,6.18f,54f);
		transform.rotation  = Quaternion.Euler(new Vector3(4.17f,180,0));
		camera.fieldOfView = 60;
	}
	public void setSlugerCam () {
		transform.position = new Vector3(0,3.5f,50f);
		transform.rotation  = Quaternion.Euler(new Vector3(4.17f,180,0));
		camera.fieldOfView = 60;
	}


	public void setMiniMenu () {
		transform.position = new Vector3(0,3.5f,52.6f);
		transform.rotation  = Quaternion.Euler(new Vector3(4.17f,180,0));
		camera.fieldOfView = 60;
	}

	/// <summary>
	/// After 0.5 s switches to step 7; 1 s later hides main.hitter and shows main.aniCatcher, each
	/// only if present.
	/// </summary>
	public void slugerTrace () {
		StartCoroutine("onAfterTrace" , 0.5f );
	}

	IEnumerator onAfterTrace ( float wTime ) {
		yield return new WaitForSeconds(wTime);
		step = 7;
		yield return new WaitForSeconds(1f);
		if(main.hitter != null){
			main.hitter.gameObject.SetActive(false);
		}
		if(main.aniCatcher !=null){
			main.aniCatcher.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// High view from z 60 looking back toward home; wildPitch uses the same view with step 11
	/// instead of 7.
	/// </summary>
	public void hitAndTrace() {
		camera.fieldOfView = 50;
		transform.position = new Vector3(0,9.7f,60f);
		transform.rotation  = Quaternion.Euler(new Vector3(7.4f,180,0));
		step = 7;
	}

	public void wildPitch () {
		camera.fieldOfView = 50;
		transform.position = new Vector3(0,9.7f,60f);
		transform.rotation  = Quaternion.Euler(new Vector3(7.4f,180,0));
		step = 11;		
	}

	public void backRot() {
		camera.fieldOfView = 18.7f;
		transform.rotation=cameraRot;
		transform.position = cameraPos;
	}
	/// <summary>
	/// Lerp with Time.deltaTime times a rate closes a share of the remaining gap each frame; rate
	/// 1/0.3 at 60 fps covers about 5.6% per frame.
	/// </summary>
	void Update () {
		if(step ==1){
			Vector3 targetPos = new Vector3(0,3.48f,14.05f);
			transform.rotation = Quaternion.Slerp ( transform.rotation , cameraRot, Time.deltaTime * 1f /0.3f );
			transform.position = Vector3.Lerp(transform.position , targetPos , Time.deltaTime * 1f /0.3f );
		}else if(step ==2){
			// Only position eases here; rotation jumps to cameraRot when the 0.2 snap fires, then
			// main.initThrow starts the next pitch.
			transform.position = Vector3.Lerp( transform.position , cameraPos, Time.deltaTime * 1f /0.1f );
			float dis = Vector3.Distance(transform.position , cameraPos);
			if ( dis < 0.2f ){
				transform.position = cameraPos;
				transform.rotation=cameraRot; 
				main.initThrow();
				step =0;
			}
		}else if(step == 3) {
			if(myBall != null){
				Vector3 targetPos  = myBall.position;
				// Ball at z 20 gives 3, which is kept; ball at z 5 gives -12, raised to
				// cameraPos.z; height stays at the home view.
				targetPos.x = Mathf.Clamp(targetPos.x , -0.2f , 0.2f );
				targetPos.z -=17f;
				targetPos.z = Mathf.Clamp(targetPos.z , cameraPos.z  , 13f );
				targetPos.y = cameraPos.y;
				t+=Time.deltaTime/3f;
				transform.position = Vector3.Lerp ( transform.position, targetPos , t); 

			}
		}else if(step == 4 ){
			Transform tar = main.bulletObj;
			if(tar != null ){
				Vector3 targetPos = tar.transform.position;
				float dis = Vector3.Distance(tar.position , transform.position);
				Quaternion tRot = Quaternion.LookRotation(targetPos - transform.position);
				transform.rotation = Quaternion.Lerp(transform.rotation , tRot , Time.deltaTime * 3f);
				targetPos.y = Mathf.Clamp(targetPos.y , 6f , 13f);
				// Speed scales with distance: at 30 units the fraction equals deltaTime and it
				// shrinks nearer; height is held within 6 to 13.
				transform.position = Vector3.Lerp ( transform.position, targetPos , Time.deltaTime *  dis/30f); 
			}
		}else if(step ==5){
			transform.rotation = Quaternion.Lerp (  transform.rotation , cameraRot , Time.deltaTime * 1f /0.1f);
			transform.position = Vector3.Lerp( transform.position , cameraPos, Time.deltaTime * 1f /0.1f );
			float dis = Vector3.Distance(transform.position , cameraPos);
			if ( dis < 0.2f ){
				transform.position = cameraPos;
				transform.rotation=cameraRot;
				step =-1; 
			}
		}else if(step == 6 ){
			Transform tar = main.bulletObj;

			if(tar){
				Vector3 targetPos = tar.transform.position;
				// Follows only while the ball is within 4 of centre in x; beyond z 3, and while
				// the camera is short of z 14, it eases toward x 0 at the ball's height, 2 units
				// short of it in z.
				if(targetPos.x < 4 && targetPos.x > -4){
					Quaternion tRot = Quaternion.LookRotation(targetPos - transform.position);
					transform.rotation = Quaternion.Lerp(transform.rotation,tRot,Time.deltaTime*1.4f);
					targetPos.x = 0;

					if(targetPos.z>3){
						if(transform.position.z <14){
							targetPos.z-=2;
							transform.position = Vector3.Lerp(transform.position , targetPos , Time.deltaTime*1.5f);
						}
					}
				}
			}
		}else if(step ==7){
			Transform tar = main.bulletObj;
			if(tar != null ){
				Vector3 targetPos = tar.transform.position;

				float dis = Vector3.Distance(targetPos , transform.position);
				Quaternion tRot = Quaternion.LookRotation(tar.transform.position - transform.position);
				transform.rotation = Quaternion.Lerp(transform.rotation , tRot , Time.deltaTime * 5f);
				// Within 30 units it only turns; farther out it closes in at height 9.7.
				if( dis > 30){
					targetPos.y = 9.7f;
					transform.position = Vector3.Lerp ( transform.position, targetPos , Time.deltaTime *  0.5f); 
				}
			}
		}else if(step ==8){
			Vector3 targetPos  = myBall.position;
			targetPos.z = Mathf.Clamp(targetPos.z , -2f , 12f );
			targetPos.x = Mathf.Clamp(targetPos.x , -2f , 2f );
			targetPos.y = Mathf.Clamp(targetPos.y , 2f , 5f );
			t+=Time.deltaTime/20000.5f;
			transform.position = Vector3.Lerp ( transform.position, targetPos , Time.deltaTime * 0.1f); 
		}else if(step ==9){
			Transform tar = main.bulletObj;
			if(tar != null ){
				Vector3 targetPos = tar.transform.position;
				float dis = Vector3.Distance(targetPos , transform.position);
				if( dis > 30){
					transform.position = Vector3.Lerp ( transform.position, targetPos , Time.deltaTime *  3f); 
				} else {
					transform.position = Vector3.Lerp ( transform.position, targetPos , Time.deltaTime *  1f); 
				}
				// Aims at where the ball will be about 0.1 s ahead; rate 20 makes the turn nearly
				// immediate.
				if ( tar.rigidbody != null) targetPos += tar.rigidbody.velocity/10;
				Quaternion tRot = Quaternion.LookRotation(targetPos - transform.position);
				transform.rotation = Quaternion.Lerp(transform.rotation,tRot,Time.deltaTime*20f);
			}
		}else if(step ==10){
			Quaternion tRot = Quaternion.LookRotation(targetPos - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation,tRot,Time.deltaTime*5f);
		}else if(step ==11){
			if(targetObj != null){
				Vector3 targetPos = targetObj.transform.position;
				Quaternion tRot = Quaternion.LookRotation(targetPos - transform.position);
				transform.rotation = Quaternion.Lerp(transform.rotation,tRot,Time.deltaTime*1.4f);			
			}
		}else if(step == 12){
			Transform tar = main.bulletObj;
			if(tar != null ){
				Vector3 yest = tar.transform.position;
				float dis = Vector3.Distance(yest , transform.position);
				Quaternion tRot = Quaternion.LookRotation(yest - transform.position);
				transform.rotation = Quaternion.Lerp(transform.rotation , tRot , Time.deltaTime * 3f);

				// Beyond 30 units it eases toward the ball itself; it then always eases to the
				// ball's height, held within 5 to 10, at its own x and z.
				if( dis > 30){
					Vector3 targetPos = yest;
					targetPos.y = transform.position.y;
					transform.position = Vector3.Lerp ( transform.position, yest , Time.deltaTime *  0.5f); 
				} 
				yest.x = transform.position.x;
				yest.z = transform.position.z;
				if(yest.y >10){
					yest.y =10;
				}else if(yest.y <5){
					yest.y = 5;
				}
				transform.position = Vector3.Lerp ( transform.position, yest , Time.deltaTime *  0.5f); 
			}
		}else if(step == 13){
			if(targetObj != null){
				Vector3 targetP =targetObj.position;
				Vector3 tPos;
				if(main.bulletObj != null){
					Vector3 bPos = main.bulletObj.position;
					// Camera sits 20 units past the runner on the side away from the ball, at
					// height 7: runner (10,0,0) and ball at the origin give (30,7,0). Without a
					// ball the current direction from the runner is kept.
					tPos = targetP - bPos;
				}else{
					tPos = transform.position - targetP;
				}
				tPos.Normalize();
				tPos *=20f;
				tPos +=targetP;
				tPos.y =7;
				transform.position = tPos;
				Quaternion tRot = Quaternion.LookRotation(targetP - transform.position);
				transform.rotation = tRot;
			}else{
				animation.Play("closeCam");
				step = -1;
			}
		}else if(step == 14){
			if(main.bulletObj != null){
				Vector3 target = main.bulletObj.position;
				Quaternion tRot = Quaternion.LookRotation(target - transform.position);
				transform.rotation = tRot;
			}
		}else if(step == 15){
				Vector3 tPos = targetObj.position;
				transform.position =  new Vector3(tPos.x - 20f,4.5f,tPos.z -5f);
				tPos.y =4;
				transform.LookAt(tPos);
		}else if (step ==16){
			Transform tar = main.bulletObj;
			if(tar != null ){


				Quaternion tRot = Quaternion.LookRotation(tar.transform.position - transform.position);
				transform.rotation = Quaternion.Lerp(transform.rotation , tRot , Time.deltaTime * 5f);

			}
		}
	}

	public void startEnd(){
	}
	public void startMove(  ){
		if ( step  == 0 ){
			main.pitcher.animation.wrapMode = WrapMode.Loop;
			main.pitcher.animation.CrossFade("idle");

		}
	}
	public void readyGame () {
	}
	public  Transform colorPaper;
	
	/// <summary>
	/// Each call starts its own hide timer; quickStopColorPaper stops every pending one by name and
	/// hides at once.
	/// </summary>
	public void showColorPaper () {
		colorPaper.gameObject.SetActive(true);
		StartCoroutine("stopColorPaper" , 3.5f);
	}

	IEnumerator stopColorPaper ( float wTime ){
		yield return new WaitForSeconds(wTime);
		if(colorPaper != null) colorPaper.gameObject.SetActive(false);
	}
	public void quickStopColorPaper () {
		StopCoroutine("stopColorPaper");
		if(colorPaper != null) colorPaper.gameObject.SetActive(false);
	}

	public Quaternion titleCamRot ;
	public Vector3 titleCamPos ;

	public void gotoTitle () {
		transform.position = titleCamPos;
		transform.rotation =titleCamRot;
		camera.fieldOfView = 51;
		step = -1;
	}

	/// <summary>
	/// Cycles aniCnt 1, 2, 0, 1 and plays tCam0 plus that digit; Start sets 1, so the first call
	/// plays tCam02.
	/// </summary>
	public void endAnimation () {
		aniCnt++;
		if ( aniCnt > 2){
			aniCnt=0;
		}
		animation.Play("tCam0"  + aniCnt);
	}
}
