/*
 * Swaps textures on the body renderer: material slot 0 takes a uniform and slot 1 a face, each
 * loaded by number from Resources. Shared materials are edited, so every object using them changes
 * too.
 */
using UnityEngine;

public class myShoulderRotate : MonoBehaviour {
	public Transform myGlove; 
	Cmain main;
	public Transform myBody;

	public void initCatcher (Cmain _main) {
	}
	void Start () {
	}


	public void changeUniform ( int num ){
		Material[] meshMats = myBody.renderer.sharedMaterials;
		Material a = meshMats[0];

		Texture2D t= Resources.Load<Texture2D>("uniform/uni_" + num);
		a.mainTexture = t;
		meshMats[0] = a;
		myBody.renderer.sharedMaterials = meshMats;
	}
	public void changeFace ( int num){
		Material[] meshMats = myBody.renderer.sharedMaterials;
		Material a = meshMats[1];
		Texture2D t= Resources.Load<Texture2D>("face/tface_" + num);
		a.mainTexture = t;
		meshMats[1] = a;
		myBody.renderer.sharedMaterials = meshMats;

	}

}
