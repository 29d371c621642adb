/*
 * Drives a ball through an integer state: while state is 0, FixedUpdate pushes it along +x by
 * accel and spins its model, and the first collision damps its velocity and sets state to -1.
 * Later collisions act by the other object's tag. A "homerun" hit reports a result code to main,
 * and a "ground" hit marks the landing and may switch the camera. An "outCol" trigger reports code
 * 0, and isOver keeps each play to a single result report. catched sets state 1, hides the torch
 * and removes the Rigidbody.
 */
using UnityEngine;
using System.Collections;

public class Cball : MonoBehaviour {

	public int state = 0;
	public Transform torch;
	public Transform myObj;
	public Cmain main;
	CgameData gConfig;
	public float accel;
	public Transform myFire;
	public Material fireMat;

	public bool	isOver = false;
	public bool	isGround = false;
	public bool isBound = false;
	public Transform	myArrow;

	public float downPosZ;
	public Transform aura;
	public Vector3	trainPos;

	// Use this for initialization
	void Start () {
		isGround = false;
		isOver = false;
		isBound = false;
		downPosZ = 44.0f;
		gConfig = CgameData.instance;
	}

	public void setFire(bool res){
		myFire.gameObject.SetActive (res);
		if (res) {
			torch.GetComponent<Renderer>().sharedMaterial = fireMat;
		}
	}

	void FixedUpdate() {
		if (state == 0) {
			this.GetComponent<Rigidbody>().AddForce(Vector3.right * accel);
			// Below a curve magnitude of 0.5 the model spins forward about x; otherwise it rolls
			// about z in proportion to curvePower, e.g. 1.0 gives 400 degrees per second.
			if(Mathf.Abs(gConfig.curvePower) < 0.5f){
				myObj.Rotate(1500 * Time.deltaTime, 0, 0);
			}else{
				myObj.Rotate(0,0, (gConfig.curvePower * 400) * Time.deltaTime);
			}
		}else if(state == 2)
			myObj.Rotate(-30,0,0);
	}

	public void arrowOff(){
		Destroy(myArrow.gameObject);
	}

	public void catched(){
		torch.GetComponent<Renderer>().enabled = false;
		state = 1;
		Destroy(this.GetComponent<Rigidbody>());
	}

	public void reSetRot(){
		myObj.rotation = Quaternion.Euler(new Vector3(0,0,0));
	}

	void OnTriggerEnter(Collider other) {
		string otag = other.gameObject.tag;
		if (isOver == false && otag.Equals ("outCol")) {
			if(main.isDeadBall==false && main.isCatch==false && main.wildPitch==false){
				// A ball that has already landed at negative z does not count as out.
				if(isGround && transform.position.z<0.0f)return;
				state = -1;
				main.hitAndCollision(0);
				isOver = true;
			}
		}
	}

	IEnumerator changeCam(float  wTime){
		yield return new WaitForSeconds (wTime);
		main.baseRunningCam ();
	}

	void OnCollisionEnter(Collision collision) {
	
		GameObject hitObject = collision.gameObject;
		string otag = hitObject.tag;
		if (state == 0) {
			Vector3 velVec = GetComponent<Rigidbody>().velocity;

			if(otag.Equals ("taza")){
				if(main.swing==false)
					main.onDeadBall();
				// Together with the general factor below, a "taza" hit keeps 0.4 × 0.6, i.e. 24%
				// of the speed.
				velVec *= 0.4f;
			}
			velVec *= 0.6f;
			GetComponent<Rigidbody>().velocity = velVec;
			state = -1;
		} else {
		
			Vector3 velVec = GetComponent<Rigidbody>().velocity;
			if(otag.Equals ("homerun")){
				if(main.isFaul){
					isOver = true;
					gameObject.SetActive(false);
					return;
				}
				// A "homerun" contact above 10 units high ends the play with code 4 and hides the
				// ball.
				if(transform.position.y>10.0f){
					state = -1;
					main.hitAndCollision(4);
					isOver = true;
					gameObject.SetActive(false);
					return;
				}

				velVec *= 0.2f;
				if(main.mainStats==150){

					if(main.mSluger.sMode==0){//animation
						return;
					}else if(main.mSluger.sMode==2 && isGround==false){//wall
						isGround = true;
						main.onColusionWall();
						return;
					}
				}
				main.onColusionWall();
				if(isGround==false){
					isGround = true;
					main.flyBall = false;
					isBound = true;
				}
				if(isOver==false && main.isProcEnd==false){
					// Beyond 105 units from x = 0, a 40% chance reports code 3 instead of 2.
					if(Mathf.Abs(transform.position.x)> 105.0f && Random.Range(0.0f, 1.0f)<0.4f){
						main.hitAndCollision(3);

					}else{

						main.hitAndCollision(2);

					}
					isOver = true;
				}
			}else if(otag.Equals ("ground")){
				if(isGround==false){
					main.onBallCollision();
					// Only first landings more than 100 units from main.cenPos switch to the
					// base-running camera, half a second later.
					float dist = Vector3.Distance(main.cenPos, transform.position);
					if(dist>100.0f)
						StartCoroutine("changeCam",0.5f);
					
					isGround = true;
					downPosZ = transform.position.z;
					velVec.y *= 0.8f; 
				}
				main.flyBall = false;
				
			}else {
				// Any other surface keeps 30% of the speed.
				velVec *= 0.3f;
			}
		
			GetComponent<Rigidbody>().velocity = velVec;
			state = -1;
		}
	}
	

}
