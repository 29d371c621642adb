/*
 * Runs a slot-machine-style baseball mini game on a SWF overlay: each button press swings the
 * batter, throws a decorative ball and spins three reels, with the outcome drawn against
 * cumulative thresholds built by setBA. The spin coroutine turns that outcome into one of four
 * things: an out, a hit that moves runners through calBase and scores runs, a score multiplier, or
 * a gold or cash bonus. It then re-arms the button through initSpin, and after three outs threeOut
 * hands the final score and gold to miniMain. Score, the gop multiplier, bases, outs and gold are
 * shared fields that the dsp and display methods redraw onto tool. gConfig and gameMode (set by
 * modeSet) and probArr (set by setBA) are read by _start and spin, and clear tears down buttons,
 * players, audio and coroutines.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using pumpkin.display;
using pumpkin.text;
using pumpkin.swf;
using pumpkin.events;

public class Cmini : MovieClipOverlayCameraBehaviour {
	/// <summary>
	/// Screen height over the 768-pixel design height; tool is scaled by it, so stage x values are
	/// divided by it to map to screen pixels.
	/// </summary>
	private float biY;
	public MovieClip tool;
	private ArrayList btArr;
	private float bi;
	
	/// <summary>
	/// 0 while a button press is accepted, 1 from the press until the spin coroutine resolves the
	/// outcome.
	/// </summary>
	private int 	state;
	/// <summary>
	/// Spin outcome: 0 out, 1 to 4 single through home run (also the number of bases advanced), 5
	/// doubles gop, 6 bonus prize.
	/// </summary>
	private int 	result;
	private int		outCnt;
	private int		score;
	/// <summary>
	/// Index 0 is first base, 1 second, 2 third; 1 means a runner is on that base.
	/// </summary>
	private int[]	baseArr;
	/// <summary>
	/// Multiplier on runs for display and gold; starts at 1, doubles on result 5 and grows tenfold
	/// once when the cycle completes.
	/// </summary>
	private int		gop;
	
	/// <summary>
	/// Cumulative percentage thresholds in the order home run, triple, double, single, multiplier,
	/// bonus; spin compares a 0 to 100 roll against them in that order.
	/// </summary>
	private float[]		probArr;
		
	public int batGold;
	/// <summary>
	/// Cash bonus base per league, indexed by curLeague, so curLeague has to stay within 0 to 3.
	/// </summary>
	public int[] cashArr = {1,10,50,100};
	
	public Transform hitter_pf;
	public Transform myBall;
	public Transform effect_1;
	public Transform pfSubi;
	
	public Cmain gameMain;
	public CspinMode miniMain;
	
	/// <summary>
	/// One 0/1 flag per hit type, index 0 single through 3 home run, set by upCycling.
	/// </summary>
	private int[] cycle;
	private bool isCycling;
	private Transform tSubi;
	
	/// <summary>
	/// Batter face index, advanced and wrapped back to 0 after 9 by loadPlayer and initSpin.
	/// </summary>
	private int playerNum;
	
	public int miniGold;
	public int gameGold;
	public int curLeague;
	
	public int gameMode; //0: main, 1:mini
	
	public int[] mScores;
	
	public CgameData gConfig;
	
	public CsndManager mSndManager;
	
	public AudioClip s_score;
	public AudioClip s_end;
	public AudioClip s_end2;
	
	/// <summary>
	/// gameMode and gConfig are read by _start, initGame and makeTusu, so this is set before
	/// _start.
	/// </summary>
	public void modeSet(int num) {
		gConfig = CgameData.instance;
		gameMode = num;
	}
	
	private cameraLook myCam;
	
	public Canvas pangCanvas;
	
	private ArrayList mySubi;
		
	public void Start() {		
	}
	
	/// <summary>
	/// Order matters: initData creates the arrays and the starting batter, initGame builds the
	/// overlay that the dsp methods look up by name, and makeTusu creates tSubi, which initSpin
	/// later animates.
	/// </summary>
	public void _start() {
		
		myCam = Camera.main.GetComponent<cameraLook>();
		myCam.step = 0;
		myCam.animation.Stop();
		myCam.setMiniCam();
		
		GameObject tmp = (GameObject)Instantiate(Resources.Load("sndManager"));
		tmp.transform.parent = transform;
		
		mSndManager = (CsndManager)tmp.GetComponent("CsndManager");
		mSndManager.init();
		
		mSndManager.playSnd(mSndManager.s_player);
		
		initData();
		initGame();
		loadPlayer();
		makeTusu();
	}
	
	private float oldAVG;
	/// <summary>
	/// Scales fixed shares (summing to 1) by the average and accumulates them. For num 0.3: 4.5, 6,
	/// 15, 27, 28.5, 30, so 30% of spins hit something and 70% are outs.
	/// </summary>
	public void setBA(float num) {
		float mAVG = 0;
		
		mAVG = num*100;  //BA 수치를 %로
		float[] rProb = {0.15f, 0.05f, 0.3f, 0.4f, 0.05f, 0.05f};
		probArr = new float[6];
		
		float xPercent = 0;
		for(int i=0; i<6; i++) {
			float mPr = mAVG*rProb[i];
			xPercent += mPr;
			probArr[i] = xPercent;
		}
	}
	
	private bool chkSemiCycle(int[] semi) {
		int cnt = 0;
		for(int i=0; i<4; i++) {
			cnt += semi[i];			
		}
		if(cnt == 3) return true;
		
		return false;
	}
	
	/// <summary>
	/// Each flag is 0 or 1, so a sum of 4 means every hit type has been recorded.
	/// </summary>
	private bool chkCycle() {
		int cnt = 0;
		for(int i=0; i<4; i++) {
			cnt += cycle[i];			
		}
		if(cnt == 4) return true;
		return false;
	}
	
	public void test_mode_1() {
		
	}
	
	public void initData() {
		
		// Integer Random.Range excludes the maximum, giving a batter index of 0 to 9.
		playerNum = Random.Range(0, 10);
		gameGold = 0;
		miniGold = 0;
		gop = 1;
		
		outCnt = 0;
		score = 0;
		baseArr = new int[3];
		
		cycle = new int[4];
		isCycling = false;
		
	}
	
	/// <summary>
	/// Resets the per-inning counters and multiplier, redraws every panel and re-arms the button,
	/// which stays hidden after three outs.
	/// </summary>
	public void initInning() {
		miniGold = 0;
		gameGold = 0;
		isCycling = false;
		gop = 1;
		
		outCnt = 0;
		score = 0;
		baseArr = new int[3];
		
		cycle = new int[4];
		
		dspOutCnt();
		dspScore();
		dspBase();
		dspGold();
		dspCycling();
		
		initSpin();
		
		mSndManager.playSnd(mSndManager.s_player);
	}
	
	/// <summary>
	/// Picks one uniform for the pitcher and both fielders from 0 to 15, excluding
	/// gConfig.curUniform.
	/// </summary>
	public void makeTusu() {
		mySubi = new ArrayList();
		int myIndex = 0;
		
		ArrayList rndArr = new ArrayList();
		for(int i=0; i<16; i++) {
			rndArr.Add(i);			
		}
		// rndArr holds i at index i, so removing index curUniform removes that uniform number.
		rndArr.RemoveAt(gConfig.curUniform);
		int rndRan = Random.Range(0, rndArr.Count);
		myIndex = (int)rndArr[rndRan];
		
		tSubi = (Transform) Instantiate(pfSubi);
		Csubi subic = tSubi.GetComponent<Csubi>();
		subic.changeUniform(myIndex);
		subic.enabled = false;
		
		tSubi.animation.wrapMode = WrapMode.Loop;
		tSubi.animation.Play("pichIdle");
		tSubi.position = new Vector3(0, 0, 0);
		tSubi.parent = transform;
		
		mySubi.Add(tSubi);
		
		// Two fielders at x -40 and x 40 turned toward the plate; all three figures go into mySubi
		// so clear can destroy them.
		for(int i=0; i<2; i++) {
			Transform nSubi = (Transform) Instantiate(pfSubi);
			Csubi nsubic = nSubi.GetComponent<Csubi>();
			nsubic.changeUniform(myIndex);
			nsubic.enabled = false;
			
			nSubi.animation.wrapMode = WrapMode.Once;
			nSubi.animation.Play("subi_idle_2");
			
			if(i == 0) nSubi.position = new Vector3(-40, 0, -10);
			else if(i == 1) nSubi.position = new Vector3(40, 0, -10);
			
			nSubi.LookAt(new Vector3(0, 0, 45));
			nSubi.parent = transform;
			mySubi.Add(nSubi);
		}		
	}
	
	public void shotBall() {
		
		
		// Pitch animation only: the ball's own scripts are disabled, so physics alone moves it
		// until it is destroyed after 1.5 seconds.
		tSubi.animation.wrapMode = WrapMode.Once;
		tSubi.animation.Play("pitch0");
		tSubi.LookAt(new Vector3(0, 0, 1));
		
		Vector3 tarPos = new Vector3(0, 2.3f, 43.5f);
		Transform nBall = (Transform) Instantiate(myBall, tarPos, Quaternion.identity);
		nBall.parent = transform;
		nBall.rigidbody.velocity = new Vector3(Random.Range(-10f, 10f), 15f, -50f);
		nBall.gameObject.layer = 11;
		Cball nBallC = (Cball) nBall.GetComponent("Cball");
		nBallC.enabled = false;
		CuiBall nBallUi = (CuiBall) nBall.GetComponent("CuiBall");
		nBallUi.enabled = false;
		
		Destroy(nBall.gameObject, 1.5f);
		
		Transform nEffect = (Transform) Instantiate(effect_1, tarPos, Quaternion.identity);
		nEffect.parent = transform;
		Destroy(nEffect.gameObject, 1.5f);
		
		// The loop keeps playing until playSnd stops this AudioSource; spin does that when the
		// third reel starts.
		playLoop(s_score);
		mSndManager.playSnd(mSndManager.s_hit);
	}
	
	/// <summary>
	/// Same pitch as shotBall, but the ball scripts are destroyed rather than disabled and the
	/// throw is flatter and slower.
	/// </summary>
	IEnumerator buntBall(float wTime) {
		yield return new WaitForSeconds(wTime);
		tSubi.animation.wrapMode = WrapMode.Once;
		tSubi.animation.Play("pitch0");
		tSubi.LookAt(new Vector3(0, 0, 1));
		
		Vector3 tarPos = new Vector3(0, 2.3f, 43.5f);
		Transform bulletObj = (Transform) Instantiate(myBall, tarPos, Quaternion.identity);
		bulletObj.parent = transform;
		bulletObj.rigidbody.velocity = new Vector3(Random.Range(-10f, 10f), 0, -20f);
		bulletObj.gameObject.layer = 11;
		Destroy(bulletObj.GetComponent("Cball"));
		Destroy(bulletObj.GetComponent("CuiBall"));
		Destroy(bulletObj.gameObject, 1.5f);
		
		Transform effect = (Transform) Instantiate(effect_1, tarPos, Quaternion.identity);
		effect.parent = transform;
		Destroy(effect.gameObject, 1.5f);
		mSndManager.playSnd(mSndManager.s_hit);
		mSndManager.playSnd(mSndManager.s_wow);
		
		yield return new WaitForSeconds(1.5f);
		
		// Walks from second down to first so a runner moved to third is not moved again; a runner
		// already on third stays, and the batter adds an out.
		for(int i=1; i>=0; i--) {
			if(baseArr[i] > 0) {
				int tvalue = i+1;
				baseArr[tvalue] = 1;
				baseArr[i] = 0;
			}
		}
		
		displayBase();
			
		outCnt++;
		displayOut(outCnt);
		
		displayResult("bunt");
		
		yield return new WaitForSeconds(1.5f);
		
		initSpin();
		
	}
	
	/// <summary>
	/// Starts or resets the grid and back animations that mark a matching spin.
	/// </summary>
	public void bingo(bool res) {
		
		MovieClip tool_inner = tool.getChildByName<MovieClip>("tools");
				
		MovieClip grid = tool_inner.getChildByName<MovieClip>("line");
		MovieClip back = tool_inner.getChildByName<MovieClip>("back");
		if(res) {
			grid.play();
			grid.visible = true;
			back.play();
		} else {
			grid.stop();
			grid.visible = false;
			back.gotoAndStop(1);
		}
	}
	
	public void initGame() {
		btArr = new ArrayList();
		
		biY = Screen.height / 768f;
		
		tool = new MovieClip("horiSWF/minigame.swf:tool");
		
		tool.scaleY = tool.scaleX = biY;
		tool.x = 0;
		stage.addChild(tool);
		
		// Narrower than about 1.46:1 shrinks every top-level clip slightly; 4:3 gives 1.333, so 1
		// - 0.127*0.1 is about 0.987, clamped to 0.8 to 1.0.
		float xScale = (float)Screen.width/Screen.height;
		if(xScale < 1.46f) {
			xScale = 1.46f - xScale;
			xScale = 1 - xScale*0.1f;
			xScale =  Mathf.Clamp(xScale, 0.8f, 1.0f);
			for(int i=0; i<tool.numChildren; i++) {
				MovieClip mc = tool.getChildAt(i) as MovieClip;
				mc.scaleY = mc.scaleX = xScale;
			}
		}
		
		MovieClip tool_inner = tool.getChildByName<MovieClip>("tools");
		// Half the screen width in stage units centres the reels, because tool itself is scaled by
		// biY.
		tool_inner.x = Screen.width/2.0f/biY;
		
		bingo(false);
		
		MovieClip anis = tool_inner.getChildByName<MovieClip>("anis");
		anis.clipRect = new Rect(0, 3, 397, 184);
		for(int i=0; i<3; i++) {
			MovieClip mc = anis.getChildByName<MovieClip>("ani" + i);
			mc.stop();
		}
		
		
		
		MovieClip mInfo =tool.getChildByName<MovieClip>("info");
		mInfo.x = Screen.width/biY;
		
		
		MovieClip bt =tool.getChildByName<MovieClip>("bt");
		bt.x = Screen.width/2.0f/biY;
		// The button is created with id 0, and btPress treats id 0 as a spin request.
		CmyInstButton mBt = new CmyInstButton(bt);
		mBt.mPress += btPress;
		mBt.id = 0;
		btArr.Add(mBt);
				
		state = 0;
		
		MovieClip pauseBT = tool.getChildByName<MovieClip>("pauseBT");
		MovieClip leftInfo = tool.getChildByName<MovieClip>("leftInfo");
		
		// Mode 1 uses the info panel and league badge in place of the pause button; curLeague+1
		// maps league 0 to the first frame.
		if(gameMode == 1) {
			pauseBT.visible = false;
			scoreOn(false);
			dspOutCnt();
			dspBase();
			dspScore();
			dspCycling();
			
			MovieClip minfo = leftInfo.getChildByName<MovieClip>("mc");
			minfo.gotoAndStop(curLeague+1);
			
			TextField mtf = leftInfo.getChildByName<TextField>("bTxt");
			mtf.text = string.Format("{0:#,###0}", batGold);
		}
		goldLight(false);
		dspGold();
	}
	
	/// <summary>
	/// num is 1 to 4 and becomes a 0-based flag index. The tenfold gop applies only once per inning
	/// because isCycling blocks repeats until initInning clears it.
	/// </summary>
	private void upCycling(int num) {
		num--;
		MovieClip cyclingUI = tool.getChildByName<MovieClip>("cycling");
		
		if(cycle[num] == 0) {
			cycle[num] = 1;
			MovieClip cm = cyclingUI.getChildByName<MovieClip>("cyc" + num);
			cm.gotoAndPlay(3);
		}
		if(!isCycling) {
			if(chkCycle()) {
				isCycling = true;
				gop *= 10;
				MovieClip cTitle = cyclingUI.getChildByName<MovieClip>("title");
				cTitle.play();
				myCam.showColorPaper();
				mSndManager.playSnd(mSndManager.s_fanfare);
			}
		}		
	}
	
	public void dspCycling() {
		MovieClip cyclingUI = tool.getChildByName<MovieClip>("cycling");
		MovieClip cTitle = cyclingUI.getChildByName<MovieClip>("title");
		cTitle.stop();
		
		MovieClip rw = cyclingUI.getChildByName<MovieClip>("reward");
		rw.gotoAndStop(1);
		
		cyclingUI.x = Screen.width/biY;
		
		// Stops each cycle marker on its empty frame while its inner clip shows the matching hit
		// label, frame i+1.
		for(int i=0; i<4; i++) {
			MovieClip cm = cyclingUI.getChildByName<MovieClip>("cyc" + i);
			MovieClip tcm = cm.getChildByName<MovieClip>("tmc");
			cm.gotoAndStop(1);
			tcm.gotoAndStop(i+1);
		}
	}
	
	/// <summary>
	/// Looks up the gameScore clip that makeScoreBoard adds, so that method has to run first.
	/// </summary>
	public void displayPoint(int num) {
		MovieClip mScore = tool.getChildByName<MovieClip>("gameScore");
		TextField txt = mScore.getChildByName<TextField>("txt");
		
		gConfig.totalPoint += num;		
		
		displayScore(num, new Vector2(Screen.width/2f, Screen.height*0.2f));
		txt.text = string.Format("{0:#,###0}", gConfig.totalPoint);
	}
	
	public void makeScoreBoard() {
		MovieClip gb = new MovieClip("horiSWF/gameUI.swf:goldBox");
		gb.name = "gameScore";
		gb.x = Screen.width/biY;
		gb.y = 33;
		tool.addChild(gb);
		
		displayPoint(0);
	}
		
	/// <summary>
	/// Frame 1 is off, 2 is lit and 3 plays the lighting effect; the newest out animates while
	/// earlier ones stay lit, and any count of 3 or more lights all three.
	/// </summary>
	public void displayOut(int a) {
		MovieClip rightInfo = tool.getChildByName<MovieClip>("rightInfo");
		MovieClip o_0 = rightInfo.getChildByName<MovieClip>("o_0");
		MovieClip o_1 = rightInfo.getChildByName<MovieClip>("o_1");
		MovieClip o_2 = rightInfo.getChildByName<MovieClip>("o_2");
		
		if(a == 0) {
			o_0.gotoAndStop(1);
			o_1.gotoAndStop(1);
			o_2.gotoAndStop(1);
		} else if(a == 1) {
			o_0.gotoAndPlay(3);
			o_1.gotoAndStop(1);
			o_2.gotoAndStop(1);
		} else if(a == 2) {
			o_0.gotoAndStop(2);
			o_1.gotoAndPlay(3);
			o_2.gotoAndStop(1);
		} else {
			o_0.gotoAndStop(2);
			o_1.gotoAndStop(2);
			o_2.gotoAndPlay(3);
		}
	}
	
	public void displayTeamScore(int a, int b) {
		
		MovieClip rightInfo = tool.getChildByName<MovieClip>("rightInfo");
		TextField upScore = rightInfo.getChildByName<TextField>("upScore");
		TextField downScore = rightInfo.getChildByName<TextField>("downScore");
		
		upScore.text = a.ToString();
		downScore.text = b.ToString();
	}
	
	public void dspTeamName(string myName, string eName) {
		MovieClip rightInfo = tool.getChildByName<MovieClip>("rightInfo");
		MovieClip nameBoard = new MovieClip("horiSWF/font.swf:temp");
		rightInfo.addChild(nameBoard);
		nameBoard.x = 57;
		nameBoard.y = 2.3f;
		
		TextField myNameTF = nameBoard.getChildByName<TextField>("up");
		TextField eNameTF = nameBoard.getChildByName<TextField>("down");
		
		myNameTF.text = myName;
		eNameTF.text = eName;
		
	}
	
	/// <summary>
	/// A stopped frame 1 means the base is empty; occupied bases play from frame 2.
	/// </summary>
	public void displayBase() {
		MovieClip rightInfo = tool.getChildByName<MovieClip>("rightInfo");
		
		for(int i=0; i<3; i++) {
			MovieClip rm = rightInfo.getChildByName<MovieClip>("ru_" + i);
			
			if(baseArr[i] == 0) {
				rm.gotoAndStop(1);
			} else {
				rm.gotoAndPlay(2);
			}
		}
	}
	
	/// <summary>
	/// Presses during a spin are ignored because state stays 1 until the spin coroutine sets it
	/// back and the button is hidden.
	/// </summary>
	public void btPress(MovieClip tMC, int id) {
		if(id == 0) {
			
			if(state == 0) {
				
				state = 1;
				MovieClip tools = tool.getChildByName<MovieClip>("tools");
				
				MovieClip anis = tools.getChildByName<MovieClip>("anis");
				anis.clipRect = new Rect(0, 3, 397, 184);
				for(int i=0; i<3; i++) {
					MovieClip mc = anis.getChildByName<MovieClip>("ani" + i);
					mc.gotoAndPlay("ani");
				}
				
				// The reels start after 0.2 seconds, alongside the swing and the thrown ball.
				StartCoroutine("spin", 0.2f);

				MovieClip bt =tool.getChildByName<MovieClip>("bt");
				bt.visible = false;
				
				miniMain.cpr.playAni2("swing1", 1);
				
				shotBall();
			}
		} else if(id == 1) {
			tool.mouseEnabled = false;
		}

	}
	
	public void resume() {
		tool.mouseEnabled = true;
	}
	
	public void pinchHitter(int num) {
		
		
	}
	
	/// <summary>
	/// Restores normal game speed along with input.
	/// </summary>
	public void closePop() {

		Time.timeScale = 1.0f;
		tool.mouseEnabled = true;
		
	}
	
	private void playAni(MovieClip ani, int num) {
		ani.gotoAndPlay("to" + num);
	}
	
	/// <summary>
	/// Outcome is chosen before any reel stops, then revealed reel by reel 0.8 seconds apart.
	/// </summary>
	IEnumerator spin(float wTime) {
		float mRand = Random.Range(0f, 100f);
		
		int[] rarr;
		
		// The checks run in cumulative order, so each branch covers only the slice above the
		// previous threshold; a roll of 10 with the 0.3 example lands in the double band, 6 to 15.
		if(mRand < probArr[0]) {
			result = 4;
			
			rarr = new int[] {4,4,4};						
		} else if (mRand < probArr[1]) {
			result = 3;
			
			rarr = new int[] {3,3,3};			
		} else if (mRand < probArr[2]) {
			result = 2;
			
			rarr = new int[] {2,2,2};			
		} else if (mRand < probArr[3]) {
			result = 1;
			
			rarr = new int[] {1,1,1};			
		} else if (mRand < probArr[4]) {
			result = 5;
			
			rarr = new int[] {5,5,5};	
		} else if (mRand < probArr[5]) {
			result = 6;
			
			rarr = new int[] {6,6,6};	
		} else {
			// The first value is drawn from all six and the second is then removed, so the second
			// and third always differ and a miss never shows three equal symbols.
			result = 0;
			
			ArrayList tArr = new ArrayList();
			
			for(int i=0; i<6; i++) {
				tArr.Add(i+1);
			}
			
			int tRan = Random.Range(0, tArr.Count);
			int first = (int)tArr[tRan];
			
			int zRan = Random.Range(0, tArr.Count);
			int second = (int)tArr[zRan];
			tArr.RemoveAt(zRan);
			
			zRan = Random.Range(0, tArr.Count);
			int last = (int)tArr[zRan];
			
			rarr = new int[] {first, second, last};
		}
		
		MovieClip tools = tool.getChildByName<MovieClip>("tools");
		MovieClip anis = tools.getChildByName<MovieClip>("anis");
		
		
		yield return new WaitForSeconds(wTime);
		
		MovieClip ani0 = anis.getChildByName<MovieClip>("ani0");
		playAni(ani0, rarr[0]);
		
		yield return new WaitForSeconds(0.8f);
		mSndManager.playSnd(mSndManager.s_type);
		
		MovieClip ani1 = anis.getChildByName<MovieClip>("ani1");
		playAni(ani1, rarr[1]);
		
		yield return new WaitForSeconds(0.8f);
		mSndManager.playSnd(mSndManager.s_type);
		
		// playSnd stops the AudioSource first, which ends the loop started in shotBall.
		playSnd(s_end);
		
		MovieClip ani2 = anis.getChildByName<MovieClip>("ani2");
		playAni(ani2, rarr[2]);
		
		yield return new WaitForSeconds(0.8f);
		mSndManager.playSnd(mSndManager.s_type);
		
		yield return new WaitForSeconds(0.5f);
		// Presses stay blocked here because the button remains hidden until initSpin.
		state = 0;
		
		if(result == 0) {
			gConfig.miniTasu++;
			outCnt++;
			dspOutCnt();
			displayResult("out");
			
			mSndManager.playSnd(mSndManager.s_out);
			
			// The third out skips initSpin below, leaving the button hidden until replay.
			if(outCnt == 3) {
				StartCoroutine("threeOut", 1.0f);
			}
		} else if (result > 0 && result < 5) {
			gConfig.miniTasu++;
			gConfig.miniHit++;
			
			bingo(true);
			upCycling(result);
			if(result == 1) {
				displayResult("single");
				
				// Integer division: a batGold of 1000 gives 100 per base, so a double adds 200.
				gameGold += batGold/10;
			} else if (result == 2) {
				displayResult("double");
				
				gameGold += 2*batGold/10;
			} else if (result == 3) {
				displayResult("triple");
				
				gameGold += 3*batGold/10;
			} else if (result == 4) {
				displayResult("homerun");
				mSndManager.playSnd(mSndManager.s_homerun);
				
				gameGold += 4*batGold/10;
			}
			
			
			calBase(result);
		
			dspBase();
			dspScore();
			
			mSndManager.playSnd(mSndManager.s_wow2);
			mSndManager.playSnd(mSndManager.s_clear);
			
			StartCoroutine("coGoldAni");
			
		} else if (result == 5) {
			
			bingo(true);
			// The multiplier raises both the shown score and the gold target, since both use
			// score*gop.
			gop *= 2;
			
			dspScore();
			
			mSndManager.playSnd(mSndManager.s_wow2);
			mSndManager.playSnd(mSndManager.s_clear);
			
			scoreOn(true);
			
			StartCoroutine("coGoldAni");
			
		} else if (result == 6) {
			mSndManager.playSnd(mSndManager.s_fanfare);
			
			int iKind = 0; //0 골드, 1 캐시
			int money = 0;
			float Ran = Random.Range(0f, 100f);
			
			// 70% chance of gold, 1 to 3 times batGold (Random.Range(1,4) yields 1, 2 or 3);
			// otherwise cash from cashArr for the current league.
			if(Ran < 70) {
				iKind = 0;
				int iRan = Random.Range(1, 4);
				money = batGold*iRan;
				gameGold += money;
				
				StartCoroutine("coGoldAni");
			} else {
				iKind = 1;
				int iRan = Random.Range(1, 4);
				money = cashArr[curLeague]*iRan;
				gConfig.cash += money;
			}
			
			Canvas mPang = Instantiate(pangCanvas) as Canvas;
			CpangCanvas cPang = mPang.GetComponent<CpangCanvas>();
			cPang.dspResult(iKind, money);
			
			Destroy(mPang.gameObject, 3.0f);
			
		}
		
		// A bonus prize waits two extra seconds so its 3-second popup shows before the next at-bat
		// is armed.
		yield return new WaitForSeconds(1.0f);
		
		if(result == 0 && outCnt == 3) {
			
		} else if (result == 6) {
			yield return new WaitForSeconds(2.0f);
			initSpin();
		} else {
			initSpin();
		}
	}
	
	/// <summary>
	/// Final gold uses the same formula as coGoldAni's target: hit gold plus score*gop*batGold.
	/// </summary>
	IEnumerator threeOut(float wTime) {
		yield return new WaitForSeconds(wTime);
		
		miniMain.makePannel(score*gop, gameGold + score*gop*batGold);
		playSnd(s_end2);
	}
	
	
	
	
	
	private void scoreOn(bool res) {
		
		
		
	}
	
	IEnumerator lighOff(float wTime) {
		yield return new WaitForSeconds(wTime);
		scoreOn(false);
		
	}
		
	
	/// <summary>
	/// Advances the batter face, shows the button and returns batter and pitcher to idle for the
	/// next press.
	/// </summary>
	private void initSpin() {
		bingo(false);
		
		
		miniMain.cpr.changeFace(playerNum);
		playerNum++;
		if(playerNum > 9) playerNum = 0;
		
		MovieClip bt =tool.getChildByName<MovieClip>("bt");
		bt.visible = true;
		
		miniMain.cpr.playAni2("idle0", 0);
		
		tSubi.animation.wrapMode = WrapMode.Loop;
		tSubi.animation.Play("pichIdle");
		tSubi.LookAt(new Vector3(0, 0, 1));
		
		state = 0;
	}
	
	public void replay() {
		initInning();
	}
	
	public void dspScore() {
		MovieClip leftInfo = tool.getChildByName<MovieClip>("leftInfo");
		TextField txt = leftInfo.getChildByName<TextField>("tScore");
		// Runs are always shown multiplied; the x-label appears only once gop reaches 2.
		txt.text = (score*gop).ToString();
		TextField txt_gop = leftInfo.getChildByName<TextField>("tgop");
		if(gop < 2) txt_gop.text = string.Empty;
		else txt_gop.text = "x" + gop.ToString();
	}
	
	public void dspOutCnt() {
		
		// Mode 0 draws outs on the right-hand scoreboard; every other mode uses the info panel
		// with the same frame scheme as displayOut.
		if(gameMode == 0) {
			displayOut(outCnt);
		} else {
			MovieClip info = tool.getChildByName<MovieClip>("info");
				
			
			MovieClip o_0 = info.getChildByName<MovieClip>("out0");
			MovieClip o_1 = info.getChildByName<MovieClip>("out1");
			MovieClip o_2 = info.getChildByName<MovieClip>("out2");
			
			if(outCnt == 0) {
				o_0.gotoAndStop(1);
				o_1.gotoAndStop(1);
				o_2.gotoAndStop(1);
			} else if(outCnt == 1) {
				o_0.gotoAndPlay(3);
				o_1.gotoAndStop(1);
				o_2.gotoAndStop(1);
			} else if(outCnt == 2) {
				o_0.gotoAndStop(2);
				o_1.gotoAndPlay(3);
				o_2.gotoAndStop(1);
			} else {
				o_0.gotoAndStop(2);
				o_1.gotoAndStop(2);
				o_2.gotoAndPlay(3);
			}
		}
	}
	
	public void dspBase() {
		if(gameMode == 0) {
			displayBase();
		} else {
			MovieClip info = tool.getChildByName<MovieClip>("info");
			MovieClip base_label = info.getChildByName<MovieClip>("base");
		
			for(int i=0; i<3; i++) {
				MovieClip bmc = base_label.getChildByName<MovieClip>("ru_" + i);
				if(baseArr[i] == 0) {
					bmc.gotoAndStop(1);
				} else {
					bmc.gotoAndStop(2);
				}
			}
		}
	}
	
	/// <summary>
	/// Same runner logic as calBase, but skips the colour-paper effect in gameMode 2.
	/// </summary>
	public void calBase_test(int num) {
		
		int cScore = 0;
			
		for(int i=2; i>=0; i--) {
			
			if(baseArr[i] > 0) {
				int tmp = i + num;
				if(tmp > 2) {
					cScore ++;
				} else {
					baseArr[tmp] = 1;
				}
				baseArr[i] = 0;
			}
		}
			
		if(num == 4) {
			cScore ++;
		} else {
			baseArr[num-1] = 1;
		}
		
		if(cScore > 0) {
			if(gameMode != 2) {
				myCam.showColorPaper();
			}
			
			score += cScore;
			
			if(gameMode == 0) {
			} else if(gameMode == 1) {
				if(gameMode != 2) {
					scoreOn(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Moves each runner num bases and counts those past third as runs, then places the batter.
	/// Example: runners on second and third with a single (num 1) gives one run, a runner on third
	/// and the batter on first.
	/// </summary>
	public void calBase(int num) {
		int cScore = 0;
			
		// Walking from third downward means a runner is never moved into a base whose own runner
		// has not yet been processed.
		for(int i=2; i>=0; i--) {
			
			if(baseArr[i] > 0) {
				int tmp = i + num;
				if(tmp > 2) {
					cScore ++;
				} else {
					baseArr[tmp] = 1;
				}
				baseArr[i] = 0;
			}
		}
			
		// A home run scores the batter instead of placing him; otherwise num-1 is the batter's
		// base.
		if(num == 4) {
			cScore ++;
		} else {
			baseArr[num-1] = 1;
		}
		
		if(cScore > 0) {
			myCam.showColorPaper();
			score += cScore;
			
			if(gameMode == 0) {
			} else if(gameMode == 1) {
				scoreOn(true);
			}
		}
		
	}
	
	/// <summary>
	/// Counts the displayed gold up to gameGold plus score*gop*batGold in steps every 0.03 seconds.
	/// </summary>
	IEnumerator coGoldAni() {
		int targetGold = gameGold + score*gop*batGold;
		int plusGold = targetGold - miniGold;
				
		if(plusGold > 0) {
			// Both divisions are integer: plusGold 1000 gives 33, rounded down to a step of 30;
			// plusGold 100 gives 3, then 0, raised to the minimum 10.
			int dGold = Mathf.FloorToInt(plusGold / 30);
			
			dGold = Mathf.FloorToInt(Mathf.Floor(dGold/10) * 10);
			if(dGold < 10) {
				dGold = 10;
			}
			goldLight(true);
			while(miniGold < targetGold) {
				miniGold += dGold;
				dspGold();
				yield return new WaitForSeconds(0.03f);
			}
			
			// The last step can overshoot, so the exact target is written back before the light
			// stops.
			miniGold = targetGold;
			dspGold();
			goldLight(false);
			if(gameMode == 1) {
				miniMain.chgGoldBall(plusGold, 1);
			}
		}
	}
	
	public void goldLight(bool res) {
		if(gameMode == 1) {
			MovieClip leftInfo = tool.getChildByName<MovieClip>("leftInfo");
			MovieClip goldAni = leftInfo.getChildByName<MovieClip>("goldAni");
			if(res) {
				goldAni.play();
			} else {
				goldAni.gotoAndStop(1);
			}
		}
	}
		
	public void dspGold() {
		MovieClip leftInfo = tool.getChildByName<MovieClip>("leftInfo");
		TextField txt = leftInfo.getChildByName<TextField>("txt");
		
		// Shows the animated miniGold, not the target, so it lags gameGold while coGoldAni runs.
		txt.text = "+" + string.Format("{0:#,###0}", miniGold);
	}
		
	
	public void displayResult(string flag) {

		MovieClip eff;
		// sysLang 2 selects the Korean result SWF; flag is the frame label to show.
		if(gConfig.sysLang == 2) {
			eff = new MovieClip("horiSWF/result_kor.swf:txtAni");
		} else {
			eff = new MovieClip("horiSWF/result.swf:txtAni");
		}
		
		
		MovieClip txtAni = eff.getChildByName<MovieClip>("txt");
		txtAni.gotoAndStop(flag);
		
		eff.scaleY = eff.scaleX = biY*1.2f;
		eff.x = Screen.width/2.0f;
		eff.y = Screen.height*0.5f;
		stage.addChild(eff);
		eff.play();
		eff.name = "resTxt";
		eff.addEventListener(CEvent.ENTER_FRAME, _onResult);
	}
	
	private void _onResult(CEvent e) {
		MovieClip tmc = e.currentTarget as MovieClip;
		
		// Each result clip removes itself from the stage once it passes frame 35.
		if(tmc.currentFrame >= 35) {
			stage.removeChild(tmc);
		}
	}
	
	public void loadPlayer() {
		
		
		// Loads the first batter, and the index then moves on, so initSpin's first face change
		// shows the next batter.
		miniMain.loadPlayer(playerNum);
		playerNum++;
		if(playerNum > 9) playerNum = 0;
		
	}
	
	public void playLoop(AudioClip sName) {
		
		// With sound effects off the clip is not started.
		if(gConfig.soundEffect == 1) {
			audio.loop = true;
			audio.clip = sName;
			audio.Play();
		}
	}
	
	public void playSnd(AudioClip sName) {
		// Stops whatever this AudioSource is playing even when sound effects are off, which also
		// ends a playLoop clip.
		audio.Stop();
		
		if(gConfig.soundEffect == 1) {
			audio.PlayOneShot(sName);
		}
	}
	
	public void displayScore(int num, Vector2 pos) {
		// Zero or negative amounts show no floating text, though displayPoint still adds them to
		// the total.
		if(num <= 0) return;
		
		MovieClip eff = new MovieClip("horiSWF/gameUI.swf:nScore");
		tool.addChild(eff);
		eff.x = pos.x/biY;
		eff.y = pos.y/biY;
		
		eff.addEventListener("ENTER_FRAME", _onScore);
		
		MovieClip ecore = eff.getChildByName<MovieClip>("mc");
		eff.visible = true;
		TextField txt = ecore.getChildByName<TextField>("txt");
		txt.text = "+" + num.ToString();
	}
	
	
	public void _onScore(CEvent e) {
		MovieClip tmc = e.target as MovieClip;
		
		int cFrame = tmc.currentFrame;
		// Floating score clips remove themselves from tool after frame 30.
		if(cFrame > 30) {
			tool.removeChild(tmc);
		}
	}
		
	/// <summary>
	/// Unsubscribes the buttons, destroys the three players, and stops audio and every running
	/// coroutine before removing the overlay, so no spin step can run against a removed tool.
	/// </summary>
	public void clear() {
		foreach(CmyInstButton cb in btArr) {
			cb.clear();
			cb.mPress -= btPress;
		}
		
		for(int i=0; i<mySubi.Count; i++) {
			Transform tmp = mySubi[i] as Transform;
			Destroy(tmp.gameObject);
		}
		
		audio.Stop();
		StopAllCoroutines();
		stage.removeChild(tool);
	}
}
