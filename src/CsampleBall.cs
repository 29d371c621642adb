using UnityEngine;

/// <summary>
/// A ball that spins about its z axis at 195 degrees a second.
/// </summary>
public class CsampleBall : MonoBehaviour {
	public Material[] myMat;
	public Texture[] myTexture;
	// Use this for initialization
	void Start () {
	
	}

	public void changeMat(int num){
		// This changes the shared material, so every object using it is affected.
		transform.renderer.sharedMaterial.mainTexture = myTexture [num];
	}

	// Update is called once per frame
	void Update () {
		this.transform.Rotate (new Vector3 (0, 0, 195) * Time.deltaTime);
	}
}
