/*
 * A target ring that CbatMode tints and rewards by type. setGopImg picks the texture and colour
 * and stores the type. When a collider tagged "ball" enters, the ring hides its plane, spawns a
 * 3-second effect and calls CbatMode with the reward for that type.
 */
using UnityEngine;

public class Ccircle : MonoBehaviour {
	public Transform hEffect;
	public Transform plane;
	public Transform bBox;
	public CbatMode main;
	
	public int type=0;
	public Transform xImg;
	
	public Texture2D[] xTxtures;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void setActive(bool res){
		gameObject.SetActive(res);
		plane.gameObject.SetActive(res);
	}
	
	public void setGopImg( int num ){
		Color tCol;
		if( num == 2){
			// Type 2 is tinted orange-red and every other type blue; the type also indexes
			// xTxtures.
			tCol = new Color(255 / 255f, 50 / 255f, 0/255f,255/255f);
		}else{
			tCol = new Color(71 / 255f, 179 / 255f, 255/255f,255/255f);
		}
		
		Material tMat = xImg.renderer.sharedMaterial;
		tMat.mainTexture = xTxtures[num];
		// Writes to the shared material, so every object using it changes too.
		xImg.renderer.sharedMaterial = tMat;
		
		setColor(xImg, tCol);
		setColor(plane, tCol);
		// The box gets the same hue at 60% opacity.
		tCol.a = 0.6f;
		setColor(bBox, tCol);
		type = num;
	}
	
	void setColor( Transform tObj, Color tCol ){
		Material tMat = tObj.renderer.sharedMaterial;
		tMat.color = tCol;
		tObj.renderer.sharedMaterial = tMat;
	}
	
	void OnTriggerEnter(Collider other){
		GameObject gObj = other.gameObject;
		string tag = gObj.tag;
		if( tag.Equals("ball")){
			plane.gameObject.SetActive(false);
			Transform effect = Instantiate(hEffect) as Transform;
			effect.position = transform.position;
			Destroy( effect.gameObject, 3f);
			// Type 0 adds 2, type 1 adds 3, and any other type calls plusFire.
			if( type == 0){
				main.plusGop( 2f );
			}else if( type == 1){
				main.plusGop( 3f );
			}else{
				main.plusFire();
			}
		}
	}
}
