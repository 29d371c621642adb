/*
 * Wraps a MovieClip as a button that raises mPress with the clip and its id. A press enlarges and
 * tints the clip, plays the button sound and counts frames in userData. After four frames it
 * restores the look and raises mPress, so the handler runs just after the touch. clear detaches
 * the listeners.
 */
using UnityEngine;

using pumpkin.display;
using pumpkin.utils;
using pumpkin.events;

public class CmyInstButton {
	public MovieClip itemBT;
	public int id;
	Vector2 btScale;
	bool isDown;
	public bool noScale;
	private CgameData gConfig;

	public CmyInstButton(MovieClip tMC) {
		noScale = false;
		gConfig = CgameData.instance;
		id = 0;
		itemBT = tMC;
		isDown = false;
		btScale.x = btScale.y = tMC.scaleX;
		itemBT.addEventListener (MouseEvent.CLICK, itemClick);
		itemBT.addEventListener (MouseEvent.MOUSE_DOWN, itemDown);
	}

	public event myHnd mPress;

	void itemClick(CEvent e) {

	}

	void itemDown(CEvent e) {
		MovieClip mc = e.currentTarget as MovieClip;
		// Resetting the count here makes every press wait four frames, even a repeated one.
		mc.userData = 0;
		if (!noScale) {
			mc.scaleY = mc.scaleX = 1.1f;
			mc.colorTransform = new Color (1, 0.8f, 0.7f, 1);
		}
		
		mc.addEventListener (CEvent.ENTER_FRAME, _onEnterFrame);
		gConfig.playBTSound ();
	}

	void _onEnterFrame(CEvent e) {
		MovieClip mc = e.currentTarget as MovieClip;
		int cnt = (int)mc.userData;
		cnt++;
		mc.userData = cnt;
		// The count reaches 4 on the fourth frame after the press, which ends the delay.
		if (cnt > 3) {
			mc.removeEventListener (CEvent.ENTER_FRAME, _onEnterFrame);
			mc.colorTransform = new Color (1, 1, 1, 1);
			mc.scaleY = mc.scaleX = 1;
			// A handler must be attached to mPress before a press reaches this line.
			mPress (itemBT, id);
		}
	}

	void itemUp(CEvent e) {
		if (isDown) {
			isDown = false;
		}
	}

	public void clear() {
		itemBT.removeEventListener (MouseEvent.CLICK, itemClick);
		itemBT.removeEventListener (MouseEvent.MOUSE_DOWN, itemDown);
		itemBT.removeEventListener (MouseEvent.MOUSE_UP, itemUp);
	}
}
