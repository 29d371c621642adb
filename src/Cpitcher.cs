/*
 * Drives a pitcher figure that loops an idle clip from the start, can spin about its vertical
 * axis, plays a win or loss clip and swaps its body textures by number.
 */
using UnityEngine;

public class Cpitcher : MonoBehaviour {
	public int uni_id;
	public int ufa_id;
	public Transform myBody;
	public Transform myCap;
	public Cmain main;
	public bool _rot;
	// Use this for initialization
	void Start () {
		uni_id = 0;
		ufa_id = 0;
		_rot = false;
		this.animation.wrapMode = WrapMode.Loop;
		this.animation.Play ("idle");
	}
	
	// Update is called once per frame
	void Update () {
		if (_rot) {
			// Spins at 40 degrees per second for as long as _rot is set.
			this.transform.Rotate(new Vector3(
				0, 40 * Time.deltaTime, 0));
		}
	}

	public bool rot {
		get {
			return _rot;
		}
		set {
			_rot = value;
			if (!_rot) {
				// Turning the spin off snaps the figure back to zero rotation, so it faces its
				// default direction again.
				this.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			}
		}
	}

	public void winLostAni(bool res){
		// A win plays once and rests on its last frame, while a loss keeps looping until another
		// clip replaces it.
		if (res) {
			this.transform.animation.wrapMode = WrapMode.Once;
			this.transform.animation.Play ("win");
		} else {
			this.transform.animation.wrapMode = WrapMode.Loop;
			this.transform.animation.Play ("lost");
		}
	}

	public void changeUniform(int num){
		Material[] myMat = myBody.renderer.sharedMaterials;
		// Slot 0 holds the uniform and slot 1 the face; because these are shared materials, every
		// renderer that uses the same material takes the new texture.
		myMat [0].mainTexture = Resources.Load<Texture2D> ("uniform/uni_" + num);
		myBody.renderer.sharedMaterials = myMat;
	}
	
	public void changeFace(int num){
		Material[] myMat = myBody.renderer.sharedMaterials;
		myMat [1].mainTexture = Resources.Load<Texture2D> ("face/tface_" + num);
		myBody.renderer.sharedMaterials = myMat;
	}

}
