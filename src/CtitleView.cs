/*
 * Runs the title screen on a uniSWF overlay camera. initLogo shows a clickable logo and requests
 * platform sign-in. Clicking the logo swaps it for the menu built by initUI. initUI wraps the
 * league clips and the bottom-row clips in CmyInstButton and sends every press to btPress with an
 * id. Ids 0 to 3 pick a game mode and leave the menu, and ids 10 to 13 open info, review, gift and
 * settings. Each popup turns mouse and touch off, and waitNTouch turns them back on a moment after
 * it closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pumpkin.utils;
using pumpkin.display;
using pumpkin.events;

public class CtitleView : MovieClipOverlayCameraBehaviour {
	CgameData gData;
	MovieClip mg;
	ArrayList btArr;
	public CsceneController main;
	MovieClip logo;
	float biY;

	void OnGUI () {
	}

	public void initLogo() {
		gData = CgameData.instance;
		// Scale against a 768-pixel-high layout; a 1536-pixel-high screen gives 2.
		biY = Screen.height / 768.0f;
		logo = new MovieClip ("horiSWF/logo.swf:logo");
		logo.scaleX = logo.scaleY = biY;
		logo.x = Screen.width / 2;
		logo.addEventListener (MouseEvent.CLICK, logoClick);
		this.stage.addChild (logo);

		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
			});
		}
	}
	void logoClick(CEvent e) {
		// The listener is removed first so that a second click cannot build the menu twice.
		logo.removeEventListener (MouseEvent.CLICK, logoClick);
		this.stage.removeChild (logo);
		this.initUI ();
	}


	public void initUI() {
		gData = CgameData.instance;

		btArr = new ArrayList ();

		float biY = Screen.height / 768.0f;
		mg = new MovieClip ("horiSWF/main.swf:screen");
		mg.scaleX = mg.scaleY = biY;
		this.stage.addChild (mg);

		MovieClip title = mg.getChildByName<MovieClip> ("title");
		int _lang = gData.sysLang;
		// Language values 1 to 4 pick the matching frame; 0 or anything above 4 falls back to
		// frame 1.
		if (_lang > 0 && _lang < 5) {
			title.gotoAndStop (_lang);
		} else {
			title.gotoAndStop (1);
		}
		// Offsets are divided by biY because mg is already scaled by it, so the title lands at a
		// quarter of the real screen width.
		title.x = Screen.width * 0.25f / biY;

		MovieClip league = mg.getChildByName<MovieClip> ("league");
		for (int i=0; i<4; i++) {
			MovieClip bt = league.getChildByName<MovieClip> ("bt_" + i);
			MovieClip tmc = bt.getChildByName<MovieClip> ("tmc");
			if (_lang > 0 && _lang < 5) {
				tmc.gotoAndStop (_lang);
			} else {
				tmc.gotoAndStop (1);
			}
			CmyInstButton btm = new CmyInstButton (bt);
			btm.mPress += new myHnd (btPress);
			btm.id = i;
			btArr.Add (btm);
		}
		league.x = Screen.width * 0.71f / biY;

		//**soft
		MovieClip soft = mg.getChildByName<MovieClip> ("soft");
		MovieClip sbg = soft.getChildByName<MovieClip> ("softBG");
		// Widened so that, after mg's biY scale is applied, the background spans the whole screen
		// width.
		sbg.scaleX = (Screen.width / sbg.width) / biY;

		int len = 4;
		// Spaces the four items evenly: on a 1000-pixel screen with biY 1 the gap is 200, so the
		// items sit at 200, 400, 600 and 800.
		float gogo = (Screen.width / (len+1)) / biY;

		for (int i=0; i<len; i++) {
			MovieClip item = soft.getChildByName<MovieClip> ("soft" + i);
			item.x = gogo + gogo * i;
			CmyInstButton btm = new CmyInstButton (item);
			btm.mPress += new myHnd (btPress);
			// Bottom-row ids start at 10 so that btPress can tell them from league ids 0 to 3.
			btm.id = 10 + i;
			btArr.Add (btm);
		}
	}

	public void rankClick(int id) {
		Application.LoadLevel ("rankScene");
	}

	/// <summary>
	/// Ids 0 to 2 set a mode and start closeScreen, which starts the game only after the league
	/// animation. Id 3 clears the menu at once and starts the mini game.
	/// </summary>
	void btPress(MovieClip tMC, int id) {
		if (id == -2) {

		} else if (id == 0) {
			gData.gameMode = CgameConstant.MODE_COUNTER;
			StartCoroutine ("closeScreen", 0.4f);
		} else if (id == 1) {
			gData.gameMode = 6;
			StartCoroutine ("closeScreen", 0.4f);
		} else if (id == 2) {
			gData.gameMode = 2;
			StartCoroutine ("closeScreen", 0.4f);
		} else if (id == 3) {
			gData.gameMode = 6;
			this.clear ();
			main.startMini ();
		} else if (id == 10) {//inform
			// Input stays off until this popup's click handler runs waitNTouch.
			enableMouse = false;
			enableTouch = false;
			CpopCanvas mPop = main.makePop (0);
			mPop.setTitle ("INFO");
			mPop.setText (new string[] { "Baseball Kings  ver1.7\n\n2015 MIBEMEX(c)\n\nsupport@studio.example" });
			mPop.setBTText (new string[] { "OK" });
			mPop.onPopClick += (int Type, int _id) => {
				StartCoroutine ("waitNTouch", 0.2f);
				mPop.closePop ();
			};
		} else if (id == 11) {//review
			Application.OpenURL ("market://details?id=com.example.bbkfree");
		} else if (id == 12) {//gift
			enableMouse = false;
			enableTouch = false;
			CpopCanvas mPop = main.makePop (2);
			mPop.setTitle (gData.gameLanguage.gift[0]);
			mPop.setText (new string[] { gData.gameLanguage.gift[1] });
			mPop.setBTText (new string[] { gData.gameLanguage.gift[2] });
			mPop.onPopClick += (int Type, int _id) => {
				// The popup reports -1 to close, 0 and 1 to show and hide the loading overlay, and
				// 2 to grant the gift and show the result.
				if (_id == -1) {
					StartCoroutine ("waitNTouch", 0.2f);
					mPop.closePop ();
				} else if (_id == 0) {
					main.makeLoading ();
				} else if (_id == 1) {
					main.removeLoading ();
				} else if (_id == 2) {
					// Input is locked again for the result popup, and that popup's OK button runs
					// waitNTouch.
					enableMouse = false;
					enableTouch = false;
					main.removeLoading ();
					mPop.closePop ();
					CpopCanvas mPop2 = main.makePop (0);
					mPop2.setTitle ("SUCCESS!!");
					gData.goldBall += gData.gift_items[0];
					gData.cash +=  gData.gift_items[1];
					mPop2.setText (new string[] { "+ GOLD: "+gData.gift_items[0]+"\n\n+ CASH: "+gData.gift_items[1] });
					mPop2.setBTText (new string[]{"OK"});
					mPop2.onPopClick += (int _Type, int __id) => {
						StartCoroutine ("waitNTouch", 0.2f);
						mPop2.closePop ();
					};
				}
			};
		} else if (id == 13) {//reset
			enableMouse = false;
			enableTouch = false;
			CpopCanvas mPop = main.makePop (3);
			mPop.setTitle (gData.gameLanguage.reset[0]);
			// The button image follows soundEffect, where 1 means sound is on.
			mPop.changBtnImg (gData.soundEffect);
			mPop.onPopClick += (int Type, int _id) => {
				if (_id == -1) {
					mPop.closePop ();
					StartCoroutine ("waitNTouch", 0.2f);
				} else if (_id == 0) {
					// Flips soundEffect between 1 and 0, stops or restarts the main loop, then
					// refreshes the button image.
					if (gData.soundEffect == 1) {
						gData.soundEffect = 0;
						main.stopSound ();
					} else {
						gData.soundEffect = 1;
						main.playLoop (main.s_main);
					}
					mPop.changBtnImg (gData.soundEffect);
				}else if (_id == 1) {
					mPop.closePop ();
					makeDeletePop();
				} 
			};
		} else if (id == 14) {
		}
	}

	IEnumerator waitNTouch(float time) {
		yield return new WaitForSeconds (time);
		enableMouse = true;
		enableTouch = true;
	}

	void makeDeletePop() {
		enableMouse = false;
		enableTouch = false;
		CpopCanvas mPop = main.makePop (0);
		mPop.setTitle (gData.gameLanguage.reset[0]);
		mPop.setText (new string[] { gData.gameLanguage.reset[1] });
		mPop.setBTText (new string[] { gData.gameLanguage.reset[2] });
		mPop.onPopClick += (int Type, int _id) => {
			// Only button 0 resets the data; any other result just closes the popup.
			if (_id == 0) {
				gData.dataReset();
			}
			StartCoroutine ("waitNTouch", 0.2f);
			mPop.closePop ();
		};
	}

	void btUp(MovieClip tMC, int id) {
		if (id >= 10) {
		} else {

		}
	}

	void storeClick(int id) {
	}

	/// <summary>
	/// Plays the league clip, then waitNreplay clears the menu and starts the game in the current
	/// league, about 0.9 s after the press in total.
	/// </summary>
	IEnumerator closeScreen(float time) {
		// One mode is picked: no other press is taken while the menu closes.
		enableMouse = false;
		enableTouch = false;
		yield return new WaitForSeconds(time);
		MovieClip league = mg.getChildByName<MovieClip>("league");
		league.play ();
		StartCoroutine ("waitNreplay", 0.5f);
	}

	IEnumerator waitNreplay(float time) {
		yield return new WaitForSeconds (time);
		this.clear ();
		main.changeStadium (gData.curLeague);
		main.startGame ();
	}

	/// <summary>
	/// Unhooks every button before the menu clip leaves the stage, so no press can reach btPress
	/// after that.
	/// </summary>
	void clear() {
		foreach (CmyInstButton tb in btArr) {
			tb.clear ();
			tb.mPress -= new myHnd (btPress);
		}
		this.stage.removeChild (mg);
	}

}
