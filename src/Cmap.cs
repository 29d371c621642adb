/*
 * Shows the frame of an attached Flash movie clip for a given index, and reveals and replays its
 * hidden "indi" child clip.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.tween;

public class Cmap : PumpkinBehaviour
{
	private MovieClip root;
	private int state = 0;
	public Cmain main;
	private MovieClip indi;
	void Start()
	{
		MovieClipBehaviour mcb = this.gameObject.GetComponent<MovieClipBehaviour>();
		this.root = mcb.movieClip;
		this.indi = root.getChildByName<MovieClip>("indi");
		this.indi.visible = false;
	}

	public void moveIndi(int num)
	{
		this.indi.visible = true;
		// Frames are 1-based, so index 0 shows frame 1.
		this.root.gotoAndStop(num+1);
		this.indi.gotoAndPlay(1);
	}
		
}
