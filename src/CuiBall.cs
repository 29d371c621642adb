/*
 * Drives the menu ball. While step is 0 it waits for the rigidbody to fall below height fy, and
 * then onReady pins it there and freezes physics. After that, each Update spins the mesh and bobs
 * it around fy. The mesh tumbles forward when curvePower is 0; otherwise it rolls while the arrow
 * counter-rotates. When fire is on, the ball also flashes its colour.
 */
using UnityEngine;

public class CuiBall : MonoBehaviour {
	int step;
	float t;
	public Transform flame;

	public Transform myMesh;

	public Transform torch;
	
	public Material[] myMat;
	public Texture[] myTexture;

	int tval;
	public Transform myFire;
	bool isFire;

	public Transform myArrow;
	CgameData gConfig;
	float fy = 2.4f;

	// Use this for initialization
	void Start () {
		tval = 0;
		gConfig = CgameData.instance;
	}
	
	public void changeMat(int num) {
		// This changes the shared material, so every renderer using that material shows the new
		// texture.
		myMesh.renderer.sharedMaterial.mainTexture = myTexture [num];
	}

	public void setFire(bool res) {
		myFire.gameObject.SetActive (res);
		if (res) {
			isFire=true;
		} else {
			isFire=false;
		}
	}

	public void setTorch(bool res) {
		gConfig = CgameData.instance;
		torch.renderer.enabled = res;
		torch.gameObject.SetActive (res);
	}

	public void arrowOff() {
		myArrow.gameObject.SetActive (false);
	}

	public void setCurve() {
		if (gConfig.curvePower == 0) {
			myArrow.gameObject.SetActive (false);
		} else if (gConfig.curvePower > 0) {
			Vector3 v = myArrow.localScale;
			// A positive curve mirrors the arrow horizontally; a negative curve keeps its
			// orientation.
			v.x = v.x * -1;
			myArrow.localScale = v;
		}
	}

	public void lookForward() {			
		myMesh.LookAt (new Vector3 (0, myMesh.transform.position.y, 1));
	}

	void Update () {
		if (step == 0) {
			Vector3 v = rigidbody.velocity;
			if (v.y < 0) {
				if (transform.position.y < fy) {
					onReady ();
				}
			}
		} else {			
			if (isFire) {
				// Runs a 21-frame cycle: tinted for counts 1 to 9, white from 10, and reset to 0
				// once the count passes 20.
				tval++;
				if(tval<10) {
					myMesh.renderer.material.color = new Color(0.8f, 0.6f, 0);
				} else {
					myMesh.renderer.material.color = new Color(1, 1, 1);				
					if(tval>20) {
						tval = 0;
					}
				}			
			}
			
			float cp = CgameData.instance.curvePower;
			if(cp == 0) {
				myMesh.Rotate (250 * Time.deltaTime, 0, 0);
			} else {
				myMesh.Rotate (0, 0, cp * 200 * Time.deltaTime);
				myArrow.Rotate(0,0,-1*cp*200*Time.deltaTime);
			}
			Vector3 v = transform.position;
			t += Time.deltaTime * 2;
			// The bob has a 0.02-unit amplitude; t gains 2 radians a second, so one bob takes
			// about 3.1 s.
			v.y = fy + (Mathf.Sin (t) * 0.02f);
			transform.position = v;
		}
	}

	public void onReady() {
		transform.position = new Vector3(0, fy, transform.position.z);
		// Kinematic mode stops gravity so that Update alone sets the position.
		rigidbody.isKinematic = true;
		step = 1;
	}

}
