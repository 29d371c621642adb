/*
 * A referee figure that takes a random one of two uniform textures at start and plays named clips
 * in loop or once mode.
 */
using UnityEngine;

public class Creferee : MonoBehaviour {
	public Transform myObj;
	public Texture[] myMat;
	public Transform mBody;

	// Use this for initialization
	void Start () {
		// The integer Range excludes its upper bound, so this picks 0 or 1.
		chageUniform(Random.Range(0,2));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void chageUniform(int num){
		// Sets the texture on the shared material, so other renderers that use it change too.
		mBody.renderer.sharedMaterial.mainTexture = myMat [num];
	}

	public void playAni(string aName, int mode){
		myObj.animation.CrossFade (aName);
		if (mode == 0) {
			myObj.animation.wrapMode = WrapMode.Loop;
		} else if (mode == 1) {
			myObj.animation.wrapMode = WrapMode.Once;
		}
	}

	public void playIdle(){

				myObj.animation.wrapMode = WrapMode.Loop;
				myObj.animation.Play ("idle");
	}
}
