/*
 * Moves the catcher as a small state machine driven by the public step field. At step 1, Update
 * chases the ball on the ground plane. Near home it carries the ball sideways (step 2); away from
 * home it stops and waits. throwBall_base sets step 100, which matches neither Update branch, then
 * asks Cmain for a target base. If Cmain returns one, the BallToBase coroutine turns, animates and
 * hands the throw to Cmain after timed waits.
 */
using UnityEngine;
using System.Collections;

public class Ccatcher : MonoBehaviour {

	public Transform myBody;
	public Cmain main;
	public int step;
	public Vector3 tarPos;
	int targetRu;
	private Csubi baseMan;
	void Start () {
		step = 0;
	}
	
	public void throwBall_base(){
		// Step 100 is set even when no target base is found, which leaves the catcher frozen in
		// Update.
		if( main.isSubiOvier == true) return;
			step = 100;
		
		// A result of -1 is treated as no base to throw to, and then no throw happens.
		targetRu = main.chkThrowPoint( transform.position, 101, 4f, true);
		if( targetRu != -1 ){
			main.refereeToBase( targetRu );
			baseMan = main.subiArr[targetRu] as Csubi;
			// With 0.3 s the sequence is: wait 0.3 s, face the base and play "throw", wait 0.3 s
			// more, release the ball, then wait 1.8 s before the coroutine ends.
			StartCoroutine("BallToBase", 0.3f);
		}
		
	}
	IEnumerator BallToBase( float wTime ){
		yield return new WaitForSeconds( wTime );
		Vector3 throwPos = main.getRuPos(targetRu);
		transform.LookAt(throwPos);

		
		animation.wrapMode = WrapMode.Once;
		animation.CrossFade("throw");
		
		step = 100;
		yield return new WaitForSeconds( wTime );
		// The release goes through Cmain, using the fielder index and base set up in
		// throwBall_base.
		main.throwBall(101, transform.position ,targetRu, baseMan);
		yield return new WaitForSeconds( wTime + 1.5f);
	}
	
	public void changeUniform( int num ){
		// Slot 0 holds the uniform and slot 1 the face. Because these are shared materials, the
		// new texture shows on every renderer that uses them.
		Material[] mtArr = myBody.renderer.sharedMaterials;
		mtArr[0].mainTexture = Resources.Load<Texture2D>("uniform/uni_"+ num);
		myBody.renderer.sharedMaterials = mtArr;
	}
	public void changeFace( int num ){
		Material[] mtArr = myBody.renderer.sharedMaterials;
		mtArr[1].mainTexture = Resources.Load<Texture2D>("face/tface_"+ num);
		myBody.renderer.sharedMaterials = mtArr;
	}
	
	void Update () {
		if( step == 1 ){
			Vector3 tPos = main.bulletObj.position;
			// Flattening the ball position to y 0 keeps the catcher's turn and movement
			// horizontal.
			tPos.y = 0f;
			transform.LookAt(tPos);
			Vector3 moveDir = tPos - transform.position;
			moveDir.y = 0f;
			float disWithBall = moveDir.magnitude;

			if( disWithBall < 2f){
				float distWithHome = Vector3.Distance( transform.position, main.getRuPos(3));
				
				// Within 10 units of base 3, the catcher runs 30 units outward on the side of x it
				// is already on. Example: at (-2, 0, 40) the target is (-32, 0, 40); at z 50 it
				// becomes (-32, 0, 55).
				if( distWithHome < 10f){
					float offset = 0f;
					if( transform.position.x < 0 ){
						offset = -30f;
					}else{
						offset = 30f;
					}
					if( transform.position.z > 44f){
						tarPos = new Vector3( transform.position.x + offset, 0f, 55f);
					}else{
						tarPos = new Vector3( transform.position.x + offset, 0f, transform.position.z);
					}
					step = 2;
					// The ball object is hidden while the catcher runs off holding it.
					main.bulletObj.gameObject.SetActive(false);
					animation.wrapMode = WrapMode.Loop;
					animation.Play("run");
				}else{
					animation.wrapMode = WrapMode.Once;
					animation.Play("wait");
					step = 0;
					transform.LookAt(main.getRuPos(3));
				}
			}else{
				moveDir.Normalize();
				// Chases at 5 units per second while still 2 or more units from the ball.
				transform.position += moveDir * 5 * Time.deltaTime;
			}
		}else if( step == 2){
			transform.LookAt(tarPos);
			Vector3 moveDir = tarPos - transform.position;
			moveDir.y = 0f;
			float disWithTar = moveDir.magnitude;
			// Arrival uses a 3-unit tolerance, so the catcher stops, waits and faces base 3.
			if( disWithTar < 3f){
				animation.wrapMode = WrapMode.Once;
				animation.Play("wait");
				step = 0;
				transform.LookAt(main.getRuPos(3));
			}else{
				moveDir.Normalize();
				transform.position += moveDir * 5 * Time.deltaTime;
			}
		}
	}
}
