/*
 * Shows a curve arrow only when the shared curvePower has magnitude 1 or more, freezing the arr
 * clip on a frame chosen from it.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;

//Carrow

public class Carrow : PumpkinBehaviour {
	
	private MovieClip root;
	public Cmain main;
	
	private MovieClip arr;
	
	private void Start() {
		CgameData gConfig = CgameData.instance;
		
		MovieClipBehaviour tBehaviour = gameObject.GetComponent<MovieClipBehaviour>();
		root = tBehaviour.movieClip;
		
		arr = root.getChildByName<MovieClip>("arr");
		
		if(Mathf.Abs(gConfig.curvePower) < 1) {
			arr.stop();
			root.visible = false;
		} else {
			// FloorToInt rounds down, so curvePower 2.7 picks frame 2 and -2.3 picks frame 3.
			int ballNum = (Mathf.Abs(Mathf.FloorToInt(gConfig.curvePower)));
			arr.gotoAndStop(ballNum);
		}
		
		
		
	}
	
}
