/*
 * Builds and animates a target marker on a uniSWF MovieClip. makeGreen adds a white box and an
 * enlarged green box, then hooks a per-frame handler that steps through states. Step 0 grows the
 * marker in, step 1 pulses it, and step 2, set from outside, expands and fades it until the
 * handler unhooks itself. twincle needs makeGreen first, since it replays the white box.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.utils;
using pumpkin.events;

public class CtargetMC : PumpkinBehaviour {

	MovieClip root;
	MovieClip white;
	public int step;
	float theta;

	public void makeGreen(float _scale) {
		step = 0;
		theta = 0;

		MovieClipBehaviour mcb = gameObject.GetComponent<MovieClipBehaviour>();
		root = mcb.movieClip;

		root.alpha = 0.9f;

		_scale *= 100;

		float _base = 50.0f;

		white = new MovieClip ("horiSWF/greenBox2.swf:w100");
		white.stop ();
		root.addChild (white);
		MovieClip m1 = new MovieClip ("horiSWF/greenBox2.swf:greenBox");
		m1.scaleY = m1.scaleY * 2;
		m1.scaleX = m1.scaleY;
		root.addChild (m1);
		// Example: _scale 0.5 becomes 50, and 50 over the 50 base gives the white box a scale of
		// 1.
		white.scaleY = white.scaleX = _scale / _base;

		root.scaleY = root.scaleX = 0.1f;

		root.addEventListener ("ENTER_FRAME", _onEnterFrame);
	}

	public void _onEnterFrame(CEvent e) {
		MovieClip mc = e.currentTarget as MovieClip;
		if (step == 0) {
			// Each frame adds twice the square, so the scale accelerates from 0.1 to 0.12, then
			// about 0.149, and clamps at 1 once passed.
			mc.scaleY = mc.scaleX = mc.scaleY + Mathf.Pow (mc.scaleY, 2) * 2;
			if (mc.scaleX > 1) {
				mc.scaleY = mc.scaleX = 1;
				step = 1;
			}
		} else if (step == 1) {
			float v = Mathf.Sin (theta);
			mc.scaleY = mc.scaleX = 1 + 0.02f * v;
			mc.alpha = 0.9f + 0.5f*v;

			theta += 0.2f;
		} else if (step == 2) {
			mc.scaleY = mc.scaleX = mc.scaleY * 1.07f;
			mc.alpha = mc.alpha * 0.8f;
			if(mc.alpha<0.1f){
				mc.alpha = 0;
				root.removeEventListener ("ENTER_FRAME", _onEnterFrame);
			}
		}
	}

	public void twincle() {
		white.gotoAndPlay (2);
	}

}
