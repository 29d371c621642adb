/*
 * Runs one baseball match as a Unity MonoBehaviour. It sets up the pitcher, the seven Csubi
 * objects, the batter (cpr/hitter), the Cplayer objects in zuzaArr and the ball, then turns an
 * upward swipe into a pitch trajectory. Timed coroutines decide whether the pitch is swung at,
 * hit, caught or called a ball; throws and outs are resolved, and the game ends in a result panel.
 * Control runs Start → initSystem → newStart or startGame, then loadPlayer → playerMoveDone →
 * initThrow, then the swipe in Update → shotBall → commonShot → catchCheck/swingBat/hitCheck →
 * ballCatch/do_ball or hitBall → onAfterHiting → checkingTurnOff → procEnd → backAndLoadPlayer,
 * and back to loadPlayer. Most shared state sits on the CgameData singleton (tarPos, oriPos,
 * ball/strike/out counts, baseArr) plus mainStats, which routes most branches. Coroutines are
 * started by string name, so StopCoroutine by name and stopAll (which stops every coroutine) can
 * cancel them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Random=UnityEngine.Random;

public class Cmain : MonoBehaviour {
   
    /// <summary>
    /// Point values fed to chgTotalPoint, chgTotalPoint2 and slugerPoint. In counter mode they are
    /// multiplied by (curLeague+1)*expBonus, so SCORE_STRIKE with curLeague 2 and expBonus 1 adds
    /// 300 to gConfig.totalPoint.
    /// </summary>
    public const int SCORE_STRIKE=100;
    public const int SCORE_PERFECT=1000;
    public const int SCORE_FLYOUT=500;
    public const int SCORE_DOUBLEPLAY=3000;
    public const int SCORE_THREEPLAY=5000;
    public const int SCORE_BASEOUT=500;
    public const int SCORE_KOUT=1000;
    /// <summary>
    /// SCORE_WIN is also the base weight that chkThrowPoint and chkRuPoint use to rank throw
    /// targets, so changing it changes fielding choices as well as points.
    /// </summary>
    public const int SCORE_WIN=10000;
    
    /// <summary>
    /// Multiplied by the number of bases the batter took (1 to 3) before slugerPoint applies the
    /// league and expBonus multiplier.
    /// </summary>
    public const int SCORE_ATT_HIT=500;
    public const int SCORE_ATT_SCORE=1000;

    public int minusCnt=-5000;
    
    [HideInInspector] private CmissionCanvas myMission;

    public string myName;
    public string eName;
    
    [HideInInspector]public int curGameCnt; //현재 경기수
    [HideInInspector]public int totalGameCnt; //리그에서 허용하는 최대 경기수
    [HideInInspector]public int curSel;// 현재 선택한 팀 
    /// <summary>
    /// Rows 0-10 hold per-inning runs and row 11 the running total. addScore credits column 1 when
    /// mainStats is 150 and column 0 otherwise, and the score canvases receive the pair as
    /// {scores[11,1], scores[11,0]}.
    /// </summary>
    [HideInInspector]public int[,] scores;//공격일 경우 수비일 경우
    /// <summary>
    /// Grows by every run addScore credits outside mainStats 150.
    /// </summary>
    [HideInInspector]public int eraScore;
    [HideInInspector]public ArrayList teamRank;
    [HideInInspector]public bool isChangePitcher;

    [HideInInspector]public int addScore_res;

    [HideInInspector]public CsndManager mSndManager;
    [HideInInspector]public Ccontainer mContainer;
    [HideInInspector]public CsceneController sceneController;
	[HideInInspector]public CgameData gConfig;
    [HideInInspector]public cameraLook myCam;
    [HideInInspector]public CgameUIView gameUI;
    [HideInInspector]public Csubi myPitcher;
    [HideInInspector]public Transform greenBox;
    [HideInInspector]public Transform frontBall;
    [HideInInspector]public Transform bulletObj;
    [HideInInspector]public Transform hitter;
    [HideInInspector]public Transform myTrail;
    [HideInInspector]public Transform pitcher;
    /// <summary>
    /// Screen position where an accepted touch began; Update measures drag distance from it and
    /// FixedUpdate measures extra drag from it.
    /// </summary>
    [HideInInspector]public Vector2 mDownPos;
    /// <summary>
    /// Time the drag first passed 10% of paxec; commonShot turns Time.time minus this into the
    /// swipe duration that sets ball speed.
    /// </summary>
    [HideInInspector]public float mDownTime;
    [HideInInspector]public Vector3 cenPos;
    /// <summary>
    /// Times greenWidth gives the radius gr around oriPos that swingBat, hitCheckProc and ballCatch
    /// compare against.
    /// </summary>
    [HideInInspector]public float greenBoxScale;
    [HideInInspector]public int hitKind;
    [HideInInspector]public bool swing;
    [HideInInspector]public bool hit;
    [HideInInspector]public float greenWidth=1.24f;
    [HideInInspector]public Cplayer cpr;
    [HideInInspector]public Creferee crfr;
    [HideInInspector]public float dpi;
    [HideInInspector]public float f_height;
    [HideInInspector]public float f_bi;
    [HideInInspector]public float dragRadious;// 볼 선택 가능 배경.비율 수정.
    [HideInInspector]public bool isStart;
    public int hitType;
    [HideInInspector]public ArrayList bulletArr;
    [HideInInspector]public bool isSubi;
    [HideInInspector]public bool isTrail;
    [HideInInspector]public bool isFire;
    [HideInInspector]public int oldElevel;
    [HideInInspector]public bool flying;
    [HideInInspector]public float flyingTime;
    /// <summary>
    /// Drag length already turned into lift by FixedUpdate, so each fixed step only converts the
    /// newly added drag.
    /// </summary>
    float dragDis;
    Ccatcher catchSct;
    [HideInInspector]public bool isReferee;
    [HideInInspector]public int curGoldBall;
    /// <summary>
    /// The g in y = yo + Vy·t − g·t²/2, shared by getShotVelocityAtoB, getTargetY and the
    /// flight-time maths after a hit.
    /// </summary>
    public float myGravity = 9.81f;
    /// <summary>
    /// Radius around oriPos inside which a caught strike counts as perfect and scores
    /// SCORE_PERFECT.
    /// </summary>
    public float tenSize=0.3f;

    /// <summary>
    /// Planned flight time of the pitch in seconds; commonShot sets it to 1 − 0.1·ss, and
    /// FixedUpdate uses ballTime − flyingTime as the time still left to fly.
    /// </summary>
    [HideInInspector]public float ballTime;
    [HideInInspector]public float endTime;
    [HideInInspector]public float ballSpeed;
    [HideInInspector]public int curFace;
    [HideInInspector]public int curUniform;
    [HideInInspector]public int curBall;
    [HideInInspector]public int curGlove;
    [HideInInspector]public int curBat;
    [HideInInspector]public int totalPitch;
    [HideInInspector]public int perPitch;
    [HideInInspector]public int attPoint;
    [HideInInspector]public ArrayList subiArr;

    /// <summary>
    /// Seven rows of x,y,z home positions. locas.Length/3 is 7, so initSubi makes seven Csubi, and
    /// subiArr index i always maps back to row i when subisClear and subisReform reposition them.
    /// </summary>
    private float[,] locas={{-46,0,-10},{-20,0,-36},{46,0,-10},{20,0,-36},{-68,0,-81},{0,0,-115},{68,0,-81}};
    /// <summary>
    /// Four positions filled by initData and read through getRuPos. Index 3 is the one homeCheck
    /// and backBase treat as home.
    /// </summary>
    [HideInInspector]public float[,] baseLoca;
    /// <summary>
    /// Spawn points for makeZuza, read through getRidPos(num+1): row 0 is used for the new Cplayer
    /// that starts at the plate, rows 1-3 for those already on bases 0-2.
    /// </summary>
    [HideInInspector]public float[,] ridLoca;
        
    int tSubiID;
    [HideInInspector]public myShoulderRotate ikCatcher;
    [HideInInspector]public float baseRunTime;
    [HideInInspector]public float baseThrowV;
    [HideInInspector]public float subiSpeed;
    [HideInInspector]public float xSubiDis;
    [HideInInspector]public float subiInterval;
    [HideInInspector]public float subiPowSpeed;
    [HideInInspector]public float zuzaSpeed;
    [HideInInspector]public bool flyBall;
    [HideInInspector]public Ccatcher aniCatcher;
    [HideInInspector]public Transform myEffect;
    [HideInInspector]public Transform myShadow;
	[HideInInspector]public bool isHomeRun;
    [HideInInspector]public CatchInfo catchInfo;
    [HideInInspector]public Transform myRank;
    [HideInInspector]public int comboCnt;
    [HideInInspector]public int hitNum;
    [HideInInspector]public Cmission mission;
    [HideInInspector]public int throwballTarget;
    [HideInInspector]public bool isFaul;
    /// <summary>
    /// Besides the listed values, initData sets -2, preStartBoard sets -1, loadPlayer sets 1 and
    /// afterPannel sets 200. Update, FixedUpdate and onMouseDown ignore touch input entirely while
    /// it is 150.
    /// </summary>
    public int mainStats; //-1 러너터치대기
    // 0 hit대기, 1 팀타자터치대기, 2 팀타자치는중, 3 팀타자딴짓중
    // 150 슬러거 1러너터치대기. 151 슬러거 2러너터치대기.
    [HideInInspector]public float totalY;
    [HideInInspector]public bool zangTa;
    [HideInInspector]public bool isProcEnd;
    [HideInInspector]public Csluger mSluger;
    bool isMakeZuza;
    public bool isError;
    public float errorValue;
    
    /// <summary>
    /// Vertical screen distance in pixels between the projections of frontPos and cenPos; setPaxec
    /// computes it and every drag threshold is a fraction of it, so the swipe feels the same at any
    /// resolution.
    /// </summary>
    public float paxec ;
    private Vector2 sBallPos;
    Vector2 bllVPos;
    bool isDown;
    bool startMove;
    /// <summary>
    /// Outs made on the current ball in play; plusOutCnt reports a double play at 2 and a triple
    /// play at 3, and shotBallData resets it per pitch.
    /// </summary>
    int oneBallOut;

    Vector3 bTar;
    /// <summary>
    /// Ball position at the moment of contact, kept so onAfterHiting and slugHiting can respawn the
    /// ball there.
    /// </summary>
    public Vector3 shoot_Pos;
    /// <summary>
    /// Ball velocity at contact, hPower times the rotated unit direction; the flight-time maths
    /// after a hit reads its y and horizontal parts.
    /// </summary>
    public Vector3 shoot_pow;
    Vector3 ballDown;
    /// <summary>
    /// Horizontal unit direction of the hit, only yawed by xDeg, passed to every Csubi through
    /// chkSubi2.
    /// </summary>
    public Vector3 ballDirection;
	[HideInInspector]public bool isSubiOvier;
	[HideInInspector]public bool stealHome;
    public ArrayList zuzaArr;
    public ArrayList dieArr;
    public float startTime;
    /// <summary>
    /// Runs counted by homeIn while a play is still running; checkingTurnOff moves them into
    /// addScore once no Cplayer is active, and backBase discards them.
    /// </summary>
    int resevedScore;
    public bool isCatch;
    public Cmap myMap;
    bool isScoreBoard;
    [HideInInspector]public int throwNum;
    [HideInInspector]public float changeTime;
    /// <summary>
    /// 0 or 1, passed to the score canvases and the result panel along with the inning.
    /// </summary>
    public int halfValue;
    /// <summary>
    /// Multiplier applied to the whole gold reward in makePannel; taken from price_face column 4 in
    /// counter mode and floored at 1.
    /// </summary>
    public int gop;
    [HideInInspector]public int expBonus;
    /// <summary>
    /// Extra-row runs drawn in closeInning and added to scores row 10 by scoreAni.
    /// </summary>
    public int[] ranScores;
    public bool wildPitch;
    public bool isClosed;
    [HideInInspector]public bool isFlyOut;
    [HideInInspector]public bool isBunt;
    public bool sluger;
    float maxWid;
    /// <summary>
    /// Seconds each Cplayer still needs to reach base 0-3, indexed by its tarRu; 0 means no Cplayer
    /// is still heading there.
    /// </summary>
    public float[] rTimeArr;
    public bool isDeadBall;
    private Canvas mScore;
    /// <summary>
    /// Five gold amounts built by makePannel; their sum plus curGoldBall is multiplied by gop.
    /// </summary>
    public int[] missionArr;
    
    Transform list;

    // Use this for initialization
    public void initData()
    {
        attPoint=0;
        mainStats=-2;
        hitNum=0; 
		isClosed=false;
        
        cenPos=new Vector3(0,2.12f,49);
        isTrail=false;
        isFire=false;
        oldElevel=0;
        curGoldBall=0;
        ballTime=1;
        totalPitch=0;
        isFaul=false;
        // Clears the per-inning pitch count.
        initInningData();
        subiArr=new ArrayList();
        zuzaArr=new ArrayList();
        dieArr = new ArrayList();
        baseLoca=new float[,]
        {{-46,0,0},{0,0,-43},{46,0,0},{0,0,45.5f}};
        ridLoca=new float[,]
        {{-3,0,50},{-43,0,-8},{8,0,-40},{43,0,7}};
        eraScore=0;
        // Resets the out and strikeout counters and the point total kept on CgameData for a new
        // game.
        gConfig.inningPlayer=0;
        gConfig.kkk=0;
        gConfig.totalPoint=0;
        curGameCnt=this.getCurGameCnt();
        // One league is the sum of the first four gameNums entries, times the number of entries.
        // For gameNums {5,5,5,5} that is 20 × 4 = 80.
        totalGameCnt=getLeagueNum()*gConfig.gameNums.Length;
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Counts games already played. It sums the gameNums stages before stage lvl[1], adds
    /// getPlayedNum, then adds lvl[0] whole leagues. Example: gameNums {2,3,4,5} and lvl {1,2} give
    /// 2+3 = 5, plus 1 played = 6, plus 1 × 14 = 20. A stage value above 3 adds nothing from the
    /// chain.
    /// </summary>
    public int getCurGameCnt()
    {
        int tot=0;
        int[] lvl=gConfig.leagueLevel;
        if(lvl[1]==0)
            tot=0;
        else if(lvl[1]==1)
            tot=gConfig.gameNums[0];
        else if(lvl[1]==2)
            tot=gConfig.gameNums[0]+gConfig.gameNums[1];
        else if(lvl[1]==3)
            tot=gConfig.gameNums[0]+gConfig.gameNums[1]+gConfig.gameNums[2];
            
        tot+=gConfig.getPlayedNum();
        tot+=lvl[0]*getLeagueNum();
        return tot;
    }
    int getLeagueNum()
    {
        return gConfig.gameNums[0]+gConfig.gameNums[1]+gConfig.gameNums[2]+gConfig.gameNums[3];
    }
    void initInningData()
    {
        perPitch=0;
    }
    public void playBG()
    {
    }
    public void playBtnSnd()
    {
    }
	
	/// <summary>
	/// gConfig is read before initSystem because the mode test below needs it. Modes 1 and 2 skip
	/// the pre-game board and start play at once.
	/// </summary>
	public virtual void Start () {
        
        gConfig=CgameData.instance;
        
		initSystem();
		if(gConfig.gameMode==1 ||gConfig.gameMode==2)
		{
       		newStart();
		}
		else
		{
			startGame();
		}
        
	}

    /// <summary>
    /// Waits wTime seconds of scaled time, then runs startGame.
    /// </summary>
    IEnumerator quickStart(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        startGame();
    }

    /// <summary>
    /// Dresses the pitcher in the player's items and hides it until play begins, then shows the
    /// board.
    /// </summary>
    public virtual void startGame()
    {
        Debug.Log("preStartBoard");
        myPitcher.changeUniform(gConfig.curUniform);
        myPitcher.changePitcherFace(gConfig.curFace);
        myPitcher.changeGlove(gConfig.curGlove);
        myPitcher.gameObject.SetActive(false);
        sceneController.lightRotate(125f);
        preStartBoard();
    }

    public void clearMap()
    {
        Destroy(myMap.gameObject);
    }

    /// <summary>
    /// Chooses the mission before modeInditData runs, because modeInditData clears bases and outs
    /// for missions 1 and 3. maxSpeed becomes 65 + 5·upSpeed, e.g. upSpeed 2 gives 75.
    /// </summary>
    public void preStartBoard()
    {
        mission.setMission();
        gConfig.maxSpeed=(65+5*gConfig.upSpeed);
        mainStats=-1;

        sceneController.playAudi();
        modeInditData();
        myCam.animation.Stop();
        myCam.animation.Play("closeCam");
        
        // Uniform ids 0-7 index nationalName3 and higher ids wrap into americanName3 with %8, so
        // id 10 reads americanName3[2].
        if(gConfig.curUniform<8)
            myName=gConfig.nationalName3[gConfig.curUniform];
        else
            myName=gConfig.americanName3[gConfig.curUniform%8];
            
        if(gConfig.enemyID<8)
            eName=gConfig.nationalName3[gConfig.enemyID];
        else
            eName=gConfig.americanName3[gConfig.enemyID%8];
        
        gameUI.enabled=true;
        gameUI.initConfig();
        makeMissionPop(0);

        if(gConfig.gameMode==CgameConstant.MODE_COUNTER)
        {
            gameUI.makeScoreBoard(scores,gConfig.inning,0,eName,myName);
            gameUI.boardLight(gConfig.inning,0);
            gameUI.makePressTxt();
            gameUI.makeBlank(-3);
            makeScoreCanvas();
        }
        mSndManager.stopSnd();
        mSndManager.playSnd(mSndManager.s_whistle);
        mSndManager.playSnd(mSndManager.s_wow);
        gConfig.gameCnt++;
        // The result starts as {4,0} until setGameResult replaces it.
        gConfig.gameResult=new int[2]{4,0};
    }
    /// <summary>
    /// The canvas gets the totals as {column 1, column 0} and the names as {myName, eName}, with
    /// 1-based uniform ids.
    /// </summary>
    public void makeScoreCanvas()
    {
        mScore=Instantiate(mContainer.scoreCanvas) as Canvas;
        CscoreCanvas mScoreCanvas=mScore.GetComponent<CscoreCanvas>();
        mScoreCanvas.dspLastScore(gConfig.inning+1,halfValue,new int[2]{scores[11,1],scores[11,0]},
            new string[2]{myName,eName},new int[2]{gConfig.curUniform+1,gConfig.enemyID+1});
    }
    /// <summary>
    /// Destroys every object tagged "pop", not only mScore, so other popups with that tag also
    /// close here.
    /// </summary>
    public void removeScoreCanvas()
    {
        GameObject[] pops = GameObject.FindGameObjectsWithTag("pop");
		for(int i = 0 , n = pops.Length ; i < n ; i ++)
		{
			Destroy(pops[i]);
		}
    }
    public void refreshScoreCanvas()
    {
        if(mScore!=null)
        {
            CscoreCanvas mScoreCanvas=mScore.GetComponent<CscoreCanvas>();
            mScoreCanvas.refreshData(new int[2] {scores[11,1],scores[11,0]});
        }
    }
    /// <summary>
    /// Starts play directly. The first batter is loaded, mainStats is 0 and eLevel restarts at 0
    /// only in the very first game.
    /// </summary>
    public virtual void newStart()
    {
        mainStats=0;
        if(curGameCnt==0) gConfig.eLevel=0;
        gConfig.isSaveServer=false;
        sceneController.lightRotate(37f);
        pitcher.gameObject.SetActive(false);
        myCam.animation.Stop();
        myCam.startCam();
        
        mSndManager.playSnd(mSndManager.s_playball);
        ikCatcher.gameObject.SetActive(true);
        // Needs the camera already placed by startCam, because paxec comes from projecting world
        // points through Camera.main.
        setPaxec();
		gameUI.initUI();
        gameUI.dspHalf(0);
        gameUI.displayBallCnt();
        gameUI.displayInning(8);
        gameUI.displayNextInn();
        gameUI.dspStamina();
        loadPlayer();
        isStart=true;
        int[] lvl=gConfig.leagueLevel;
        // Evaluated as 5 − 0.3·lvl[0] + lvl[1]; lvl {2,1} gives 5.4.
        baseRunTime=5-0.1f*lvl[0]*3+lvl[1];
        gameUI.displayTeamScore(scores[11,0],scores[11,1]);
        gameUI.dspTeamName(eName,myName,gConfig.enemyID,gConfig.curUniform);
        gameUI.dspExp(0,expBonus);
    }
    /// <summary>
    /// Projects cenPos and frontPos to the screen; sBallPos is the ball's screen spot that a touch
    /// must land near, and paxec is their vertical gap.
    /// </summary>
    public void setPaxec()
    {
        Vector3 tp=Camera.main.WorldToScreenPoint(cenPos);
        Vector3 fp=Camera.main.WorldToScreenPoint(frontPos);
        sBallPos=new Vector2(fp.x,fp.y);
        paxec=tp.y-fp.y;
    }
    /// <summary>
    /// Builds the scene objects once. Order matters: the sound manager, container, scene
    /// controller, camera and UI come first. gConfig.initData runs before initData, which reads
    /// gameNums. initData creates subiArr before initSubi fills it, and subiSetSpeed runs after
    /// initSubi so every Csubi gets the speeds.
    /// </summary>
    public virtual void initSystem()
    {
        gConfig=CgameData.instance;
        mission=new Cmission(this);
        comboCnt=0;
        isStart=false;
        GameObject sndm=(GameObject)Instantiate(Resources.Load("sndManager"));
        sndm.transform.parent=this.transform;
        mSndManager=(CsndManager)sndm.GetComponent("CsndManager");
        mSndManager.init();
        
        mContainer=(Ccontainer)GetComponent("Ccontainer");
        GameObject sceneCnt=GameObject.FindGameObjectWithTag("sceneCnt");
        sceneController=sceneCnt.GetComponent<CsceneController>();
        dpi=Screen.dpi;
        myCam=(cameraLook)Camera.main.GetComponent("cameraLook");
        myCam.main=this;
        

        gameUI=(CgameUIView)mContainer.gameView.GetComponent("CgameUIView");
        gameUI.mScenenCnr=sceneController;
        gameUI.main=this;
        gameUI.initGameUI();
        

        crfr=(Creferee)mContainer.referee.GetComponent("Creferee");
        crfr.playAni("idle", 0);
        refereeToBase(3);
        
        // Create Pitcher
        pitcher=(Transform)Instantiate(mContainer.pfSubi);
        baseThrowV=41;
        // Defence upgrades raise both values: upDefense 3 gives speed 5.4 and xSubiDis 2.8.
        subiSpeed=4.5f+gConfig.upDefense*0.3f;
        xSubiDis=2.5f+gConfig.upDefense*0.1f;
        subiPowSpeed=8;
        subiInterval=0.5f;
        int[] lvl=gConfig.leagueLevel;
        
        // Speed given to every Cplayer made by makeZuza; lvl {1,2} gives 11 + 0.3 + 0.3 = 11.6.
        zuzaSpeed=11+lvl[0]*0.3f+lvl[1]*0.15f;
        pitcher.position=new Vector3(0,0,0);
        pitcher.parent=this.transform;
        myPitcher=(Csubi)pitcher.GetComponent("Csubi");
        myPitcher.main=this;
        myPitcher.initPitcher();
        myPitcher.changeUniform(gConfig.curUniform);
        // sID 100 marks this Csubi; throwBall leaves sIDs 100 and 101 out of the 30-unit throw
        // cap.
        myPitcher.sID=100;
        myPitcher.throwInterval=subiInterval;
        myPitcher.subiArea=2f+(gConfig.upDefense*0.02f);
        myPitcher.mRange=18f;
        bulletArr=new ArrayList();
        isReferee=true;
        
        gConfig.initData();
        
        initData();
        modeInditData();
        bulletObj=null;
        
        ikCatcher=mContainer.ikCatcher.GetComponent<myShoulderRotate>();
        ikCatcher.initCatcher(this);
        
        ikCatcher.changeUniform(gConfig.curUniform);
        ikCatcher.changeFace(1);
        IK ik=mContainer.ikCatcher.GetComponent<IK>();
        ik.main=this;
        initSubi();
        aniCatcher=mContainer.aniCatcher.GetComponent<Ccatcher>();
        aniCatcher.main=this;
        aniCatcher.changeUniform(gConfig.curUniform);
        aniCatcher.changeFace(1);
        aniCatcher.gameObject.SetActive(false);
        makeShadow();
        catchInfo=new CatchInfo();
        // The third argument shrinks with defence upgrades: upDefense 2 gives 0.35 − 0.06 = 0.29.
        subiSetSpeed(subiSpeed,xSubiDis,0.35f-gConfig.upDefense*0.03f);
        if(gConfig.gameMode==CgameConstant.MODE_COUNTER)
        {
            // Columns 3 and 4 of the face price row give the point and gold multipliers; values
            // below 1 are raised to 1 so they never zero out points.
            expBonus=gConfig.price_face[gConfig.curFace,3];
            if(expBonus<1) expBonus=1;
            gop=gConfig.price_face[gConfig.curFace,4];
            if(gop<1) gop=1;
        }
        else
        {
            expBonus=1;
            gop=1;
        }

    }
    /// <summary>
    /// Makes a fresh scores table on every call; it runs from both initSystem and preStartBoard.
    /// Counter mode starts at inning index 8 with random earlier scores and base state; other modes
    /// start at inning 0 with empty scores.
    /// </summary>
    public virtual void modeInditData()
    {
        int md=gConfig.gameMode;
        scores=new int[12,2];
        if(md==CgameConstant.MODE_COUNTER)
        {
            gConfig.inning=8;
            halfValue=0;
            // lcScore is 0-4. From the third game on, 20% of games give column 1 one run less
            // (lcScore is raised to at least 1 so it can't go negative) and 20% give it one run
            // more.
            int lcScore=Random.Range(0,5);
            int incNum=0;
            int ran=Random.Range(0,100);
            if(curGameCnt<2)
                incNum=0;
            else
            {
                if(ran<20)
                {
                    incNum=-1;
                    if(lcScore==0) lcScore=1;
                }
                else if(ran<40)
                    incNum=+1;
                else
                    incNum=0;
            }
            
            scores[11,0]=lcScore;
            scores[11,1]=lcScore+incNum;
            int sts=gConfig.inning;
            int lScore=scores[11,0];
            // Splits the total over innings 0-8 at random and stops once nothing is left; whatever
            // is left at index 8 goes there. Example total 3: inning 0 draws 1 (2 left), inning 1
            // draws 2, and the loop stops with 0 left.
            for(int i=0;i<=sts;i++)
            {
                if(i==sts)
                    scores[i,0]=lScore;
                else
                {
                    int inScore=Random.Range(0,lScore+1);
                    scores[i,0]=inScore;
                    lScore-=inScore;
                    if(lScore<=0)
                        break;
                }
                
            }
            lScore=scores[11,1];
            for(int i=0;i<=sts;i++)
            {
                if(i==sts)
                    scores[i,1]=lScore;
                else
                {
                    int inScore=Random.Range(0,lScore+1);
                    scores[i,1]=inScore;
                    lScore-=inScore;
                    if(lScore<=0)
                        break;
                }
                
            }
            if(gConfig.inning==8)
            {
                // Starting outs are 0-2. Each of the first three bases is occupied with chance
                // (300 − 50·i)/1000, that is 30%, 25% and 20%.
                gConfig.outCnt=Random.Range(0,3);
                for(int i=0;i<3;i++)
                {
                    int chk=Random.Range(0,1000);
                    if(chk<300-i*50)
                        gConfig.baseArr[i]=1;
                    else
                        gConfig.baseArr[i]=0;
                }
            }
            if(mission.m_missionNum==1||mission.m_missionNum==3)
            {
                gConfig.baseArr[0]=0;
                gConfig.baseArr[1]=0;
                gConfig.baseArr[2]=0;
                gConfig.outCnt=0;
            }
        }
        else
        {
            gConfig.inning=0;
        }
    }

    /// <summary>
    /// Type 0 restores the player's own look and upgrade-based speeds and refreshes combo and
    /// strikeout displays. Any other type switches to the enemy uniform with league-based speeds:
    /// lvl {1,2} gives speed 4.5, area 2.8 and error 0.28.
    /// </summary>
    public void changeSubiUniform(int type)
    {
        int uni=0;
        if(type==0)
        {
            uni=gConfig.curUniform;
            myPitcher.changePitcherFace(gConfig.curFace);
            myPitcher.changeGlove(gConfig.upDefense);
            subiSetSpeed(subiSpeed,xSubiDis,0.35f-gConfig.upDefense*0.03f);
            gameUI.dspCombo(comboCnt);
            gameUI.dspKKK(gConfig.kkk,false);
            gameUI.removeLine();
        }
        else
        {
            uni=gConfig.enemyID;
            myPitcher.changeFace(Random.Range(0,14));
            myPitcher.changeGlove(0);
            int[] lvl=gConfig.leagueLevel;
            subiSetSpeed(4+lvl[0]*0.3f+lvl[1]*0.1f,2.5f+lvl[0]*0.2f+lvl[1]*0.05f,0.35f-lvl[0]*0.07f);
        }
        // Only subiArr[0] and myPitcher get the texture directly; the two catcher objects change
        // by id.
        Texture2D ut=Resources.Load<Texture2D>("uniform/uni_"+uni);
        Csubi subi=(Csubi)subiArr[0];
        subi.changeUniformByTexture(ut);
        myPitcher.changeUniformByTexture(ut);
        ikCatcher.changeUniform(uni);
        aniCatcher.changeUniform(uni);
    }
    /// <summary>
    /// Creates the seven Csubi at their locas rows, all looping "idle" and inactive. Indices 0-3
    /// get mRange 34 and 4-6 get 60. Only index 0 takes the player's uniform texture here.
    /// </summary>
    public void initSubi()
    {
        Texture2D subiUni=Resources.Load<Texture2D>("uniform/uni_"+gConfig.curUniform);
        for (int i= 0 ; i < locas.Length/3; i ++)
        {
            Transform subi=(Transform)Instantiate(mContainer.pfSubi2);
            subi.animation.wrapMode=WrapMode.Loop;
            subi.animation.Play("idle");
            subi.position=new Vector3(locas[i,0],locas[i,1],locas[i,2]);
            subi.parent=this.transform;
            
            Csubi cs=(Csubi)subi.GetComponent("Csubi");
             cs.main=this;
            cs.sID=i;
            if(i==0) cs.changeUniformByTexture(subiUni);
            cs.subiArea=2f+(gConfig.upDefense*0.05f);
            if(i<=3)
                {
                    cs.mRange=34;
                }
                else
                {
                    cs.mRange=60;
                }
                cs.throwInterval=subiInterval;
                cs.initSubi();
                cs.reset();
           
                
                subiArr.Add(cs);
                cs.gameObject.SetActive(false);
                
        }
    }
    /// <summary>
    /// Applies speed, area and error to every Csubi in subiArr, but only the speed to myPitcher.
    /// </summary>
    public void subiSetSpeed(float _speed,float _area,float _error)
    {
        for(int i=0;i<subiArr.Count;i++)
        {
            Csubi cs=(Csubi)subiArr[i];
            cs.speed=_speed;
            cs.xSubiDis=_area;
            cs.errorValue=_error;
        }
        myPitcher.speed=_speed;
    }
    /// <summary>
    /// Turns every Csubi toward (0,0,50) playing "lost" and parks it at step 100.
    /// </summary>
    public void subisLost()
    {
        for(int i=0;i<subiArr.Count;i++)
        {
            Csubi cs=(Csubi)subiArr[i];
            cs.animation.wrapMode=WrapMode.Loop;
            cs.animation.Play("lost");
            cs.transform.LookAt(new Vector3(0,0,50));
            cs.step=100;
        }
    }
    public void subiUniform(int num)
    {
        for(int i=0;i<subiArr.Count;i++)
        {
            Csubi cs=(Csubi)subiArr[i];
            cs.changeUniform(num);
        }
    }

    /// <summary>
    /// Puts each Csubi back on its locas row, reset and hidden. myPitcher returns to the origin and
    /// stays visible only while mainStats is 150.
    /// </summary>
    public void subisClear()
    {
        for(int i=0;i<subiArr.Count;i++)
        {
            Csubi cs=(Csubi)subiArr[i];
            cs.transform.position=new Vector3(locas[i,0],locas[i,1],locas[i,2]);
            cs.reset();
            cs.step=100;
            cs.gameObject.SetActive(false);
        }
        myPitcher.transform.position=new Vector3(0,0,0);
        if(mainStats!=150)
            myPitcher.gameObject.SetActive(false);
        myPitcher.reset();
    }
    /// <summary>
    /// Like subisClear, but the first three Csubi stay visible playing "subi_idle_2".
    /// </summary>
    public void subisReform()
    {
        for(int i=0;i<subiArr.Count;i++)
        {
            Csubi cs=(Csubi)subiArr[i];
            cs.transform.position=new Vector3(locas[i,0],locas[i,1],locas[i,2]);
            cs.reset();
            cs.step=100;
            cs.animation.wrapMode=WrapMode.Once;
            cs.animation.Play("subi_idle_2");
            if(i<3)
                cs.gameObject.SetActive(true);
            else
                cs.gameObject.SetActive(false);
            
        }
        myPitcher.reset();
        myPitcher.transform.position=new Vector3(0,0,0);
        
    }
    /// <summary>
    /// Toggles pause through Time.timeScale. Cancelling while already paused resumes and restarts
    /// through replay. In mainStats 150 with sMode 0 the back action calls mSluger.tutoEndStart
    /// instead of pausing.
    /// </summary>
    public virtual void onCancel()
    {
        if(Time.timeScale==0)
        {
            Time.timeScale=1;
            sceneController.clearCanvas();
            replay();
        }
        else
        {
            if(mainStats==150&&mSluger.sMode==0)
            {
                sceneController.clearCanvas();
                mSluger.StopAllCoroutines();
                mSluger.tutoEndStart();
                return;
            }
            Time.timeScale=0;
            makePausePop();
        }
    }

	/// <summary>
	/// Skipped while paused or in mainStats 150.
	/// </summary>
	public virtual void onMouseDown()
	{
        if ( Time.timeScale == 0 || mainStats == 150)
            return;
        
		switch(mainStats)
		{
			//match start touch
			case 1:
            // StopCoroutine by name only works because slugStop is always started by name;
            // restarting it with 0.2 s makes a tap shorten the 2.5 s wait loadPlayer set.
            if(sluger)
            {
                StopCoroutine("slugStop");
                StartCoroutine("slugStop",0.2f);
            }
            else
            {
                myCam.startCam();
                cpr.arriveHome();
                
            }
            // Any tap in state 1 moves straight to state 0, so the next tap is read as a throw
            // attempt.
            mainStats=0;
			break;
			
			//throw ball start
			default:
            flying=false;
            // A touch is accepted only within paxec/2 pixels of the ball's screen spot; with paxec
            // 400 that is 200 px. isDown stops a second press from restarting the drag.
            if(frontBall !=null && isDown==false )
            {
                Vector2 dPos=Input.mousePosition;
                
                float dDis=Vector2.Distance(dPos,sBallPos);
                if(dDis< paxec/2)//가운데 기준
                {
                    isDown=true;
                    mDownPos=dPos;
                    // Places the trail at depth 1 in front of the UI camera so it follows the
                    // finger on screen.
                    Vector3 pp=gameUI.camera.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x,Input.mousePosition.y,1));
                    pp.z=1;
                    myTrail=Instantiate(mContainer.trail) as Transform;
                    myTrail.position=pp;
                    isTrail=true;
                    startMove=false;
                }
               
            }
			break;
		}
	}
	/// <summary>
	/// The trail is destroyed with a 0.5 s delay so it remains visible briefly after release.
	/// </summary>
	void onMouseUp() 
	{
        isTrail=false;
        isDown=false;
        if(myTrail != null)
        {
            Destroy(myTrail.gameObject,0.5f);
        }
            
     }
    
    /// <summary>
    /// Reads touch as mouse input. The drag timer starts once the finger passes 10% of paxec. The
    /// pitch fires once it passes 35% with the finger above its start point. With paxec 400: timing
    /// at 40 px, throw at 140 px. Being an else-if, the throw can't fire in the frame that starts
    /// the timer.
    /// </summary>
    void Update()
    {
        if (mainStats == 150)
            return;
        
        if (Input.GetMouseButtonDown(0))
            onMouseDown();
        
        else if (Input.GetMouseButtonUp(0))
            onMouseUp();
        if(bulletObj!=null && isTrail &&myTrail !=null)
        {
            Vector3 pp=gameUI.camera.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x,Input.mousePosition.y,1));
            pp.z=1;
            myTrail.position=pp;
        }
        if (isDown)
        {
            Vector2 dp = Input.mousePosition;
            float dis = Vector2.Distance(dp, mDownPos);
            
            if (dis > paxec*0.1f && startMove == false)
            {
                startMove = true;
                mDownTime = Time.time;
            }
            else if (dis > paxec*0.35f && dp.y>mDownPos.y)
            {
                shotBall((dp-mDownPos),dis);
                isDown=false;
                // Lift in FixedUpdate is measured from the throw threshold, so only drag beyond it
                // adds height.
                dragDis=paxec*0.35f;
            }
        }
        
    }
	public Vector3 frontPos=new Vector3(0,2.4f,0);
	/// <summary>
	/// While the pitch is in its first second and the finger keeps dragging, extra drag becomes
	/// upward force. After 0.1 s the landing height in gConfig.tarPos is re-predicted every step,
	/// so strike and hit checks see the adjusted height.
	/// </summary>
	void FixedUpdate () 
	{
        if (mainStats == 150)
            return;
        
		
        if(flying)
        {
            if(bulletObj!=null)
            {
                flyingTime+=Time.deltaTime;
                if(flyingTime<1 && isTrail && !isFire) // 중력보강
                {
                    Vector2 curPos=Input.mousePosition;
                    float curDis= Vector2.Distance(curPos,mDownPos);
                    float tpower=0;
                    // Only growth beyond the longest drag so far counts, so moving the finger back
                    // never removes lift.
                    if(curDis>dragDis)
                    {
                        tpower=curDis-dragDis;
                        dragDis=curDis;
                    }
                    tpower/=paxec;

                    // Example: 20 px more drag with paxec 400 is 0.05; at a 0.02 s step vy = 5,
                    // and ballTime 0.9 adds 5·0.1·2 = 1, giving 6.
                    float vy=tpower/Time.deltaTime*2;
                    vy+=(1-ballTime)*vy*2;
                    // Total lift per pitch stops once the summed vy reaches 110.
                    if(totalY<110)
                    {
                        totalY+=vy;
                        bulletObj.rigidbody.AddForce(new Vector3(0,vy,0));
                    }
                    
                }
                if(flyingTime>0.1f && isFire==false)
                {
                    // Uses the current vertical speed and the time left (ballTime − flyingTime) in
                    // getTargetY, so tarPos.y becomes the height at the catcher's plane.
                    gConfig.tarPos.y=getTargetY(bulletObj.rigidbody.velocity.y,ballTime-flyingTime,bulletObj.position.y);
                }
             }
        }
        
        //  shadow where the ball is.
        if(bulletObj!=null)
        {
            // The shadow sits under the ball at ground level.
            Vector3 tv=bulletObj.position;
            tv.y=0;
            myShadow.position=tv;
        }
	}
    /// <summary>
    /// Turns the swipe into a pitch. The angle is measured from straight up: an upward swipe gives
    /// 0, clamped to ±70, then divided by 7.5, so x ranges ±9.33. It then plans velocity and timing
    /// and starts the coroutines that judge the pitch.
    /// </summary>
    public void commonShot(Vector2 dir,float rDis)
    {
        gameUI.displayArrow(false);
        float di = Time.time - mDownTime; // 드레그 시간(초)

        float angle = Vector2.Angle(dir, Vector2.right); // 드레그 각도
        angle = (angle - 90) * -1;
        angle=Mathf.Clamp(angle,-70,70);
        
        // Faster swipes throw harder: duration is clamped to 0-0.2 s and ballSpeed = maxSpeed − 5
        // + 10·(0.2 − d)/0.2. maxSpeed 75 and 0.1 s give 75; a 0 s swipe gives 80.
        float duraTime=Mathf.Clamp(di,0,0.2f);
        ballSpeed=(gConfig.maxSpeed-5+10*((0.2f-duraTime)/0.2f));
        float min=65;
        float max=110;

        float ss=(ballSpeed-min)/(max-min);
        // Speed is normalised over 65-110 and shortens the flight. 75 gives ss ≈ 0.222 and
        // ballTime ≈ 0.978.
        ballTime=1-(0.1f*ss);
		
        float elv=ballTime;
        float baseY=0;
        float x=angle/7.5f;
        Vector3 tp=new Vector3(x,baseY,cenPos.z);
        
       // accel is 3.2·curvePower/elv², so curve = 0.5·accel·elv² = 1.6·curvePower whatever the
       // flight time. curvePower 2 shifts the target by 3.2 in x.
       float accel=2*(gConfig.curvePower*1.6f)/Mathf.Pow(elv,2);
        float curve=0.5f * accel * Mathf.Pow(elv, 2);
        float pDis=rDis/paxec;// 드레그 길이

        // swipeSpeed is in paxec lengths per second; dividing by 25 and clamping to 0-2 sets the
        // aim height.
        float swipeSpeed=pDis/di;
        tp.y=(swipeSpeed)/25;
        tp.y=Mathf.Clamp(tp.y,0,2);
        
        // Velocity is solved for the aimed height, then tarPos.y is reset to cenPos.y. FixedUpdate
        // later overwrites it with the predicted height.
        Vector3 velocity = getShotVelocityAtoB(frontPos, tp, elv);
        tp.x+=curve;
        tp.y=cenPos.y;
        
        
        // A fire pitch ignores swipe height and curve: a fixed 0.6 s straight flight at cenPos,
        // shown as 120.
        if(isFire)
        {
            elv=0.6f;
            tp=new Vector3(x,cenPos.y,cenPos.z);
            velocity = getShotVelocityAtoB(frontPos, tp, elv);

            ballSpeed=120;
            mSndManager.stopLoop();
            mSndManager.playSnd(mSndManager.s_fly);
        }
        else
            mSndManager.playSnd(mSndManager.s_throw);
		
        gConfig.tarPos=tp;
        makeBall(velocity,accel);
        flying=true;
        flyingTime=0;
        
        // velocity.z is (cenPos.z − frontPos.z)/elv = 49/elv. At elv 0.978 the ball needs about
        // 0.86 s for 43 units, and the swing is timed 0.33 s earlier.
        float swTime=43/velocity.z;
        float strikeTime=swTime-0.33f;
        
        StartCoroutine("catchCheck",elv);
        // The batter swings and contact is checked only in counter and progress modes; otherwise
        // catchCheck alone decides the pitch.
        if(gConfig.gameMode==CgameConstant.MODE_COUNTER||gConfig.gameMode==(int)eGameMode.GM_PROGRESS)
        {
            StartCoroutine("swingBat",strikeTime);
            //히팅 체크,,
            StartCoroutine("hitCheck",swTime);
        }
		
        
    }

	
    /// <summary>
    /// Per-pitch reset of play flags before a new pitch; makeBall2 repeats most of the same resets.
    /// </summary>
    public void shotBallData()
    {
        totalY=0;
        throwballTarget=-1;
        isScoreBoard=false;
        resevedScore=0;
        isHomeRun=false;
        flyBall=false;
        oneBallOut=0;
        isFaul=false;
        wildPitch=false;
        hitType=0;
        swing=false;
        hit=false;
        isMakeZuza=false;
        gameUI.displayArrow(false);
        gameUI.itemVisible(false);
        zangTa=false;
        isProcEnd=false;
        isError=false;
        isFlyOut=false;
    }
    /// <summary>
    /// Floors stamina at 0 and hides the item button once stamina falls below the fire cost.
    /// </summary>
    public void staminaMinus(int num)
    {
        int stmm=gConfig.stamina;
        stmm-=num;
        if(stmm<0) stmm=0;
        if(stmm<gConfig.fireStamina)
        { 
            gameUI.itemVisible(false);
            
        }
        gConfig.stamina=stmm;
        gameUI.dspStamina();
        
    }
    /// <summary>
    /// Fire pitches cost no stamina; every pitch counts toward both pitch totals.
    /// </summary>
    public virtual void shotBall(Vector2 dir,float rDis) // 공던지기 A 라인
    {
        totalPitch++;
        perPitch++;
        if(isFire==false)
        {
            staminaMinus(1);
        }
        shotBallData();
        commonShot(dir,rDis);
    }
    /// <summary>
    /// Swaps the IK catcher for the animated catcher placed at (−2.12,0,43) facing the origin, or
    /// back; one of the two is always the visible one.
    /// </summary>
    public void dspAniCatcher(bool res)
    {
        aniCatcher.step=0;
        if(res)
        {
            
            aniCatcher.gameObject.SetActive(true);
            aniCatcher.transform.position=new Vector3(-2.12f,0,43);
            aniCatcher.transform.LookAt(new Vector3(0,0,0));
            ikCatcher.gameObject.SetActive(false);
            
        }
        else
        {
            aniCatcher.gameObject.SetActive(false);
            ikCatcher.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Solves a launch velocity that moves from A to B in time t under myGravity: x and z are
    /// constant, Vy = (B.y − A.y + G·t²/2)/t. Example A.y 2.4, B.y 2.12, t 1: Vy = (−0.28 +
    /// 4.905)/1 = 4.625.
    /// </summary>
    public Vector3 getShotVelocityAtoB(Vector3 A,Vector3 B,float t)
    {
        // A start, B target.
        // t time
        Vector3 ss=A;
        Vector3 ee=B;
        float Vx=(ee.x-ss.x)/t;
        float Vz=(ee.z-ss.z)/t;
        float G=myGravity;
        float xo=ss.y;
        float xt=ee.y;
        float Vy=(xt-xo+G*Mathf.Pow(t,2)/2)/t;
        
        return new Vector3(Vx,Vy,Vz);
    }

    /// <summary>
    /// Height after t seconds. With Vy 4.625, yo 2.4 and t 1 it gives 4.625 + 2.4 − 4.905 = 2.12,
    /// matching getShotVelocityAtoB.
    /// </summary>
    public float getTargetY(float Vy,float t,float yo)
    {
        float G=myGravity;
        float ss=Vy*t+yo-G*Mathf.Pow(t,2)/2;
        return ss;
    }
    /// <summary>
    /// After wTime removes the ball's Rigidbody, parks it at a fixed point and sets subis[0] to
    /// idle.
    /// </summary>
    public IEnumerator removeBallRidge(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        Destroy(bulletObj.rigidbody);
        bulletObj.position=new Vector3(-21.6f,3.6f,-1.67f);
        Csubi cs=(Csubi)mContainer.subis[0].GetComponent("Csubi");
        
        cs.animation.Play("idle");
    }
    /// <summary>
    /// Slows the game to 1% speed after wTime.
    /// </summary>
    IEnumerator gStop(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        Time.timeScale=0.01f;
    }
    IEnumerator deadStart(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        cpr.dead();
    }
    IEnumerator blankSwing(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        cpr.playAni("no_swing");
    }
    /// <summary>
    /// True when tarPos lies within gr of oriPos in x and y.
    /// </summary>
    bool chkGreen()
    {
        float dis=Vector2.Distance(new Vector2(gConfig.oriPos.x,gConfig.oriPos.y)
                ,new Vector2(gConfig.tarPos.x,gConfig.tarPos.y));
        float gr=greenWidth*greenBoxScale;
        if(dis<gr)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Runs at strikeTime and decides sw: 0 takes the pitch, 1 swings, 2 means cpr.dead was called.
    /// For a pitch outside the zone, the batter gets cpr.dead when the ball passes his side of
    /// hitter.x (right side for isRight), and swings only within gr otherwise.
    /// </summary>
    IEnumerator swingBat(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        float dis=Vector2.Distance(new Vector2(gConfig.oriPos.x,gConfig.oriPos.y)
                ,new Vector2(gConfig.tarPos.x,gConfig.tarPos.y));
        float gr=greenWidth*greenBoxScale;
        int sw=0;
        bool isStrike=chkStrike();
        if(chkStrike())
        {
            if(dis<gr)
            {
                int ran=Random.Range(0,1000);
                if(ran<6500)
                {
                    sw=1; // 칠수있다!
                }
                    
            }
            else
            {
                sw=1;
            }
        }
        else
        {
            //스윙히트 가능영역
                Vector3 tpos=gConfig.tarPos;
                
                if((cpr.isRight && tpos.x>hitter.position.x)||
                   (cpr.isRight==false && tpos.x<hitter.position.x))
                {
                    cpr.dead();
                    sw=2;
                }
                else if(dis<gr)
                {
                    sw=1;
                }
        }
        // A fire pitch within gr marks swing even if the animation below shows no swing, so
        // ballCatch scores it as a strike.
        if(isFire)
        {
            if(dis<gr)
                swing=true;
        }
        if(sw==1)
        {
            if(dis<gr && isStrike)
            {
                // In-zone pitches within gr are taken with chance 20 + 1.5·upSpeed percent;
                // upSpeed 4 gives 26%.
                float ran=Random.Range(0f,100f);
                float extraNoSwing=20+gConfig.upSpeed*1.5f;
                if(ran<extraNoSwing)
                {
                    cpr.playAni("no_swing");
                    swing=false;
                    sw=0;
                }
            }
            if(sw==1)
            {
                swing=true;
                cpr.swing();
                mSndManager.playSnd(mSndManager.s_swing);
            }
            
        }
        else if(sw==0)
        {
            cpr.playAni("no_swing");
        }
    }

    /// <summary>
    /// ballSpeed mapped onto 65-110 as 0-1; it can exceed 1, e.g. 120 gives about 1.22.
    /// </summary>
    public float getSpeedAdvantage()
    {
        float min=65;
        float max=110;
        
        float ss=(ballSpeed-min)/(max-min);
        return ss;
    }
    /// <summary>
    /// Fires at swTime, when the ball reaches the batter.
    /// </summary>
    IEnumerator hitCheck(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        hitCheckProc();
    }
    /// <summary>
    /// Returns {min, max} launch angle. Power above 47 lowers the ceiling: 50 gives 40 − 2.1 = 37.9
    /// with min 10. Power below 40 raises both: 35 gives min 40 and max 45.
    /// </summary>
    float[] getMinMax(float _pow)
    {
        float ang=40;
        float gab=10;
        if(_pow>47)
        {
            ang=40-(_pow-47)*0.7f;
        }
        else if(_pow<40)
        {
            ang=40+(40-_pow);
            gab=10+(40-_pow)*6;
        }
        return new float[2]{gab,ang};
    }
    /// <summary>
    /// Contact is judged only for a non-fire pitch the batter swung at. Where nothing is hit, the
    /// ball flies on to catchCheck.
    /// </summary>
    void hitCheckProc()
    {
        Vector2 gp=gConfig.tarPos-gConfig.oriPos;
        float dis=gp.magnitude;
        
        if( swing && ! isFire)
        {
            
            float gr=greenWidth*greenBoxScale;
            
            float hPower=0;
            float yDeg;
            float xDeg;//10도씩 
            
            // The horizontal spray is up to 50 + upSpeed degrees, signed opposite to the pitch's x
            // offset from oriPos.
            float adv=gConfig.upSpeed*1;
            if(gp.x>0) 
                xDeg=Random.Range(0,-(50+adv));
            else
                xDeg=Random.Range(0,(50+adv));
            
            int[] lvl=gConfig.leagueLevel;
            if(dis<=gr)
            {
                
                // Pitches within the inner circle, max(0.65·gr, 0.35 + 0.02·upSpeed), are missed
                // completely. Those between it and gr are hit only if in the zone, at 30-54 power.
                float hitGreen=gr*0.65f;
                float greenMM=0.35f+0.02f*gConfig.upSpeed;
                if(hitGreen<greenMM) hitGreen=greenMM;
                if(dis<hitGreen)
                {
                    
                }
                else if(chkStrike())
                {
                    hPower=Random.Range(30f,54f);
                    if(sluger) hPower+=7;
                    hPower-=Random.Range(gConfig.upSpeed/3f,gConfig.upSpeed*1.5f);
                    hPower=Mathf.Clamp(hPower,30,54);
                    float max=15;
                    float min=-10;
                    // A harder hit gets a lower ceiling: hPower 46 gives max 13. A weaker one gets
                    // a higher ceiling and min −5: hPower 34 gives max 36.4.
                    if(hPower>38)
                    {
                        max=18-(hPower-38)*0.625f;
                    }
                    if(hPower<38)
                    {
                        max=20+(38-hPower)*4.1f;
                        min=-5;
                    }
                    
                    yDeg=Random.Range(min,max);
                    hitBall(hPower,xDeg,yDeg);
                    
                }
                
            }
            else
            {
                if(chkStrike())
                {
                    
                    // Outside gr, power grows with the miss distance: cb is at most 1.3·5 = 6.5.
                    // With dis − gr = 0.4, lvl {1,0} and upSpeed 0: 35 + 2 + Range(1,4) +
                    // Range(0,3), clamped to 30-60.
                    float cb=dis-gr;// 그린불에 볼이 닿았으면 cb는 0
                    //힘주기 성공시 cb만큼 파워 최대 +5.
                    cb=Mathf.Min(1.3f,cb)*5;
                    hPower=35+cb+Random.Range((float)lvl[0],4f*lvl[0]+lvl[1]);
                    if(sluger) hPower+=7;
                    hPower+=Random.Range(0f,3f);
                    float hitEff=Random.Range(gConfig.upSpeed,gConfig.upSpeed*2f);
                    hPower-=hitEff;
                    hPower=Mathf.Clamp(hPower,30f,60f);
                    
                    float[] mm=getMinMax(hPower);
                    float min=mm[0];
                    float max=mm[1];
                    yDeg=Random.Range(min,max);
                    hitBall(hPower,xDeg,yDeg);
                }
            }
        }
        
    }

    /// <summary>
    /// Turns a contact into a batted ball. A faster pitch raises the chance that it goes foul or is
    /// not hit at all, and a higher league lowers that chance.
    /// </summary>
    public virtual void hitBall(float hPower,float xDeg,float yDeg) //공 때리기 B라인
    {
        gameUI.displayMPH(ballSpeed);
        bool isFaul=false;
        float wh=Random.Range(0f,100f);
        // The chance is 5 + fy percent, where fy = 30·speedAdvantage − 2·lvl[0] − lvl[1], floored
        // at 0. At 87.5 mph with lvl {1,1} that is 5 + 12 = 17%. Half of those go foul backwards;
        // the other half return with no contact.
        float fy=30*getSpeedAdvantage();
        int[] lvl=gConfig.leagueLevel;
        fy=fy-lvl[0]*2-lvl[1];
        if(fy<0) fy=0;
        if(wh<5+fy)
        {
            wh=Random.Range(0f,100f);
            if(wh<50)
            {
                isFaul=true;
                hPower=20;
                xDeg=Random.Range(-150f,-210f);
                yDeg=Random.Range(15f,30f);
            }
            else
            {
                return;
            }
        }
        
        mSndManager.playSnd(mSndManager.s_hit);
        mSndManager.playSnd(mSndManager.s_wow2);
        gameUI.setWarning(false);
        comboFail();
        stealHome=false;
        StopCoroutine("catchCheck");
		flying=false;
        cpr.removeColider();
        Vector3 drawpos=gConfig.tarPos;
        drawpos.z-=1;
        Transform redbox=(Transform)Instantiate(mContainer.pf_redBox,drawpos,Quaternion.identity);
        redbox.parent=this.transform;
        Destroy(redbox.gameObject,2);
        Vector3 eTarget=gConfig.oriPos;
        eTarget.z-=1;
        Transform eff=(Transform)Instantiate(mContainer.effect_1,drawpos,Quaternion.identity);
        eff.parent=this.transform;
        Destroy(eff.gameObject,1.5f);
        Vector3 velocity=Vector3.zero;
        Vector3 hitPos=bulletObj.position;
        hitPos.y=0;
        // Builds the direction from (0,0,−1) pitched up by yDeg and then yawed by xDeg, scaled by
        // hPower; e.g. yDeg 0, xDeg 0 and hPower 40 give (0,0,−40).
        Vector3 tp=new Vector3(0,0,-1);
        tp=Quaternion.Euler(yDeg,0,0) * tp;
        tp=Quaternion.Euler(0,xDeg,0) * tp;
        ballDirection=new Vector3(0,0,-1);
        ballDirection=Quaternion.Euler( 0,xDeg, 0) * ballDirection;
        ballDirection.Normalize();
        
        tp*=hPower;
        velocity=tp;
        shoot_pow=velocity;
        shoot_Pos=bulletObj.position;
        bulletObj.rigidbody.velocity=velocity;
        bulletObj.gameObject.layer=11;
        Cball cb=(Cball)bulletObj.GetComponent("Cball");
        cb.reSetRot();
        cb.state=2;
        // A foul adds a strike but never the third: strikeCnt stays capped at 2.
        if(isFaul)
        {
            gConfig.strikeCnt++;
            if(gConfig.strikeCnt>2) gConfig.strikeCnt=2;
            gameUI.displayBallCnt();
            this.isFaul=true;
            StartCoroutine("backCam",2f);
            mSndManager.playSnd(mSndManager.s_faul);
            gameUI.displayResult("faul");
            

        }
        else
        {
            StartCoroutine(afterHiting(0.5f));
            
        }
    }
    public IEnumerator afterHiting(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        onAfterHiting();
    }
    /// <summary>
    /// Relaunches the stored contact ball from shoot_Pos with shoot_pow after a physics pause, with
    /// fire and curve cleared. sMode 1 additionally starts onSlugHit.
    /// </summary>
    public virtual void slugHiting(int sMode)
    {
        bulletObj.position=shoot_Pos;
        bulletObj.rigidbody.isKinematic=false;
        bulletObj.rigidbody.velocity=shoot_pow;
        bulletObj.gameObject.layer=11;
        Cball cb=(Cball)bulletObj.GetComponent("Cball");
        cb.setFire(false);
        cb.accel=0;
        cb.state=2;
        cb.isGround=false;
        cb.aura.gameObject.SetActive(false);
        if(isFaul)
        {
            gConfig.strikeCnt++;
            if(gConfig.strikeCnt>2) gConfig.strikeCnt=2;
            gameUI.displayBallCnt();
            
            StartCoroutine("backCam",2f);
            mSndManager.playSnd(mSndManager.s_faul);
            gameUI.displayResult("faul");
            

        }
        else
        {
            if(sMode==0||sMode==2)
            {
                myCam.slugerTrace();
            }
            else if(sMode==1)
            {
                myCam.slugerTrace();
                StartCoroutine("onSlugHit",0.3f);
            }
            
        }
    }
    /// <summary>
    /// Flight timing for a batted ball. MT is time to apex, MH is apex height, and arvTime is
    /// landing time: 2·MT, or the root of the fall equation when launched downward. HT is when the
    /// ball drops back to height 4. Example: vy 19.62, y0 1 give MT 2, MH 20.62, HT ≈ 2 + 1.84 =
    /// 3.84.
    /// </summary>
    public virtual IEnumerator onSlugHit(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        rTimeArr=new float[4];
        startTime=Time.time;
        isCatch=false;
        isSubiOvier=false;
        float G=myGravity;
        float ballS=Mathf.Sqrt(Mathf.Pow(shoot_pow.x,2)+Mathf.Pow(shoot_pow.z,2));
        float MH=Mathf.Pow(shoot_pow.y,2)/(2*G)+shoot_Pos.y;
        float MT=shoot_pow.y/G;
        float arvTime=2*MT;
        if(shoot_pow.y<0)
        {
            float sqrt=Mathf.Sqrt(Mathf.Pow(shoot_pow.y,2)+2*G*shoot_Pos.y);
            arvTime=(shoot_pow.y+sqrt)/G;
        }
        float HT=MT+Mathf.Sqrt((MH-4)/(0.5f*G));
        
        
        for(int i=0;i<subiArr.Count;i++)
        {
            Csubi cs=(Csubi)subiArr[i];
            cs.transform.gameObject.SetActive(true);
            cs.transform.LookAt(bulletObj);
            cs.ballOn(false);
            cs.chkSubi2(shoot_Pos,ballDirection,ballS,arvTime,shoot_pow,HT);
        }
        myPitcher.chkSubi2(shoot_Pos,ballDirection,ballS,arvTime,shoot_pow,HT);
        
        yield return new WaitForSeconds(0.2f);
                
        
        // Index −1 spawns the Cplayer that starts at the plate, then one per occupied base 0-2, so
        // zuzaArr[0] is always the one from the plate.
        for(int i=-1;i<3;i++)
        {
            if(i==-1)
            {
                makeZuza(-1);
            }
                
            else if(gConfig.baseArr[i]>0)
            {
                makeZuza(i);
                
            }
        }
        hitter.gameObject.SetActive(false);
        // With fewer than two outs, a ball still in the air stops every Cplayer except zuzaArr[0].
        if(flyBall && gConfig.outCnt<2)
        {
            stopZuza();
        }
        if(mSluger.sMode==1)
        {
          StartCoroutine("checkingTurnOff",1f);  
        }
    }
    /// <summary>
    /// After an error, Csubi 4-6 other than num stop unless already at SUBI_STEP_HIT.
    /// </summary>
    public void chkError(int num)
    {
        gameUI.displayResult("error");
        mSndManager.playSnd(mSndManager.s_deadAudi);
        isError=true;
        for(int i=4;i<7;i++)
        {
            if(i!=num)
            {
                Csubi subi=(Csubi)subiArr[i];
                if(subi.step!=CgameConstant.SUBI_STEP_HIT)
                subi.step=CgameConstant.SUBI_STEP_FINALSTOP;
            }
        }
    }
    /// <summary>
    /// In mainStats 150 with sMode 0 or 2, the bat resets one second after the ball collides.
    /// </summary>
    public virtual void onBallCollision()
    {
        if(mainStats==150)
        {
            if(mSluger.sMode==0||mSluger.sMode==2)
                StartCoroutine("slugerReset",1f);
        }
    }

    IEnumerator slugerReset(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        mSluger.resetBat();
    }

    /// <summary>
    /// Replaces the struck ball with a fresh instance at the contact point, carrying its ground
    /// flag and velocity. Cplayer objects are spawned before the Csubi read the flight, then the
    /// play is watched by checkingTurnOff.
    /// </summary>
    public virtual void onAfterHiting()
    {
        Cball cb=(Cball)bulletObj.GetComponent("Cball");
        bool isGround=cb.isGround;
        throwNum=0;
        clearBall();
        bulletObj=(Transform)Instantiate(mContainer.myBall,shoot_Pos,Quaternion.identity);
        bulletObj.parent=this.transform;
        bulletArr.Add(bulletObj);
        bulletObj.rigidbody.velocity=shoot_pow;
        bulletObj.gameObject.layer=11;
        Cball cbb=(Cball)bulletObj.GetComponent("Cball");
        cbb.myArrow.gameObject.SetActive(false);
        cbb.arrowOff();
        cbb.accel=0;
        cbb.main=this;
        cbb.state=2;
        cbb.isGround=isGround;
        CuiBall uib=(CuiBall)bulletObj.GetComponent("CuiBall");
        uib.changeMat(gConfig.upSpeed);
        Destroy(bulletObj.GetComponent("CuiBall"));
        if(greenBox!=null)
            Destroy(greenBox.gameObject);
        if(mainStats==150)
        {
            myCam.slugerTrace();
            ikCatcher.gameObject.SetActive(false);
            aniCatcher.gameObject.SetActive(false);
        }
        else
        {
            dspAniCatcher(true);
            myCam.hitAndTrace();
            hitter.gameObject.SetActive(false);
        }
        mContainer.referee.gameObject.SetActive(false);
        rTimeArr=new float[4];
        
        for(int i=-1;i<3;i++)
        {
            if(i==-1)
            {
                makeZuza(-1);
            }
                
            else if(gConfig.baseArr[i]>0)
            {
                makeZuza(i);
                
            }
        }
        startTime=Time.time;
        isCatch=false;
        isSubiOvier=false;
        myPitcher.gameObject.SetActive(true);
        float G=myGravity;
        float ballS=Mathf.Sqrt(Mathf.Pow(shoot_pow.x,2)+Mathf.Pow(shoot_pow.z,2));
        float MH=Mathf.Pow(shoot_pow.y,2)/(2*G)+shoot_Pos.y;
        float MT=shoot_pow.y/G;
        
        // HT is the fall time from apex to ground, so ballTotalTime = 2·MT + (HT − MT) = MT + HT.
        // With MT 2 and MH 20.62, HT ≈ 2.05 and the total is about 4.05 s.
        float HT=Mathf.Sqrt((2*MH)/G);
        float arvTime=HT-MT;
        float ballTotalTime=2*MT+arvTime;
        float jumpTime=MT+Mathf.Sqrt((MH-4)/(0.5f*G));
        
        for(int i=0;i<subiArr.Count;i++)
        {
            Csubi cs=(Csubi)subiArr[i];
            cs.transform.gameObject.SetActive(true);
            cs.transform.LookAt(bulletObj);
            cs.ballOn(false);
            cs.chkSubi2(shoot_Pos,ballDirection,ballS,ballTotalTime,shoot_pow,jumpTime);
        }
        myPitcher.chkSubi2(shoot_Pos,ballDirection,ballS,ballTotalTime,shoot_pow,jumpTime);
        if(flyBall && gConfig.outCnt<2)
        {
            stopZuza();
        }
        StartCoroutine("checkingTurnOff",1f);
    }
    /// <summary>
    /// Highest tarRu among Cplayer still active. &amp;&amp; binds tighter than ||, so a Cplayer in
    /// state 2 counts even if not live, and everyone counts while isScoreBoard is set.
    /// </summary>
    public int getHighTarget()
    {
        int maxR=-1;
        int zCnt=zuzaArr.Count;
        for(int l=0;l<zCnt;l++)
        {
            Cplayer cp=(Cplayer)zuzaArr[l];
            if(cp.isBaseOver==false && cp.live||cp.state==2|| isScoreBoard==true)
            {
                if(cp.tarRu>maxR)maxR=cp.tarRu;
            }
        }
        return maxR;
    }
    /// <summary>
    /// False once the ball has touched ground or been caught.
    /// </summary>
    bool chkFlyBall()
    {
        if(bulletObj != null)
        {
            Cball cb=(Cball)bulletObj.GetComponent("Cball");
            if(cb.isGround||isCatch) return false;
            
        }
        return true;
    }
    /// <summary>
    /// Polls every 0.2 s until no Cplayer is still active (same test as getHighTarget), zuzaArr is
    /// empty, or it is a home run. It then awards reserved runs, unless a fly out happened without
    /// a steal of home. While the score board is shown it waits, because addScore sets isScoreBoard
    /// and removeBoard2 clears it two seconds later.
    /// </summary>
    IEnumerator checkingTurnOff(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        bool res=true;
        while(res)
        {
            int cnt=zuzaArr.Count;
            for(int i=0;i<cnt;i++)
            {
                Cplayer cp=(Cplayer)zuzaArr[i];
                if(cp.isBaseOver==false && cp.live||cp.state==2 || isScoreBoard==true)
                {
                    res=true;
                    break;
                }
                else
                {
                    res=false;
                }
            }
            if(cnt==0) res=false;
            if(isHomeRun) res=false;
            yield return new WaitForSeconds(0.2f);
        }
        if(resevedScore>0 && !isHomeRun)
        {
            if(isFlyOut && !stealHome)
            {}
            else
            {
                isScoreBoard=true;
                addScore_res=resevedScore;
                StartCoroutine("addScore",0f);
                resevedScore=0;
                while(isScoreBoard)
                {
                yield return new WaitForSeconds(0.3f);
                }
            }
        }
        // A home run leaves 2.5 s for the celebration before the play ends.
        if(isHomeRun)
        {
            StartCoroutine("procEnd",2.5f);
        }
        else
        {
            StartCoroutine("procEnd",0.1f);
        }
        
    }
    /// <summary>
    /// Index 0 keeps running; every other Cplayer stops and is set to state 4.
    /// </summary>
    public void stopZuza()
    {
        for(int i=0;i<zuzaArr.Count;i++)
        {
            if(i!=0)
            {
                Cplayer cp=(Cplayer)zuzaArr[i];
                cp.playAni2("run_stop",1);
                cp.state=4;
            }
        }
    }

    /// <summary>
    /// True when another Cplayer (different zuID) already targets base tRu.
    /// </summary>
    public bool isSameTargetRu(int num,int tRu)
    {
        bool res=false;
        for(int i=0;i<zuzaArr.Count;i++)
        {
            Cplayer cc=(Cplayer)zuzaArr[i];
            if(cc.zuID!=num && cc.tarRu==tRu)
                return true;
        }
        return res;

    }
    public virtual void onColusionWall()
    {
        for(int i=0;i<subiArr.Count;i++)
        {
            Csubi cs=(Csubi)subiArr[i];
            if(cs.step==CgameConstant.SUBI_STEP_HIT)
            {
                cs.step=CgameConstant.SUBI_STEP_FINALSTOP;
            }
        }
        if(myPitcher.step==CgameConstant.SUBI_STEP_HIT)
        {
            myPitcher.step=CgameConstant.SUBI_STEP_FINALSTOP;
        }
    }
    /// <summary>
    /// Sends every Cplayer back one base after a catch and cancels reserved runs. The zuzaArr[0]
    /// Cplayer heading to base 0 is marked dead instead. The last Cplayer heading to base 3 keeps
    /// going, as stealHome, when the catch was more than 110 units from home and he is more than 20
    /// from it.
    /// </summary>
    public void backBase(Vector3 sPos)
    {
        stealHome=false;
        resevedScore=0;
        int zCnt=zuzaArr.Count;
        if(zCnt>0)
        {
            Cplayer cpb=(Cplayer)zuzaArr[zCnt-1];
            if(cpb.tarRu==3)
            {
                Vector3 hPos=getRuPos(3);
                float dis=Vector3.Distance(hPos,sPos);
                
                float dis1=Vector3.Distance(hPos,cpb.transform.position);
                if(dis>110&&dis1>20)
                {
                    stealHome=true;
                    cpb.runBase(cpb.tarRu);
                }
            }
            for(int i=0;i<zuzaArr.Count;i++)
            {
                Cplayer cp=(Cplayer)zuzaArr[i];
                if(stealHome && cp.tarRu==3)continue;
                if(cp.tarRu==0 && cp.zuID==0)
                {
                    cp.live=false;
                }
                else
                {
                cp.tarRu--;
                cp.isBack=true;
                
                cp.runBase(cp.tarRu);
                }
            }
        }
    }
    void chkTargetRu(int num)
    {
    }
    /// <summary>
    /// Sends every Cplayer except index 0 on to its current target base.
    /// </summary>
    public void goOnBase()
    {
        for(int i=0;i<zuzaArr.Count;i++)
        {
            if( i !=0)
            {
                Cplayer px=(Cplayer)zuzaArr[i];
                px.runBase(px.tarRu);
            }
        }
    }
    /// <summary>
    /// Once one Csubi catches, every other Csubi goes idle facing (0,0,50) at step −1, except one
    /// at step 7 or covering a base.
    /// </summary>
    public void subiCatch(int num)
    {
        isCatch=true;
        for(int i=0;i<subiArr.Count;i++)
        {
            Csubi cs=(Csubi)subiArr[i];
            if(cs.sID!=num && cs.step!=7 && cs.isBaseCover==false)
            {
               cs.idleAni();
                cs.transform.LookAt(new Vector3(0,0,50));
                cs.step=-1;
                
            }
        }
    }
    /// <summary>
    /// The argument is ignored; every coroutine on this component stops, including ones started by
    /// name elsewhere.
    /// </summary>
    public void stopAll(String str)
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// num indexes the result strings: 0 foul, 1-3 bases, 4 home run. In mainStats 150 with sMode 0
    /// only the bat is reset.
    /// </summary>
    public virtual void hitAndCollision(int num)
    {
        /*
        1=안타
        2=2루타
        3=3루타
        4=홈런
        */
        if(mainStats==150&&mSluger.sMode==0)
        {
            StartCoroutine("slugerReset",1f);
            return;
        }
        
        isSubiOvier=true;
        string[] result=new string[5]{"faul","single","double","triple","homerun"};
        gameUI.displayResult(result[num]);
        if(num==0)//hiting faul
        {
            zuzaClear();
            stopAll("hitAndCollision");
            gConfig.strikeCnt++;
            if(gConfig.strikeCnt>2) gConfig.strikeCnt=2;
            gameUI.displayBallCnt();
            this.isFaul=true;
            StartCoroutine("backCam",2f);
            mSndManager.playSnd(mSndManager.s_faul);
        }
        else
        {
            comboFail();
            // On a 2- or 3-base hit the Cplayer objects move to dieArr with a base limit of their
            // starting base plus num, and calBase(num) settles the bases and runs instead of the
            // live play.
            if(num==2||num==3)// 2루타 3루타 기존 주자 점수상승후 데스 드카프에 대기시킨다.
            {
                zangTa=true;
                comboFail();
                zuzaToDieArr(num); 
                isMakeZuza=false;
                resevedScore=0;
                
                StopCoroutine("checkingTurnOff");
                calBase(num);
                if(mainStats==150)
                {
                    if(num>0)
                        slugerPoint(SCORE_ATT_HIT*num
                                ,new Vector2(Screen.width/2,Screen.height*0.45f));
                    // In mainStats 150, when column 1 leads, the first Cplayer in dieArr advances
                    // one more base if still within its limit and below 4.
                    if(scores[11,1]>scores[11,0]&&dieArr.Count>0)
                    {
                        Cplayer cpr=dieArr[0] as Cplayer;
                        if(cpr.state!=2)
                        {
                            int rt=cpr.tarRu+1;
                            if(rt<4
                                &&rt<=cpr.maxTarRu)
                            {
                                cpr.runBase(rt);
                            }
                        }
                    }
                }
                else
                {
                    hitNum++;
                    gConfig.hitNum+=1;
                }
                mSndManager.playSnd(mSndManager.s_wow2);
                
                
            }
            else if(num==4)// home run set homerun stop...
            {
                // A home run in mainStats 150 counts toward mission 0; outside it the hit totals
                // grow. The camera follows zuzaArr[0] jogging while calBase(4) scores everyone.
                if(mainStats==150)
                {
                    mission.m_homerun++;
                    if(mission.m_missionNum==0)
                        chkMissionAndPop();
                }
                else
                {
                    hitNum++;
                    gConfig.hitNum+=1;
                }
                comboFail();
                subisLost();
                isHomeRun=true;
                mSndManager.playSnd(mSndManager.s_homerun);
                mSndManager.playSnd(mSndManager.s_clear);
                mSndManager.playSnd(mSndManager.s_wow2);
                Destroy(bulletObj.gameObject);
                myCam.showColorPaper();
                Cplayer rmPlayer=zuzaArr[0] as Cplayer;
                myCam.step=13;
                myCam.targetObj=rmPlayer.transform;
                rmPlayer.playAni2("win_jog",0);
                if(rmPlayer.state==3)
                    rmPlayer.runBase(1);
                isMakeZuza=false;
                calBase(4);
                
                
            }
        }
    }
    public void goToBase(Transform targetObj)
    {
        
        myCam.targetObj=targetObj;
        myCam.step=11;
        
    }
    /// <summary>
    /// Each arrival at home adds a reserved run, except on a home run (calBase already counted it)
    /// or after three outs.
    /// </summary>
    public void homeIn(Cplayer _cp)
    {
        if(!isHomeRun&&gConfig.outCnt<3)
        {
        mSndManager.playSnd(mSndManager.s_wow2);
        resevedScore++;
        }
        
    }
    /// <summary>
    /// Most advanced Cplayer not heading to base 3, scanning from the end of zuzaArr; null when
    /// none qualifies.
    /// </summary>
    public Cplayer getTopZuza()
    {
        int maxNum=-1;
        Cplayer zza=null;
        for(int i=(zuzaArr.Count-1);i>=0;i--)
        {
            Cplayer cp=(Cplayer)zuzaArr[i];
            if(cp.tarRu!=3 && cp.tarRu>maxNum)
            {
                maxNum=cp.tarRu;
                zza=cp;
            }
        }
        if(maxNum==-1)return null;
        return zza;
    }
    IEnumerator waitRunningCam(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        baseRunningCam();
    }
    /// <summary>
    /// Points the camera at the last Cplayer in zuzaArr, re-arming the follow only when the target
    /// changes.
    /// </summary>
    public void baseRunningCam()
    {
        int zCnt=zuzaArr.Count;
        if(zCnt>0)
        {
            Cplayer cpb=(Cplayer)zuzaArr[zCnt-1];
            if(myCam.targetObj!=cpb.transform)
            {
                myCam.targetObj=cpb.transform;
                myCam.setBaseRun();
            }
            
        }
    }
    /// <summary>
    /// Ends a play. When runners were spawned, baseArr is rebuilt from who is alive; a runner who
    /// reached home has already scored, so slot 3 is cleared. Only the batter's own result is shown
    /// and counted.
    /// </summary>
    public virtual IEnumerator procEnd(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        isProcEnd=true;
        float waitTime=0;
        if(isMakeZuza==true)
        {
            int zcnt=zuzaArr.Count;
            // baseArr is cleared first, so only a live Cplayer's target base ends up occupied.
            for(int i=0;i<4;i++) gConfig.baseArr[i]=0;
            for(int i=0;i<zcnt;i++)
            {
                Cplayer cp=(Cplayer)zuzaArr[i];
                if(cp.live)
                {
                    gConfig.baseArr[cp.tarRu]=1;
                    if(cp.zuID==0)
                    {
                        comboFail();
                        string[] result=new string[4]{"single","double","triple","homerun"};
                        // No hit is credited to the zuzaArr[0] Cplayer when he only reached base 0
                        // and an out was already made on this ball.
                        if(cp.tarRu==0&&oneBallOut>0)continue;
                        if(mainStats==150)
                        {
                            gConfig.setBatStats(0,0,1,0);                            
                        }
                        else
                        {
                            hitNum++;
                            gConfig.hitNum++;
                        }
                        int tt=cp.tarRu;
                        gameUI.displayResult(result[tt]);
                        waitTime=2;
                        if(mainStats==150)
                            slugerPoint(SCORE_ATT_HIT*(tt+1)
                                ,new Vector2(Screen.width/2,Screen.height*0.45f));
                        mSndManager.playSnd(mSndManager.s_wow2);
                    }
                    
                }
            }
            gConfig.baseArr[3]=0;
            gameUI.displayBase();
            for(int i=0;i<subiArr.Count;i++)
            {
                Csubi css=(Csubi)subiArr[i];
                css.animation.wrapMode=WrapMode.Once;
                css.step=100;
            }
        }
        // The game continues only if it isn't over, isn't closed, isn't already lost and the side
        // isn't out.
        if(gConfig.isGameOver==false && isClosed==false && 
             gConfig.gameResult[0]!=CgameConstant.GAME_RES_LOSTING //루저
            && gConfig.outCnt!=3)
        {
            
            if(isScoreBoard==true)
            {
                gameUI.chkNameAndRemove("bigScore");
                isScoreBoard=false;
            }
            if(mainStats==150)
            {
                if(scores[11,0]<scores[11,1])
                {
                    setGameResult(CgameConstant.GAME_RES_WINNING,0);
                    doGameOver(true);
                    yield return null;
                }
                else
                {
                    StartCoroutine("backAndLoadPlayer",waitTime);
                }
                
            }
            else
            {
            
                // Outside mainStats 150, a deficit of 7 ends the game: column 0 at 9 against
                // column 1 at 2 is a loss.
                if(scores[11,0]>=scores[11,1]+7)
                {
                    setGameResult(CgameConstant.GAME_RES_LOSTING,0);
                    doGameOver(false);
                    yield return null;
                }
                else
                {
                        
                    if(wildPitch)
                        StartCoroutine("backCam",0.7f);
                    else
                        StartCoroutine("backAndLoadPlayer",waitTime);
                }
            }
            
        }
        else
        {
            // Otherwise a game already marked lost ends now; any other reason is treated as three
            // outs.
            if(gConfig.gameResult[0]==CgameConstant.GAME_RES_LOSTING)
            {
                doGameOver(false);
            }
            else
            {
                Debug.Log("error!!!!!!!!!!!!!!!!!!!!!!");
                threeOut();
            }
        }
    }

    /// <summary>
    /// Stops a pending next-batter load, because the board must show first. It credits addScore_res
    /// runs to the column for the current mode, sends Cplayer objects whose target is base 3 into
    /// their jog, then either ends a home run play after 4 s or removes the board after 2 s.
    /// </summary>
    IEnumerator addScore(float wTime)
    {
        StopCoroutine("backAndLoadPlayer");
        yield return new WaitForSeconds(wTime);
        
        
        removeScoreCanvas();
        isScoreBoard=true;
        int res=addScore_res;
        if(mainStats==150)
            {
                scores[gConfig.inning,1]+=res;
                scores[11,1]+=res;
                slugerPoint(SCORE_ATT_SCORE*res,new Vector2(Screen.width/2,Screen.height*0.7f));
                attPoint+=res;
                gConfig.setBatStats(0,0,0,res);
            }
            else
            {
                eraScore+=res;
                gConfig.setStats(new int[6]{0,0,res,0,0,0});
                scores[gConfig.inning,0]+=res;
                scores[11,0]+=res;
            }
        if(res>0)
        {
            
            
            for(int i=0;i<zuzaArr.Count;i++)
            {
                Cplayer _cp=(Cplayer)zuzaArr[i];
                int tarRu=_cp.tarRu;
                
                // Cplayer objects in state 200, 3 or −1 that target base 3 start winJog.
                if(tarRu==3&&(_cp.state==200||_cp.state==3||_cp.state==-1)
                    )
                {
                    _cp.winJog();
                }
                
            }
            for(int i=0;i<dieArr.Count;i++)
            {
                Cplayer _cp=(Cplayer)dieArr[i];
                int tarRu=_cp.tarRu;
                
                if(tarRu==3&&_cp.state==200)
                {
                    _cp.playAni2("win_jog",0);
                }
                
            }
        }
        makeScoreCanvas();
        gameUI.displayTeamScore(scores[11,0],scores[11,1]);
        mSndManager.playSnd(mSndManager.s_clear);
        if(isHomeRun)
            StartCoroutine("procEnd",4f);
        else
        {
            StartCoroutine("removeBoard2",2f);
        }
    }
    /// <summary>
    /// Hides the score board and ends the game if it is already marked lost.
    /// </summary>
    IEnumerator removeBoard(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        isScoreBoard=false;
        
        removeScoreCanvas();
        if(gConfig.gameResult[0]==CgameConstant.GAME_RES_LOSTING)
        {
            doGameOver(false);
        }
    }
    /// <summary>
    /// Same as removeBoard; addScore schedules this one, and clearing isScoreBoard here releases
    /// checkingTurnOff.
    /// </summary>
    IEnumerator removeBoard2(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        isScoreBoard=false;
        removeScoreCanvas();
        if(gConfig.gameResult[0]==CgameConstant.GAME_RES_LOSTING)
        {
            doGameOver(false);
        }
    }
    /// <summary>
    /// Time for the first Cplayer targeting base tID to arrive: distance over its speed while in
    /// state 2 or 4, otherwise 0. A distance of 23.2 at speed 11.6 gives 2 s.
    /// </summary>
    public float getRemainTime(int tID)
    {
        
        float rt=0;
        for(int i=0;i<zuzaArr.Count;i++)
        {
            Cplayer cp=(Cplayer)zuzaArr[i];

            
            if(cp.tarRu==tID)
            {
                float dis;
                if(cp.state==2||cp.state==4)
                    dis=Vector3.Distance(cp.transform.position,getRuPos(tID));
                else
                    dis=0;
                
                rt=dis/cp.speed;
                break;
            }
        }
        return rt;
    }
    /// <summary>
    /// Launches a throw from sPos to base tID at height 3.6. Speed is baseThrowV, or 70% of it
    /// under 25 units. Flight time is distance over speed; with both ends at 3.6, Vy = G·t/2, so a
    /// 41-unit throw takes 1 s with Vy 4.905.
    /// </summary>
    public void throwBall(int sID,Vector3 sPos,int tID,Csubi baseMan)
    {
        Vector3 tPos=getRuPos(tID);
        if(isClosed==true)
            return;
        throwNum++;
        mSndManager.playSnd(mSndManager.s_throw);
        
        if(tID==3)
        {
            tPos=aniCatcher.transform.position;
        }
        
        float speed=baseThrowV;
        float dis=Vector3.Distance(tPos,sPos);
        if(dis<25) speed*=0.7f;
            
        float tt=dis/speed;
        throwballTarget=tID;
        Vector3 startPos=new Vector3(sPos.x,3.6f,sPos.z);//바닥깔림현상 수정.
        Vector3 ball_velocity=getShotVelocityAtoB(startPos,new Vector3(tPos.x,3.6f,tPos.z),tt);
        // Throws by Csubi with sID above 3, except 100 and 101, are capped at 30 units/s.
        if(sID>3)
        {
            if(sID!=100 && sID!=101 && ball_velocity.magnitude>30)
            {
                ball_velocity.Normalize();
                ball_velocity*=30;
            }
        }
        // A throw to base 3 goes to the animated catcher and is resolved by homeCheck; any other
        // base moves baseMan onto it and is resolved by testCatch.
        if(tID==3)
        {
            dspAniCatcher(true);
            aniCatcher.animation.wrapMode=WrapMode.Loop;
            aniCatcher.animation.Play("wait");
            catchInfo.tBase=tID;
            for(int i=0;i<zuzaArr.Count;i++)
            {
                Cplayer czg=(Cplayer)zuzaArr[i];
                if(czg.tarRu==3)
                {
                    catchInfo.targetMan=czg;
                    break;
                }
            }
            StartCoroutine("homeCheck");
        }
        else
        {
            catchInfo.tBase=tID;
            catchInfo.tPos=tPos;
            baseMan.transform.position=tPos;
            
            baseMan.animation.wrapMode=WrapMode.Once;
            baseMan.animation.Play("1ru_0");
            
            baseMan.transform.LookAt(new Vector3(sPos.x,0,sPos.z));
            baseMan.step=100;
            baseMan.onBase=true;
            catchInfo.tSubi=baseMan;
            StartCoroutine("testCatch");
        }
        
        if(bulletObj !=null)
        {
            bulletObj.gameObject.SetActive(true);
            bulletObj.position=startPos;
            bulletObj.rigidbody.velocity=ball_velocity;
            bulletObj.gameObject.layer=11;
            Cball cb=(Cball)bulletObj.GetComponent("Cball");
            cb.accel=0;
            cb.main=this;
            cb.state=3;
        }
        // The camera changes unless a steal of home is running or it is in step 13: sID 0-3 use
        // step 7, others a throw view.
        if(stealHome==false && myCam.step!=13)
        {
            if(sID<4)
                myCam.step=7;
            else
            {
            myCam.setBaseThrow(bulletObj.position,getRuPos(tID));
            }
        }
    }

    /// <summary>
    /// Safe when the Cplayer is already past the base and alive; otherwise he is out.
    /// </summary>
    public void tagOut(Cplayer _cp)
    {
        if(_cp.isBaseOver==true&&_cp.live==true)
        {
            catchInfo.res=false;
            mSndManager.playSnd(mSndManager.s_safe);
            gameUI.displayResult("safe");
            crfr.playAni("safe",1);
        }
        else
        {
            catchInfo.res=true;
            zuzaOut(_cp,false);
        }
    }

    /// <summary>
    /// Checks only the first Cplayer targeting tRu: −1 when none, 0 safe (with the safe call), 1
    /// out.
    /// </summary>
    public int baseOutCheck(int tRu)
    {
        int res=-1;
        for(int i=0;i<zuzaArr.Count;i++)
        {
            Cplayer _cp=(Cplayer)zuzaArr[i];
            if(_cp.tarRu==tRu)
            {
                if(_cp.isBaseOver==true&&_cp.live==true)
                {
                    res=0;
                    catchInfo.res=false;
                }
                else
                {
                    zuzaOut(_cp,false);
                    res=1;
                    catchInfo.res=true;
                }
                break;
            }
        }
        if(res==0)
        {
            mSndManager.playSnd(mSndManager.s_safe);
            gameUI.displayResult("safe");
            crfr.playAni("safe",1);
        }
        
        return res;
    }
    /// <summary>
    /// Moves the Cplayer from zuzaArr to dieArr, adds the out and awards SCORE_FLYOUT at his
    /// position.
    /// </summary>
    public void zuzaOut(Cplayer _cp,bool isStop)
    {
        gameUI.displayResult("out");
        plusOutCnt();
        mSndManager.playSnd(mSndManager.s_out);
        _cp.live=false;
        zuzaArr.Remove(_cp);
        dieArr.Add(_cp);
        chgTotalPoint(SCORE_FLYOUT,_cp.transform.position);
        crfr.playAni("strike",1);
        mSndManager.playSnd(mSndManager.s_wow);
    }
    /// <summary>
    /// Waits until the ball is within 5 units of the catcher on the ground plane. With more than
    /// three Cplayer in zuzaArr the play at home is a force: out check and a throw onward if outs
    /// remain. Otherwise it waits until the targeted Cplayer is within 12 units of home, then tags
    /// after 0.2 s.
    /// </summary>
    IEnumerator homeCheck()
    {
        
        bool res=true;
        while(res)
        {
            if(bulletObj !=null)
            {
                Vector3 bPos=bulletObj.position;
                bPos.y=0;
                float dis=Vector3.Distance(bPos,aniCatcher.transform.position);
                if(dis<5)
                {
                    res=false;
                    bulletObj.gameObject.SetActive(false);
                }
            }
            yield return null;
        }
        
        bool canThrow=false;
        if(zuzaArr.Count>3)
            canThrow=true;
        if(canThrow)
        {
            baseOutCheck(3);
            if(gConfig.outCnt<3)
                aniCatcher.throwBall_base();
            StopCoroutine("homeCheck");
            yield return null;
        }
        bool res2=true;
        Vector3 homePos=getRuPos(3);
        while(res2)
        {
            if(catchInfo.targetMan!=null)
            {
            float dis2=Vector3.Distance(catchInfo.targetMan.transform.position,homePos);
            if(dis2<12)
                res2=false;
            }
            else
                res2=false;
            yield return null;
        }
        aniCatcher.animation.wrapMode=WrapMode.Once;
        aniCatcher.animation.Play("tag");
        StartCoroutine("catchOut",0.2f);
    }
    /// <summary>
    /// Waits until the ball is within 5 units of catchInfo.tPos, hands it to the covering Csubi,
    /// then resolves the catch at once.
    /// </summary>
    IEnumerator testCatch()
    {
        bool res=true;
        while(res)
        {
            if(bulletObj !=null)
            {
                float dis=Vector3.Distance(bulletObj.position,catchInfo.tPos);
                if(dis<5)
                {
                    res=false;
                    bulletObj.gameObject.SetActive(false);
                    catchInfo.tSubi.ballOn(true);
                }
            }
            yield return null;
        }
        StartCoroutine("catchOut",0f);
    }
    /// <summary>
    /// Hides the ball and settles the play unless the game is closed. Base 3 is only checked.
    /// </summary>
    public IEnumerator catchOut(float time)
    {
        yield return new WaitForSeconds(time);
        bulletObj.gameObject.SetActive(false);
        if(isClosed==false)
        {
            mSndManager.playSnd(mSndManager.s_catch2);
            if(catchInfo.tBase==3)
                baseOutCheck(catchInfo.tBase);
            else if(catchInfo.tBase==2)
            {
                // For base 2: if a Cplayer heads to base 1 without going back, it is checked and
                // the ball thrown on; otherwise the Csubi switches to step 300 after the Cplayer
                // heading to base 2.
                bool canThrow=false;
                
                for(int i=0;i<zuzaArr.Count;i++)
                {
                    Cplayer _cp=(Cplayer)zuzaArr[i];
                    if(_cp.tarRu==1&&_cp.isBack==false)
                        canThrow=true;
                    else if(_cp.tarRu==2)
                        catchInfo.targetMan=_cp;
                }
                if(canThrow)
                {
                    baseOutCheck(catchInfo.tBase);
                    if(gConfig.outCnt<3)
                        catchInfo.tSubi.throwBall_base();
                }
                else
                {
                    catchInfo.tSubi.step=300;
                    catchInfo.tSubi.targetMan=catchInfo.targetMan;
                }
            }
            else
            {
                baseOutCheck(catchInfo.tBase);
                catchInfo.tSubi.ballOn(true);
                if(gConfig.outCnt<3)
                    catchInfo.tSubi.throwBall_base();
            }
            
        }
    }
    
    /// <summary>
    /// Marks the ball caught, gives it to subis[0] and clears all balls.
    /// </summary>
    IEnumerator outBall(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        mSndManager.playSnd(mSndManager.s_wow);
        mSndManager.playSnd(mSndManager.s_catch);
        Cball cba=(Cball)bulletObj.GetComponent("Cball");
        cba.catched();
        Csubi cs=(Csubi)mContainer.subis[0].GetComponent("Csubi");
        cs.ballOn(true);
        clearBall();
    }
    /// <summary>
    /// Perfect effect at tarPos; mission.m_exellent counts these.
    /// </summary>
    public virtual void onTenProc()
    {
        mSndManager.playSnd(mSndManager.s_clear);
        Transform ef=(Transform)Instantiate(mContainer.effect_2,gConfig.tarPos,Quaternion.identity);
        ef.parent=this.transform;
        Destroy(ef.gameObject,1.5f);
        gameUI.displayResult("perfect");
        mission.m_exellent++;
    }
    /// <summary>
    /// res is the perfect flag: it only suppresses the plain "strike" text, since onTenProc already
    /// showed "perfect".
    /// </summary>
    public virtual void onStrike(bool res)
    {
        gConfig.strikeCnt++;
        greenBox.gameObject.SetActive(true);
        
        CtargetMC mg=greenBox.GetComponent<CtargetMC>();
        mg.step=2;
        // A third strike awards SCORE_DOUBLEPLAY when the combo is above 1, otherwise
        // SCORE_PERFECT, resets the count and records the out.
        if(gConfig.strikeCnt>2)
        {
            if(sluger)
            {
                mission.m_sluggerSO++;
            }
            if(gConfig.ballCnt==3)
            {
                mission.m_fullSO++;
            }
            mSndManager.playSnd(mSndManager.s_wow2);
            
            gConfig.kkk++;
            gameUI.dspKKK(gConfig.kkk,true);
            if(comboCnt>1)
            {
                chgTotalPoint2(SCORE_DOUBLEPLAY,new Vector2(Screen.width/2,Screen.height*0.1f));
            }
            else
            {
                chgTotalPoint2(SCORE_PERFECT,new Vector2(Screen.width/2,Screen.height*0.1f));
            }
            gameUI.displayResult("sout");
            gameUI.displayBallCnt();
            gConfig.strikeCnt=0;
            gConfig.ballCnt=0;
            mSndManager.playStrike(3);
            onStrikeOut();
        }
        else
        {
            if(gConfig.strikeCnt==2)
            {
                mSndManager.playStrike(2);
            }
            else
            {
                mSndManager.playStrike(1);
            }
            if(!res)
                gameUI.displayResult("strike");
            if(isFire)
                StartCoroutine("backCam",2f);
            else
                StartCoroutine("backCam",1.5f);
        }
        gameUI.displayBallCnt();
        // Only missions 2, 4, 5, 7 and 9 are checked after a strike.
        if(mission.m_missionNum==2||mission.m_missionNum==4||mission.m_missionNum==5||mission.m_missionNum==7||mission.m_missionNum==9)
            chkMissionAndPop();
        
    }
    public void baseOut()
    {
        StartCoroutine("catchOut",0f);
    }
    /// <summary>
    /// Counts the out for the game and for this ball. A second out on one ball shows a double play
    /// and a third a triple play, scored only outside mainStats 150. The third out of the inning
    /// closes it.
    /// </summary>
    public void plusOutCnt()
    {
        gConfig.outCnt++;
        oneBallOut++;
        if(mainStats!=150) gConfig.inningPlayer++;
        if(oneBallOut>1)
        {
            if(mainStats!=150)
                mission.m_double++;
            if(oneBallOut==2)
            {
                gameUI.displayResult("dplay");
                if(mainStats!=150)
                {
                    if(mission.m_missionNum==6)
                        chkMissionAndPop();
                    chgTotalPoint2(SCORE_DOUBLEPLAY,new Vector2(Screen.width/2,Screen.height*0.4f));
                }
            }
            else if(oneBallOut==3)
            {
                gameUI.displayResult("tripleplay");
                if(mainStats!=150)
                {
                    if(mission.m_missionNum==6)
                        chkMissionAndPop();
                    chgTotalPoint2(SCORE_THREEPLAY,new Vector2(Screen.width/2,Screen.height*0.4f));
                }
            }
        }
        gameUI.displayOut(gConfig.outCnt);
        if(gConfig.outCnt>2) // 홈으로 드가야 한다.
        {
            threeOut();
            
        } 
    }
    /// <summary>
    /// A caught fly removes zuzaArr[0] to dieArr; with two or fewer outs the others return via
    /// backBase.
    /// </summary>
    public virtual void onCatchOut(Vector3 sPos)
    {
        isFlyOut=true;
        plusOutCnt();
        chgTotalPoint(SCORE_FLYOUT,sPos);
        if(zuzaArr.Count>0)
        {
            Cplayer cb=(Cplayer)zuzaArr[0];
            cb.playAni2("run_stop",1);
            cb.state=-1;
            cb.live=false;
            zuzaArr.Remove(cb);
            dieArr.Add(cb);
        }
        if(gConfig.outCnt<=2)
        {
            backBase(sPos);
        }
    }
    /// <summary>
    /// Every coroutine stops before the inning closes one second later.
    /// </summary>
    public void threeOut()
    {
        myCam.step=-1;
        stopAll("threeout");
        StartCoroutine("closeInning",1f);
    }
    IEnumerator closeInning(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        // Inside mainStats 150: trailing loses. Otherwise the board shows; inning 8 moves on to 9,
        // and inning 9 plays out row 10 by animation.
        if(mainStats==150)
        {
            if(hitter!=null)
                Destroy(hitter.gameObject);
            isTrail=false;
            gameUI.setVisible(false);
            gameUI.setItemBT(1);
            mSluger.removeFire();
            mSluger.enabled=false;
            myPitcher.gameObject.SetActive(false);
            if(scores[11,0]>scores[11,1])
            {
                setGameResult(CgameConstant.GAME_RES_LOSTING,0);
                doGameOver(false);
            }
            else
            {    
                gameUI.dspHalf(1);
                gameUI.removeTouch();
                gameUI.makeScoreBoard(scores,gConfig.inning+1,0,eName,myName);
                gameUI.boardLight(gConfig.inning+1,0);
                makeScoreCanvas();
                gameUI.displayTeamScore(scores[11,0],scores[11,1]);
                if(gConfig.inning==8)
                {
                    gConfig.inning=gConfig.inning+1;
                    gameUI.makePressTxt();
                    gameUI.makeBlank(-4);
                    subiBackLocker();
                    zuzaBackLocker(1);
                }
                else if(gConfig.inning==9)
                {
                    // One side gets 1-4 runs and the other strictly fewer, since the integer Range
                    // excludes its top: ranScore 3 leaves the other 0-2.
                    int ranScore=Random.Range(1,5);
                    ranScores=new int[2];
                    if(Random.Range(0f,1f)<0.5f)
                    {
                        ranScores[0]=ranScore;
                        ranScores[1]=Random.Range(0,ranScore);
                    }
                    else
                    {
                        ranScores[0]=Random.Range(0,ranScore);
                        ranScores[1]=ranScore;
                    }
                    zuzaClear();
                    subisClear();
                    myCam.step=-1;
                    myCam.animation.Play("closeCam");
                    CscoreCanvas mScoreCanvas=mScore.GetComponent<CscoreCanvas>();
                    mScoreCanvas.setHalf(0);
                    mScoreCanvas.setInning(11);
                    gameUI.scoreAni(10,0);
                    StartCoroutine("scoreAni",2f);
                    mSndManager.playSnd(mSndManager.s_score);
                }
            }
        }
        else
        {
            // Outside mainStats 150: column 1 leading wins; otherwise the other half starts after
            // two seconds with halfValue 1.
            if(scores[11,0]<scores[11,1])
            {
                setGameResult(CgameConstant.GAME_RES_WINNING,0);
                doGameOver(true);
            }
            else
            {
                mSndManager.playSnd(mSndManager.s_whistle);
                gameUI.displayResult("clear");
                changeTime=Time.time;
                gameUI.setVisible(false);
            
                myCam.step=-1;
                myCam.animation.Play("closeCam");
                halfValue=1;
                
                gameUI.makeScoreBoard(scores,gConfig.inning,1,eName,myName);
                gameUI.boardLight(gConfig.inning,1);
                makeScoreCanvas();
            
                StartCoroutine("slugerGame",2f);
                subiBackLocker();
                zuzaBackLocker(1);
            }
        }
    }
    /// <summary>
    /// Clears the field and turns on the Csluger component in sMode 1 with the enemy uniform on the
    /// Csubi.
    /// </summary>
    IEnumerator slugerGame(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        gameUI.removeSboard();
        removeScoreCanvas();
        clearBall();
        subisClear();
        zuzaClear();
        ikCatcher.gameObject.SetActive(false);
        aniCatcher.gameObject.SetActive(false);
        mContainer.referee.gameObject.SetActive(false);
        if(greenBox != null)greenBox.gameObject.SetActive(false);
        myPitcher.gameObject.SetActive(true);
        gameUI.setWarning(false);
        changeSubiUniform(1);
        gameUI.dspHalf(0);
        gameUI.dspKKK(0,false);
        gameUI.dspCombo(0);
        gameUI.setItemBT(2);
        mSluger=GetComponent<Csluger>();
        mSluger.enabled=true;
        mSluger.main=this;
        mSluger.sMode=1;
        mSluger.initSluger();
        mSluger.resetBat();
        
    }
    /// <summary>
    /// Loads the batter and starts mSluger.
    /// </summary>
    public void slugStart()
    {
        loadSluger();
        mSluger.slugStart();
    }
    public void touchClick()
    {
    }
    public void changeTeamSubi(int num)
    {
    }
    
    /// <summary>
    /// Adds ranScores to row 10 and both totals one side at a time with board animation, sets
    /// inning 10 and decides: column 1 ahead wins, a tie or less loses.
    /// </summary>
    IEnumerator scoreAni(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        mSndManager.stopSnd();
        mSndManager.playSnd(mSndManager.s_type);
        gameUI.removeAni();
        scores[10,0]=ranScores[0];
        scores[11,0]+=scores[10,0];
        gameUI.refreshData(scores,11,1);
        refreshScoreCanvas();
        yield return new WaitForSeconds(0.2f);
        CscoreCanvas mScoreCanvas=mScore.GetComponent<CscoreCanvas>();
        mScoreCanvas.setHalf(1);
        mSndManager.playSnd(mSndManager.s_score);
        gameUI.scoreAni(10,1);
        yield return new WaitForSeconds(2);
        mSndManager.stopSnd();
        mSndManager.playSnd(mSndManager.s_type);
        gameUI.removeAni();
        scores[10,1]=ranScores[1];
        scores[11,1]+=scores[10,1];
        gameUI.refreshData(scores,11,1);
        refreshScoreCanvas();
        yield return new WaitForSeconds(2);
        gConfig.inning=10;
        if(scores[11,0]<scores[11,1])
        {
            setGameResult(CgameConstant.GAME_RES_WINNING,0);
            doGameOver(true);
        }
        else
        {
            setGameResult(CgameConstant.GAME_RES_LOSTING,0);
            doGameOver(false);
        }
    }
    public void miniOver()
    {
    }
    /// <summary>
    /// A mission pops only once per game; isMission stays set afterwards.
    /// </summary>
    public void chkMissionAndPop()
    {
    	if(mission.isMission==false&&mission.chkMission())
        {
        	mission.isMission=true;
            makeMissionPop(1);
            mSndManager.playSnd(mSndManager.s_fanfare);
        }
    }
    /// <summary>
    /// At three outs plusOutCnt has already started closeInning, so the next batter is loaded only
    /// while outs are 2 or fewer.
    /// </summary>
    public void onStrikeOut()
    {
        stopAll("******onstrikeout");
        plusOutCnt();
        if(gConfig.outCnt<=2)
        {
            StartCoroutine("backAndLoadPlayer",2f);
        }
    }


    /// <summary>
    /// Stops the flight, marks the ball caught and snaps it 0.2 in front of the glove.
    /// </summary>
    public void doCatch()
    {
        flying=false;
        Cball cba=(Cball)bulletObj.GetComponent("Cball");
        cba.catched();
        Vector3 hitPos=ikCatcher.myGlove.position;
        hitPos.z-=0.2f;
        bulletObj.position=hitPos;
        if(Random.Range(0f,1f)<0.5f)
            mSndManager.playSnd(mSndManager.s_catch);
        else
            mSndManager.playSnd(mSndManager.s_catch2);
        
        isTrail=false;
        if(myTrail != null)
        {
            Destroy(myTrail.gameObject,0.5f);
        }
        
    }
    /// <summary>
    /// Strike when tarPos is within gr or in the zone; mode 2 requires gr. A strike or a swing goes
    /// to the strike path, anything else is a ball.
    /// </summary>
    public virtual void ballCatch()
    {
        doCatch();
        gameUI.displayMPH(ballSpeed);
        float dis=Vector2.Distance(new Vector2(gConfig.oriPos.x,gConfig.oriPos.y)
                ,new Vector2(gConfig.tarPos.x,gConfig.tarPos.y));
        float gr=greenWidth*greenBoxScale;
        
        bool res=false;
        if(dis<gr || chkStrike())
        {
            res=true;
        }
        if(gConfig.gameMode==2 && dis>gr)
            res=false;
        if(res || swing)
        {
            crfr.playAni("strike",1);
            CtargetMC mg=greenBox.GetComponent<CtargetMC>();
            mg.twincle();
            Vector3 tp=gConfig.oriPos;
            
            float tDis=Vector2.Distance(new Vector2(tp.x,tp.y)
                ,new Vector2(gConfig.tarPos.x,gConfig.tarPos.y));
            float gR=greenWidth*greenBoxScale;
            bool perfect=false;
            int score=SCORE_STRIKE;
            // Within tenSize the pitch is perfect at 1000 points, otherwise 100.
            if(tDis<tenSize)
            {
                perfect=true;
                score=SCORE_PERFECT;
                onTenProc();
            }
            else
            {
                tDis-=tenSize;
                gR-=tenSize;
                Vector3 drawpos=gConfig.tarPos;
                drawpos.z-=0.5f;
                Transform eff=(Transform)Instantiate(mContainer.effect_0,drawpos,Quaternion.identity);
                eff.parent=this.transform;
                Destroy(eff.gameObject,1.5f);
            }
            // Only a called strike builds the combo and multiplies by it: the third straight one
            // gives 100 × 3 = 300. A swing at a ball scores the base value and resets the combo.
            if(res)
            {
                comboCnt++;
                
                gameUI.dspCombo(comboCnt);
                chgTotalPoint(score*comboCnt,gConfig.tarPos);
                
            }
            else 
            {
                chgTotalPoint(score,gConfig.tarPos);
                comboFail();
            }
            
            onStrike(perfect);
        }
        else
        {
            Vector3 drawpos=gConfig.tarPos;
            drawpos.z-=0.5f;
            ballEffect(drawpos);
            do_ball(false);
        }
        if(isFire)
        {
            StartCoroutine("fireEffectAni",0.1f);
        }
        clearFire();
        
    }
    /// <summary>
    /// Removes the fire ball, plays the catcher's "back" animation and knocks the referee with
    /// velocity (0,3,80).
    /// </summary>
    IEnumerator fireEffectAni(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        myCam.step=-1;
        Destroy(bulletObj.gameObject);
        dspAniCatcher(true);
        aniCatcher.transform.position=ikCatcher.transform.position;
        aniCatcher.animation.wrapMode=WrapMode.Once;
        aniCatcher.animation.Play("back");
        hitReferee(new Vector3(0,3,80));
        mSndManager.playSnd(mSndManager.s_explo);
    }
    /// <summary>
    /// Removes the box, effect and electric sound and dims the light, only for a fire pitch.
    /// </summary>
    public void clearFire()
    {
        if(isFire)
        {
        if(greenBox!=null)
            Destroy(greenBox.gameObject);
        if(myEffect!=null)
            Destroy(myEffect.gameObject);
        sceneController.setlight(0.4f);
        audio.Stop();
        }
    }
    public void ballEffect(Vector3 ePos)
    {
        Transform ef=(Transform)Instantiate(mContainer.effect_s,ePos,Quaternion.identity);
        ef.parent=this.transform;
        Destroy(ef.gameObject,1.5f);
       
    }
    IEnumerator speedCheck(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        gameUI.displayMPH(ballSpeed);
    }
    /// <summary>
    /// Runs when the planned flight ends. A ball within x ±3.9 below height 4 is caught; one
    /// outside that band is caught only within 0.5 of the glove. Anything else becomes a wild pitch
    /// 0.3 s later.
    /// </summary>
    IEnumerator catchCheck(float wTime)
    {
        yield return new WaitForSeconds(wTime);
            
        Vector3 bPos=bulletObj.position;
        if(bPos.x<3.9f && bPos.x>-3.9f)
        {
            if(bPos.y<4)
            {
                ballCatch();
            }
            else
            {
                StartCoroutine("outOfBall",0.3f);
            }
        }
        else
        {
            Vector3 gPos=ikCatcher.myGlove.position;
            
            float gbDis=Vector2.Distance(new Vector2(gPos.x,gPos.y),new Vector2(bPos.x,bPos.y));
            if(gbDis<0.5f)
            {
                ballCatch();
            
            }
            else
            {
            StartCoroutine("outOfBall",0.3f);
            }
        }
        flying=false;
    }
    /// <summary>
    /// Calls do_ball(true), so a missed catch counts as a ball with wild pitch handling.
    /// </summary>
    IEnumerator outOfBall(float time)
    {
        yield return new WaitForSeconds(time);
        do_ball(true);
        clearFire();
    }
    /// <summary>
    /// Adds a ball: the fourth is a walk via calBase(5). res true marks a wild pitch.
    /// </summary>
    public virtual void do_ball(bool res)
    {
        gameUI.displayMPH(ballSpeed);
        isTrail=false;
        if(myTrail != null)
        {
            Destroy(myTrail.gameObject,0.5f);
        }
        crfr.playAni("ball",1);
        comboFail();
        
        gConfig.ballCnt++;
        mSndManager.playBall(gConfig.ballCnt);
        if(gConfig.ballCnt>3)
        {
            if(mainStats!=150)
                mission.m_bb++;
            gConfig.strikeCnt=0;
            gConfig.ballCnt=0;
            gameUI.displayResult("fball");
            gameUI.displayBallCnt();
            calBase(5);
            mSndManager.playSnd(mSndManager.s_hited);
        }
        else
        {
            gameUI.displayBallCnt();
            gameUI.displayResult("ball");
            if(res)
            {
                mSndManager.playSnd(mSndManager.s_hited);
                gameUI.displayResult("wild");
                wildPitch=true;
                    
                // Every occupied base among 0-2 spawns a Cplayer; Csubi 0-2 go back to cover and
                // 3-6 idle, and myPitcher heads to base 3.
                bool hasRunner=false;
                for(int m=0;m<3;m++)
                {
                    
                    if(gConfig.baseArr[m]==1)
                    {
                        hasRunner=true;
                        makeZuza(m);
                    }
                    
                    Csubi cs=(Csubi)subiArr[m];
                    cs.goMyBase();
                }
                for(int m=3;m<7;m++)
                {
                    Csubi cs=(Csubi)subiArr[m];
                    cs.idleAni();
                }
                pitcher.gameObject.SetActive(true);
                myPitcher.tarPos=getRuPos(3);
                myPitcher.step=7;
                // With no Cplayer spawned the next pitch comes sooner, after 2 s for fire and 1 s
                // otherwise.
                if(hasRunner)
                {
                    Cplayer taza=(Cplayer)hitter.GetComponent("Cplayer");
                    taza.playAni2("wild_2", 1);
                    taza.shadow(false);
                    ikCatcher.gameObject.SetActive(false);
                    aniCatcher.transform.position=ikCatcher.transform.position;
                    aniCatcher.gameObject.SetActive(true);
                    aniCatcher.transform.LookAt(new Vector3(0,0,0));
                    aniCatcher.animation.wrapMode=WrapMode.Loop;
                    aniCatcher.animation.Play("run");
                    aniCatcher.step=1;
                    StartCoroutine("onWildPitch",1f);
                }
                else
                {
                if(isFire)
                    StartCoroutine("backCam",2f);
                else
                    StartCoroutine("backCam",1f);
                }
            }
            else
            {
            StartCoroutine("backCam",1f);
            }
        }
    }
    /// <summary>
    /// Only started when a Cplayer was spawned, so zuzaArr holds at least one entry for the camera
    /// to follow.
    /// </summary>
    IEnumerator onWildPitch(float time)
    {
        yield return new WaitForSeconds(time);
        Cplayer tzu=(Cplayer)zuzaArr[zuzaArr.Count-1];
        myCam.targetObj=tzu.transform;
        myCam.wildPitch();
        for(int m=0;m<subiArr.Count;m++)
        {
            Csubi cs=(Csubi)subiArr[m];
            cs.gameObject.SetActive(true);
        }
        mSndManager.playSnd(mSndManager.s_wow2);
        if(greenBox != null)Destroy(greenBox.gameObject);
        StartCoroutine("checkingTurnOff",0.5f);
        
    }
    public virtual void cleanScore()
    {
        gameUI.clearScore();
    }
    /// <summary>
    /// Resets the field for another pitch to the same batter; mainStats 150 only resets the bat. A
    /// game already over ends here.
    /// </summary>
    IEnumerator backCam(float time)
    {
        yield return new WaitForSeconds(time);
        if(mainStats==150)
        {
            mSluger.resetBat();
        }
        else
        {
            if(sluger)
                gameUI.setWarning(true);
            pitcher.gameObject.SetActive(false);
            aniCatcher.gameObject.SetActive(false);
            ikCatcher.gameObject.SetActive(true);
            hitter.gameObject.SetActive(true);
            clearBall();
            subisClear();
            if(isReferee)
            {  
                refereeToBase(3);
                
            }
            if(greenBox != null)Destroy(greenBox.gameObject);
            if(gConfig.isGameOver)
            {
                doGameOver(true);
                if(hitter !=null)
                    Destroy(hitter.gameObject);
            }
            else
            {
                cpr.reayBat();
                myCam.backRot();
                myCam.step=2;
            
            }
            cleanScore();
        }
    }
    /// <summary>
    /// Places the referee at one of four spots facing its base, or home for 3; other numbers use
    /// the origin.
    /// </summary>
    public void refereeToBase(int num)
    {
        mContainer.referee.gameObject.SetActive(true);
        Vector3 iniP,iniL;
        if(num==0)
        {
            iniP=new Vector3(-53,0,4);
            iniL=getRuPos(num);
        }
        else if(num==1)
        {
            iniP=new Vector3(9,0,-48);
            iniL=getRuPos(num);
        }
        else if(num==2)
        {
            iniP=new Vector3(57,0,-1);
            iniL=getRuPos(num);
        }
        else if(num==3)
        {
            iniP=new Vector3(0,0,53);
            iniL=new Vector3(0,0,0);
        }
        else
        {
            iniP=Vector3.zero;
            iniL=Vector3.zero;
        }
        
        mContainer.referee.position=iniP;
        mContainer.referee.transform.LookAt(iniL);
        crfr.playIdle();
    }
    /// <summary>
    /// Clears the play and loads the next batter; mainStats 150 loads the Csluger batter instead.
    /// </summary>
    IEnumerator backAndLoadPlayer(float time)
    {
        yield return new WaitForSeconds(time);
        if(mainStats!=150)
        {
            stopAll("backAndLoadPlayer");
            pitcher.gameObject.SetActive(false);
            ikCatcher.gameObject.SetActive(true);
            clearBall();
            if(isReferee)
            {  
                refereeToBase(3);
            }
            
            gameUI.clearScore();
            if(greenBox != null)Destroy(greenBox.gameObject);
            if(hitter !=null)
                Destroy(hitter.gameObject);
            
            zuzaClear();
        }
        if(gConfig.isGameOver)
        {
            doGameOver(true);
            
            
        }
        else
        {
            if(mainStats==150)
            {
                loadSluger();
                mSluger.resetBat();
            }
            else
            {
                myCam.backRot();
                myCam.step=5;
            
                loadPlayer();
            }
        }
    }

    /// <summary>
    /// Swaps the referee for a copy that takes the hit and disappears after 2 s.
    /// </summary>
    public virtual void hitReferee(Vector3 cSpeed)
    {
        mContainer.referee.gameObject.SetActive(false);
        Transform pfr=(Transform)Instantiate(mContainer.pfReferee);
        pfr.position=mContainer.referee.position;
        CdieReferee cdr=(CdieReferee)pfr.GetComponent("CdieReferee");
        cdr.hitHead(cSpeed);
        Destroy(pfr.gameObject,2);
        if(isFire)
        {
            return;
        }
    }
    /// <summary>
    /// Brings the referee back to base 3 after the delay when isReferee is set.
    /// </summary>
    IEnumerator aliveReferee(float time)
    {
        yield return new WaitForSeconds(time);
        if(isReferee)
        {  
            refereeToBase(3);
        }
    }
    /// <summary>
    /// Destroys every Cplayer in both lists and empties them.
    /// </summary>
    public void zuzaClear()
    {
        for(int i=0;i<zuzaArr.Count;i++)
        {
            Cplayer cp=(Cplayer)zuzaArr[i];
            if(cp !=null)
                Destroy(cp.gameObject);
        }
        for(int i=0;i<dieArr.Count;i++)
        {
            Cplayer cp=(Cplayer)dieArr[i];
            if(cp !=null)
                Destroy(cp.gameObject);
        }
        zuzaArr.Clear();
        dieArr.Clear();
    }
    /// <summary>
    /// Empties dieArr, then moves every Cplayer there with a base limit of orignRu + num.
    /// </summary>
    public void zuzaToDieArr(int num)
    {
        dieArr.Clear();
        for(int i=0;i<zuzaArr.Count;i++)
        {
            Cplayer cp=(Cplayer)zuzaArr[i];
            cp.live=false;
            cp.maxTarRu=cp.orignRu+num;
            dieArr.Add(cp);
        }
        zuzaArr.Clear();
    }
    void pitcherWinLostAni(bool res)
    {
        myPitcher.step=100;
        pitcher.LookAt(cenPos);
        pitcher.animation.wrapMode=WrapMode.Once;
        if(res)
            pitcher.animation.Play("win");
        else
            pitcher.animation.Play("lost");
    }
    /// <summary>
    /// Type 0 skips Cplayer in state 2; type 1 sends everyone back.
    /// </summary>
    void zuzaBackLocker(int type)
    {
        for(int i=0;i<zuzaArr.Count;i++)
        {
            Cplayer cp=(Cplayer)zuzaArr[i];
            if(cp.state==2 && type==0) continue;
            cp.backLocker();
        }
        for(int i=0;i<dieArr.Count;i++)
        {
            Cplayer cp=(Cplayer)dieArr[i];
            if(cp.state==2 && type==0) continue;
            cp.backLocker();
        }
    }
    void subiBackLocker()
    {
        for(int m=0;m<subiArr.Count;m++)
        {
            Csubi cs=(Csubi)subiArr[m];
            cs.gameObject.SetActive(true);
            cs.backLocker();
        }
    }
    /// <summary>
    /// Cleanup runs on every call, but the isClosed guard lets animation, sound and panel happen
    /// once.
    /// </summary>
    public virtual void doGameOver(bool res)
    {
        removeScoreCanvas();
        sceneController.lightRotate(125);
        
        clearBall();
        sceneController.stopSound(); 
        stopAll("dogameover");
        if(isClosed) return;
        isClosed=true;
        // In mainStats 150, res true plays "lost" on the pitcher and subisLost; otherwise the
        // reverse.
        if(mainStats==150)
        {
            if(res)
            {
                pitcherWinLostAni(false);
                subisLost();
                zuzaBackLocker(0);
            }
            else
            {
                subiBackLocker();
                zuzaBackLocker(1);
                pitcherWinLostAni(true);
            }
        }
        else
        {
            if(res)
            {
                subiBackLocker();
                zuzaBackLocker(1);
            }
            else
            {
                subisLost();
                zuzaBackLocker(0);
            }
            
        
            myPitcher.transform.position=new Vector3(0,0,0);
            myCam.step=-1;
            myCam.animation.wrapMode=WrapMode.Once;
            myCam.animation.Play("tCam03");
        
            pitcherWinLostAni(res);
        }
        
        gameUI.displayArrow(false);
        gameUI.clearResult();
        gameUI.clearScore();
        gameUI.setVisible(false);
        pitcher.gameObject.SetActive(true);
        
        if(frontBall !=null)
        {
            bulletArr.Remove(frontBall);
            Destroy(frontBall.gameObject);
        }
        if(res)
        {
            if(Random.Range(0f,1f)<0.5f)
                mSndManager.playSnd(mSndManager.s_wow3);
            else
                mSndManager.playSnd(mSndManager.s_yes);
            myCam.showColorPaper();
        }
        else
        {
            if(Random.Range(0f,1f)<0.5f)
                mSndManager.playSnd(mSndManager.s_sigh);
            else
                mSndManager.playSnd(mSndManager.s_ohno);
        }
        // The result panel opens 1.5 s later with mainStats 200.
        StartCoroutine("afterPannel",1.5f);
    }
    IEnumerator afterPannel(float time)
    {
        yield return new WaitForSeconds(time);
        mainStats=200;
        mSndManager.playSnd(mSndManager.s_gameOver);
        makePannel();
    }
    /// <summary>
    /// A hit by pitch advances like a walk after the delay.
    /// </summary>
    IEnumerator co_deadball(float time)
    {
        yield return new WaitForSeconds(time);
        calBase(5);
    }
    public void perfectFail()
    {
        gConfig.perfectCnt=0;
    }
    public void comboFail()
    {
        comboCnt=0;
        gameUI.dspCombo(0);
    }

    /// <summary>
    /// Destroys every ball in bulletArr, including frontBall, and empties the list.
    /// </summary>
    public void clearBall()
    {
        if(bulletArr.Count>0)
        {
            foreach(Transform bullet in bulletArr)
            {
                if(bullet != null)
                    Destroy(bullet.gameObject);
            }
            bulletArr.Clear();
        }
    }
    /// <summary>
    /// Spawns a new physics ball with velocity tv, curve accel and fire flag, after the same
    /// per-pitch resets as shotBallData.
    /// </summary>
    public virtual Transform makeBall2(Vector3 bPos,Vector3 tv,float accel,bool _fireBall)
    {
        totalY=0;
        throwballTarget=-1;
        isScoreBoard=false;
        resevedScore=0;
        isHomeRun=false;
        flyBall=false;
        oneBallOut=0;
        isFaul=false;
        wildPitch=false;
        hitType=0;
        swing=false;
        hit=false;
        isMakeZuza=false;
        gameUI.displayArrow(false);
        gameUI.itemVisible(false);
        zangTa=false;
        isProcEnd=false;
        
        gConfig.curvePower=accel;
        bulletObj=(Transform)Instantiate(mContainer.myBall,bPos,Quaternion.identity);
        bulletObj.parent=this.transform;
        bulletObj.rigidbody.velocity=tv;
        Cball cb=(Cball)bulletObj.GetComponent("Cball");
        cb.accel=accel;
        cb.state=0;
        cb.main=this;
        cb.setFire(_fireBall);
        cb.aura.gameObject.SetActive(true);
        CuiBall uib=(CuiBall)bulletObj.GetComponent("CuiBall");
        uib.arrowOff();
        uib.changeMat(0);
        Destroy(bulletObj.GetComponent("CuiBall"));
        bulletArr.Add(bulletObj);
        myShadow.gameObject.SetActive(true);
        return bulletObj;
    }
    /// <summary>
    /// Turns the displayed frontBall into the pitch: physics and Cball on, CuiBall removed, and the
    /// camera told to follow it.
    /// </summary>
    public void makeBall(Vector3 tv,float accel)
    {
        frontBall.rigidbody.isKinematic=false;
        frontBall.rigidbody.velocity=tv;
        Cball cb=(Cball)frontBall.GetComponent("Cball");
        cb.enabled=true;
        cb.accel=accel;
        cb.main=this;
        cb.setFire(isFire);
        CuiBall uib=(CuiBall)frontBall.GetComponent("CuiBall");
        uib.setTorch(true);
        uib.arrowOff();
        Destroy(frontBall.GetComponent("CuiBall"));
        bulletObj =frontBall;
        hit=false;
        traceBall();
    }
    public void makeShadow()
    {
        myShadow=(Transform)Instantiate(mContainer.shadowPF);
        myShadow.localScale=new Vector3(1.5f,1.5f,1.5f);
        myShadow.parent=this.transform;
    }
    public virtual void traceBall()
    {
        myCam.myBall=bulletObj;
        myCam.t=0;
        myCam.step=3;
    }

    /// <summary>
    /// True with probability per percent.
    /// </summary>
    bool myRandom(float per)
    {
        float ran=Random.Range(0f,100f);
        if(ran<per)
            return true;
        return false;
    }
    public void startWow()
    {
        mSndManager.playSnd(mSndManager.s_wow);
    }

    IEnumerator removeMission(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        gameUI.setVisible(true);
        initThrow();
    }
    /// <summary>
    /// num −1 spawns at ridLoca row 0 heading to base 0 with zuID 0; num 0-2 spawn at row num+1
    /// heading to base num+1. The uniform is the player's in mainStats 150 and the enemy's
    /// otherwise.
    /// </summary>
    public virtual void makeZuza(int num)
    {
        isMakeZuza=true;
        Vector3 tp=getRidPos(num+1);
        Transform tfm=(Transform)Instantiate(mContainer.zuza_pf);
        tfm.position=tp;
        tfm.parent=this.transform;
        Cplayer cp=(Cplayer)tfm.GetComponent("Cplayer");
        cp.initZuza();
        cp.main=this;
        cp.speed=zuzaSpeed;
        if(mainStats==150)
        {
            cp.changeUniform(gConfig.curUniform); //my
        }
        else
            cp.changeUniform(gConfig.enemyID);
        
        cp.orignRu=num;
        cp.runBase(num+1);
        cp.zuID=num+1;
        zuzaArr.Add(cp);
        
    }
    public void putZuza(Cplayer cp, int tNum)
    {
    }

    /// <summary>
    /// Batter for mainStats 150: 30% bat from the left, mirrored by negating x scale and rotating
    /// 90°.
    /// </summary>
    public void loadSluger()
    {
        removeScoreCanvas();
        gConfig.setBatStats(0,1,0,0);
        myShadow.gameObject.SetActive(false);
        myCam.quickStopColorPaper();
        isBunt=false;
        sluger=false;
        isDeadBall=false;
        dspAniCatcher(false);
        gConfig.tarPos=cenPos;
        if(hitter!=null)
            Destroy(hitter.gameObject);
        Quaternion quat=Quaternion.LookRotation(new Vector3(-1,0,0));
        bool isRight=true;
        if(Random.Range(0f,1f)<0.3f)
        {
            isRight=false;
            hitter=(Transform)Instantiate(mContainer.zuza_pf,new Vector3(-12.24f,0,45),quat);
        }
        else
        {
            hitter=(Transform)Instantiate(mContainer.zuza_pf,new Vector3(12.24f,0,45),quat);
        }
        mSluger.tazaRight=isRight;
        Destroy(hitter.collider);
        hitter.parent=this.transform;
        cpr=(Cplayer)hitter.GetComponent("Cplayer");
        cpr.initTaza();
        cpr.main=this;
        cpr.state=1;
        cpr.reayBat();
        cpr.isRight=isRight;
        cpr.changeUniform(gConfig.curUniform);
        cpr.changeFace(Random.Range(0,14));
        cpr.changeBat(gConfig.upAttack);
        gConfig.ballCnt=0;
        gConfig.strikeCnt=0;
        gameUI.displayBallCnt();
        ikCatcher.gameObject.SetActive(false);
        aniCatcher.gameObject.SetActive(false);
        mSndManager.playSnd(mSndManager.s_player3);
        if(isRight==false)
        {
            Vector3 tpScale=hitter.localScale;
            tpScale.x*=-1;
            hitter.localScale=tpScale;
            hitter.rotation=Quaternion.Euler(new Vector3(0,90,0));
        }
    }
    /// <summary>
    /// Loads the next enemy batter and waits in state 1 for a tap. eLevel counts batters: the first
    /// game's first three never use the larger batter.
    /// </summary>
    public void loadPlayer()
    {
        removeScoreCanvas();
        sceneController.lightRotate(37);
        myCam.quickStopColorPaper();
        mainStats=1;
        isBunt=false;
        sluger=false;
        isDeadBall=false;
        gameUI.displayMPH(0);
        dspAniCatcher(false);
        gConfig.tarPos=cenPos;
        gConfig.eLevel++;
        if(hitter!=null)
            Destroy(hitter.gameObject);
        
        subisClear();
        zuzaClear();
        if(curGameCnt==0 && gConfig.eLevel<4)
        {
            sluger=false;
        }
        else
        {
            // Otherwise the larger batter appears with chance 20 + 3·curLeague percent: league 2
            // gives 26%.
            float ran=Random.Range(0f,100f);
            float eSluger=20+3*gConfig.curLeague;
            if(ran<eSluger)
            {
                sluger=true;
            }
            else
            {
                sluger=false;
            }
        }
        Quaternion quat=Quaternion.LookRotation(new Vector3(-1,0,0));
        if(sluger)
        {
            hitter=(Transform)Instantiate(mContainer.zuza_pf,new Vector3(15.14f,0,45),quat);
            myCam.setSluger(hitter);
            StartCoroutine("slugStop",2.5f);
            gameUI.setSlugger(true);
            mSndManager.playSnd(mSndManager.s_slugger);
        }
        else
        {
            gameUI.setWarning(false);
            hitter =(Transform)Instantiate(mContainer.zuza_pf,new Vector3(10.14f,0,45),quat);
            int sndNum=Random.Range(0,2);
            if(sndNum==0)
                mSndManager.playSnd(mSndManager.s_player);
            else if(sndNum==1)
                mSndManager.playSnd(mSndManager.s_player3);
        }
        hitter.parent=this.transform;
        cpr=(Cplayer)hitter.GetComponent("Cplayer");
        cpr.initTaza();
        cpr.main=this;
        cpr.changeUniform(gConfig.enemyID);
        cpr.changeFace(Random.Range(0,14));
        if(sluger)
            cpr.changeBody(1);
        cpr.changeBat(gConfig.curLeague);
        if(Random.Range(0,100)<30)
        {
            cpr.setRight(false);
        }
        else
        {
            cpr.setRight(true);
        }
        gConfig.ballCnt=0;
        gConfig.strikeCnt=0;
        gameUI.displayBallCnt();
    }
    /// <summary>
    /// Brings the batter up, hides the banner and starts the camera.
    /// </summary>
    IEnumerator slugStop(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        cpr.arriveHome();
        gameUI.setSlugger(false);
        myCam.startCam();
    }
    /// <summary>
    /// Outside mainStats 150, the batter reaching his spot enables a throw.
    /// </summary>
    public void playerMoveDone()
    {
        crfr.playAni("idle",0);
        if(mainStats==150)
        {
        }
        else
        {
            mainStats=0;
            initThrow();
        }
        
    }
    /// <summary>
    /// Order matters: initGreenBox sets oriPos, makeGreenBox copies it into tarPos, and
    /// makeFrontBall runs randomBallmake, which needs oriPos.x for the curve sign.
    /// </summary>
    public virtual void initThrow()
    {
        gConfig.saveTime();
        if(hitter !=null)
            hitter.gameObject.layer=0;
        isFire=false;
        crfr.playAni("idle",0); //set ready mode
        initGreenBox();
        makeGreenBox();
        makeFrontBall();
        cpr.playBat();
        
        gameUI.displayMPH(0);
    }
    /// <summary>
    /// Uneven range: right-side batters get [−maxWid, 1.6·maxWid/3], so maxWid 3 gives [−3, 1.6].
    /// </summary>
    public float getMX()
    {
        
        float gab=maxWid;
        float gab2=1.6f*maxWid/3;
        float min=0;
        float max=0;
        if(cpr.isRight)
        {
            min=-1.0f*gab;
            max=gab2;
        }
        else
        {
            min=-1.0f*gab2;
            max=gab;
        }
        return Random.Range(min,max);
    }
    /// <summary>
    /// Same shape as getMX with fixed widths 2.3 and 1.4.
    /// </summary>
    Vector2 getLeftRight()
    {
        float gab=2.3f;
        float gab2=1.4f;
        float min=0;
        float max=0;
        if(cpr.isRight)
        {
            min=-1.0f*gab;
            max=gab2;
        }
        else
        {
            min=-1.0f*gab2;
            max=gab;
        }
        return new Vector2(min,max);
    }
    /// <summary>
    /// The box shrinks with games played and grows with speed upgrades: 1.2 − 0.007·games, times 1
    /// + 0.02·upSpeed. 50 games with upSpeed 5 give 0.85 × 1.1 = 0.935, and the larger batter takes
    /// a further ×0.8.
    /// </summary>
    public virtual void initGreenBox()
    {
        float mx=0;
        float my=cenPos.y;
        int cCnt=curGameCnt;
        int[] lCnt=gConfig.leagueLevel;
        greenBoxScale=1.2f-(0.7f*cCnt/100);
        greenBoxScale*=(1+0.02f*gConfig.upSpeed);
        if(sluger)
        {
            greenBoxScale*=0.8f;
        }
        
        // From the second game the x position is random, with maxWid 1.5 + 0.5·lvl[0], capped at
        // 3.
        if(cCnt>=1)
        {
            float basic=1.5f;
            maxWid=basic+lCnt[0]*0.5f;
            maxWid=Mathf.Clamp(maxWid,basic,3);
            
            mx=getMX();

        }
        // Above league 0 the height varies: dw = min(0.5·lvl[0], 1.2). lvl[0] 2 gives y in [1.12,
        // 2.62].
        if(lCnt[0]>0)
        {
            float dw=0.5f*lCnt[0];
            dw=Mathf.Clamp(dw,0,1.2f);
            my=Random.Range(cenPos.y-dw,cenPos.y+dw/2);
        }
        gConfig.oriPos=new Vector3(mx,my,cenPos.z);
        
    }
    /// <summary>
    /// In counter mode leagues 2-3 hide the box after a second and higher leagues hide it at once.
    /// </summary>
    public virtual void makeGreenBox()
    {
        if(greenBox != null)
            Destroy(greenBox.gameObject);
        greenBox =(Transform)Instantiate(mContainer.greenBox_pf);
        greenBox.position=new Vector3(gConfig.oriPos.x,gConfig.oriPos.y,gConfig.oriPos.z-0.7f);
        greenBox.parent=this.transform;
        CtargetMC mg=greenBox.GetComponent<CtargetMC>();
        mg.makeGreen(greenBoxScale);
        gConfig.tarPos=gConfig.oriPos;
        if(gConfig.gameMode==CgameConstant.MODE_COUNTER)
        {
            if(gConfig.curLeague==2||gConfig.curLeague==3)
            {
                StartCoroutine("greenBoxHide",1f);
            }
            else if(gConfig.curLeague>3)
            {
                greenBox.gameObject.SetActive(false);
            }
            
        }
    }
    IEnumerator greenBoxHide(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        greenBox.gameObject.SetActive(false);
    }
    /// <summary>
    /// In mainStats 150, fire goes to mSluger. Otherwise curve is cleared, the box moves to cenPos
    /// height and is rebuilt, and the light dims.
    /// </summary>
    public virtual void makeFire()
    {
        gameUI.itemVisible(false);
        if(mainStats==150)
        {
            mSluger.makeFire();
            return;
        }
        gameUI.displayArrow(false);
        gConfig.curvePower=0;
        isFire=true;
        CuiBall cb=(CuiBall)frontBall.GetComponent("CuiBall");
        cb.setFire(true);
        cb.setCurve();
        cb.lookForward();
        mSndManager.playLoop(mSndManager.s_fire);
        
        oldElevel=-1;
        gConfig.oriPos=new Vector3(gConfig.oriPos.x,cenPos.y,cenPos.z);
        makeGreenBox();
        myEffect=(Transform)Instantiate(mContainer.pfFire);
        myEffect.position=gConfig.oriPos;
        sceneController.setlight(0);
        
        if(gConfig.soundEffect==1)
        {
            audio.clip=mSndManager.s_elect;
            audio.loop=true;
            audio.Play();
        }
    }
    /// <summary>
    /// The ball is placed under the camera at y 1 with upward speed 6.1 and Cball disabled until
    /// makeBall.
    /// </summary>
    public virtual void makeFrontBall()
    {
        if(gConfig.gameMode==CgameConstant.MODE_COUNTER
            &&gConfig.stamina>=gConfig.fireStamina)
        {
            gameUI.itemVisible(true);
        }
        zuzaClear();
        clearBall();
        
        randomBallmake();
        
        Vector3 ballPos=myCam.transform.position;
        ballPos.z=0;
        ballPos.y=1;
        frontBall=(Transform)Instantiate(mContainer.myBall,ballPos,Quaternion.identity);
        frontBall.parent=this.transform;
        bulletArr.Add(frontBall);
        Cball cb=frontBall.GetComponent<Cball>();
        cb.enabled=false;
        frontBall.rigidbody.velocity=new Vector3(0,6.1f,0);
        CuiBall uib=(CuiBall)frontBall.GetComponent("CuiBall");
        uib.setTorch(false);
        uib.setCurve();
        uib.changeMat(gConfig.upSpeed);
    }
    /// <summary>
    /// League 0 uses integer curve 0-3, then 0-5 once eLevel reaches 4; later leagues use 0-5
    /// floats with values under 0.5 set to 0. The curve is negative when the box is left of centre,
    /// random when centred, and 0 for fire.
    /// </summary>
    public virtual void randomBallmake()
    {
        float no=0f;
        if(gConfig.curLeague<1)
        {
            if(gConfig.eLevel<4)
            {

                no=1*Random.Range(0,4);
            }
            else
            {
                no=1*Random.Range(0,6);
            }
        }
        else
        {
            no=Random.Range(0f,5f);
        }
        if(Mathf.Abs(no)<0.5f)
            no=0;
		
        gConfig.curvePower=no;
       if(gConfig.oriPos.x==0)
        {
            if(Random.Range(0f,1f)<0.5f)
                gConfig.curvePower=-gConfig.curvePower;
        }
        else if(gConfig.oriPos.x<0)
        {
            gConfig.curvePower=-gConfig.curvePower;
        }
		
        if(gConfig.curLeague>=3)
        {
            gameUI.displayArrow(false);
        }
        else
        {
            gameUI.displayArrow(true);
        }
        if(isFire)
            gConfig.curvePower=0;
    }
    public void endBall()
    {
    }
    public void waitReset(float time)
    {
    }
    public void applyHitResult()
    {
    }
    public void deadBall()
    {
    }
    
    /// <summary>
    /// tarPos is in the zone when x is in (−1.3, 1.3) and y in (1.2, 3.5).
    /// </summary>
    bool chkStrike()
    {
        float area=1.3f;
        float hLine=1.2f;
        float sLine=3.5f;
        Vector3 bPos=gConfig.tarPos;
        if(bPos.x>-1*area && bPos.x<area && bPos.y>hLine && bPos.y<sLine )
        {
            return true;
        }
        return false;
    }
    bool chkHitArea()
    {
        float area=2f;
        float hArea=1.5f;
        Vector3 bPos=gConfig.tarPos;
        if(bPos.x>-1*area && bPos.x<area && bPos.y>cenPos.y-hArea  && bPos.y<cenPos.y+hArea )
        {
            return true;
        }
        return false;
    }
    bool chkDeadBall()
    {
        Vector3 bPos=gConfig.tarPos;
        if(bPos.x>1.6f && bPos.x<3.4f)
        {
            return true;
        }
        return false;
    }
    public Vector3 getRidPos(int num)
    {
        return new Vector3(ridLoca[num,0],ridLoca[num,1],ridLoca[num,2]);
        
    }
    /// <summary>
    /// Indices outside 0-3 return Vector3.zero.
    /// </summary>
    public Vector3 getRuPos(int num)
    {
        if(num>-1 &&num<4)
            return new Vector3(baseLoca[num,0],baseLoca[num,1],baseLoca[num,2]);
        return Vector3.zero;
    }
    /// <summary>
    /// Reversed comparison for descending order.
    /// </summary>
    int Compare(float first, float second)
    {
        return second.CompareTo(first);
    }
    /// <summary>
    /// SCORE_WIN when, after a throw to tRu, another base still has a Cplayer too slow for a second
    /// throw. With rTimeArr 3, spendTime 1, a 41-unit throw (1 s) and interval 0.5: 1.5 &lt; 2.
    /// </summary>
    public int chkRuPoint(int tRu,float spendTime,float throwInterval)
    {
        int point=0;
        for(int i=0;i<4;i++)
        {
            if(tRu!=i && rTimeArr[i]>0)
            {
                float bDis=Vector3.Distance(getRuPos(tRu),getRuPos(i));
                float rTime=bDis/baseThrowV;
                float eTime=rTimeArr[i]-spendTime;
                if(rTime+throwInterval<eTime)
                {
                    point=SCORE_WIN;
                    break;
                }
                
            }
        }
        return point;
    }
    /// <summary>
    /// Picks the base to throw to, or −1. rTimeArr holds each Cplayer's remaining time, 0 when
    /// already past the base. A steal of home goes first; with two outs the nearest base with a
    /// Cplayer wins; sID 0 within 7 of base 0 throws there.
    /// </summary>
    public int chkThrowPoint(Vector3 sPos,int sID,float speed,bool onBase)
    {
        rTimeArr=new float[4];
        int point=0;int target =-1;
        for(int i=0;i<zuzaArr.Count;i++)
        {
            Cplayer cp=(Cplayer)zuzaArr[i];

            int tarRu=cp.tarRu;
            Vector3 tarPos=getRuPos(tarRu);
            float tDis=0;
            
            if(cp.isBaseOver==false && cp.live)
            {
                tDis=Vector3.Distance(cp.transform.position,tarPos);
            }
            float tTime=tDis/zuzaSpeed;
            
            rTimeArr[tarRu]=tTime;
        }
        if(stealHome && rTimeArr[3]>0)
        {
            return 3;
        }
        if(gConfig.outCnt==2)
        {
            //공과 가장 가까운 곳...
            float min=10000;
            int mNum=-1;
            for(int i=0;i<4;i++)
            {
            
                if(rTimeArr[i]>0)
                {
                    Vector3 pp=getRuPos(i);
                    float dis=Vector3.Distance(sPos,pp);
                    
                    if(dis<min)
                    {
                        min=dis;
                        mNum=i;
                    }
                }
            }
            
            if(mNum!=-1) return mNum;
            
        }
        if(sID==0 && rTimeArr[0]>0)
        {
            Vector3 hPos=getRuPos(0);
            float dis0=Vector3.Distance(sPos,hPos);
            if(dis0<7)
                return 0;
        }
        

        
        for(int i=0;i<4;i++)
        {
            if(rTimeArr[i]>0)
            {
                Vector3 tarPos=getRuPos(i);
            
                float dis=Vector3.Distance(sPos,tarPos);
                float bTime=100;
                // sID 2 to base 2 uses 0.4 of the remaining time when closer than the Cplayer,
                // else distance over subiPowSpeed; others use distance over baseThrowV.
                if(sID==2 && i==2)
                {
                    if(rTimeArr[2]>0)
                    {
                    float dd=rTimeArr[2]*zuzaSpeed;
                    if(dis<dd)
                    {
                        bTime=rTimeArr[2]*0.4f;
                    }
                    else
                    {
                        bTime=dis/subiPowSpeed;
                    }
                }
                }
                else
                {
                    bTime=dis/baseThrowV;
                }
                
                float spT=0;
                if(!onBase)
                {
                    spT+=0.3f;
                }
                if(i==3)
                {
                    spT+=0.3f;
                }
                // Off base, and at home, 0.3 s each is added.
                if(bTime+subiInterval+spT<rTimeArr[i])
                {
                    float achkTime=subiInterval;
                    if(i==3)
                    {
                        achkTime=0.5f;
                    }
                    // Score favours later bases, then shorter throws, then a second out: base 2 at
                    // 30 gives 10000 + 2000 + 60 = 12060, plus 10000 for a second throw.
                    int chkPoint=SCORE_WIN+i*1000+((int)Mathf.Floor(90-dis))+chkRuPoint(i,bTime,achkTime);
                    if(chkPoint>point)
                    {
                        target=i;
                        point=chkPoint;
                    }
                }
            }
        }
        return target;
    }



    /// <summary>
    /// Settles baseArr and runs without a live play.
    /// </summary>
    public void calBase(int num)
    {
        int score=0;
        
        // A walk forces only: loaded bases score 1 and stay loaded; {1,0,1} becomes {1,1,1} with
        // no run.
        if(num==5)//BB
        {
            isMakeZuza=false;
            if(gConfig.baseArr[1]==1 &&gConfig.baseArr[0]==1 &&gConfig.baseArr[2]==1)
            {
                gConfig.baseArr[2]=0;
                score++;
            }
            if(gConfig.baseArr[0]==1 &&gConfig.baseArr[1]==1 )
            {
                gConfig.baseArr[1]=0;
                gConfig.baseArr[2]=1;
            }
            if(gConfig.baseArr[0]==1  )
            {
                gConfig.baseArr[0]=0;
                gConfig.baseArr[1]=1;
            }
            gConfig.baseArr[0]=1;
        }
        else
        {
        // Each occupied base moves num: beyond 2 it scores. num 2 with {1,1,0} scores from base 1,
        // sends base 0 to 2, and the batter takes base 1: {0,1,1}, 1 run.
        for(int i=gConfig.baseArr.Length-1;i>=0;i--)
        {
            if(gConfig.baseArr[i]>0)
            {
                int nextBase=i+num;
                if(nextBase>2)
                {
                    score++;
                }
                else
                {
                    gConfig.baseArr[nextBase]=1;
                    
                }
                gConfig.baseArr[i]=0;
            }
        }
        if(num==4)
        {
            score++;
            if(mainStats==150)
                gConfig.setBatStats(1,0,1,0);
        }
        else
        {
            gConfig.baseArr[num-1]=1;
            
            if(mainStats==150 && num>0 &&num<4)
            {
                gConfig.setBatStats(0,0,1,0);
            }
        }
        }
        // Slot 3 is always cleared because runs were counted.
        gConfig.baseArr[3]=0;
        
        gameUI.displayBase();
        // Runs go to addScore; non-home-run plays watch Cplayer after 2 s. No run loads the next
        // batter after 2 s.
        if(score>0)
        {
            
            addScore_res=score;
            StartCoroutine("addScore",0f);
            if(num!=4)
            {
            StartCoroutine("checkingTurnOff",2f);
            }
        }
        else
        {
            StartCoroutine("backAndLoadPlayer",2f);
        }
    }
    /// <summary>
    /// Hit by pitch: bases advance like a walk after 2 s. A fire pitch replaces the batter with a
    /// physics copy destroyed after 3 s.
    /// </summary>
    public void onDeadBall()// Deadball
    {
        stopAll("onDeadball");
        
        mission.m_deadball++;
        gConfig.BBNum++;
        isDeadBall=true;
        isSubiOvier=true;
        flying=false;
        mSndManager.playSnd(mSndManager.s_dead);
        mSndManager.playSnd(mSndManager.s_deadAudi);
        myCam.step=-1;
        gameUI.displayResult("hbp");
        comboFail();
        Vector3 drawpos=bulletObj.position;
        drawpos.z-=0.1f;
        Transform eff=(Transform)Instantiate(mContainer.effect_dead,drawpos,Quaternion.identity);
        eff.parent=this.transform;
        Destroy(eff.gameObject,1.5f);
        
        StartCoroutine("co_deadball",2f);
        if(!isFire)
        {
            cpr.deadHit();
        }
        else
        {
            Quaternion tt=Quaternion.LookRotation(new Vector3(-1,0,0));
            Transform ptm=(Transform)Instantiate(mContainer.hitter_pf,cpr.transform.position,tt);
            Cplayer cp=(Cplayer)ptm.GetComponent("Cplayer");
            cp.state=-1;
            cp.afterKinematic();
            Destroy(cp.gameObject,3);
            Destroy(cpr.gameObject);
            mSndManager.playSnd(mSndManager.s_explo);
        }
        clearFire();
    }

    public virtual void makePannel()
    {
        int[] lvlC=gConfig.leagueLevel;
        int gRes=gConfig.gameResult[0];
        // Rewards grow 500 per league: a win in inning 8, no hits, mission done, lvl[0] 1 gives
        // 1000 + 1500 + 1500 + 3000 + 1500 = 8500, then ×gop.
        int lvlBonus=500*lvlC[0];
        missionArr=new int[5]{500+lvlBonus,0,0,0,0};
        
        int cha=0;
        if(gRes==CgameConstant.GAME_RES_WINNING)
        {
            cha=0;
            missionArr[1]=1000+lvlBonus;
        }
        else
        {
            cha=1;
        }
        
        if(gRes==CgameConstant.GAME_RES_WINNING && hitNum ==0)
        {
            missionArr[2]=1000+lvlBonus;
        }
        if(gRes==CgameConstant.GAME_RES_WINNING)
        {
            if(mission.chkMission()||mission.isMission )
            {
            missionArr[3]=(1000+lvlBonus)*2;
            }
		
        }
        
		
        if(gRes==CgameConstant.GAME_RES_WINNING&&gConfig.inning==8)
        {
            missionArr[4]=1000+lvlBonus;
        }
		
        curGoldBall=(curGoldBall+
            missionArr[0]+missionArr[1]+missionArr[2]+missionArr[3]+missionArr[4])
            *gop;
		
        gConfig.goldBall+=curGoldBall;
        gameUI.clearResult();
        gameUI.clear();
		
        Canvas rc=Instantiate(mContainer.resCanvas) as Canvas;
        CresCanvas mResCanvas=rc.GetComponent<CresCanvas>();
        mResCanvas.main=this;
        mResCanvas.setTitel(gConfig.gameLanguage.result[cha]);
        mResCanvas.setRewardText(gConfig.gameLanguage.result[3]);
        mResCanvas.dspLastScore(gConfig.inning+1,halfValue,new int[2]{scores[11,1],scores[11,0]},new string[2]{myName,eName},
            new int[2]{gConfig.curUniform+1,gConfig.enemyID+1});
        mResCanvas.makeGameOver();
        // Button 0 sends the rank score; button 1 closes and restarts.
        mResCanvas.onPopClick +=
        delegate(int id)
            {
                if(id==0)
                {
                    sceneController.PGP_sendScore(2,gConfig.getRankExp());
                }
                else if(id==1)
                {
                    mResCanvas.closePop();
                    replay();
                }
            };
    }
    
    
    public virtual void tropiEnd()
    {
    }

    IEnumerator showBanner(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        sceneController.showBanner(0);
    }
    
    /// <summary>
    /// mainStats 150 returns to the own fielding look with halfValue 0, then resets the inning and
    /// loads a batter.
    /// </summary>
    public void nextInningClick()
    {
        if(mainStats==150)
        {
            mainStats=0;
            halfValue=0;
            changeSubiUniform(0);
        }
        if(greenBox != null)
            Destroy(greenBox.gameObject);
        clearBall();
        if(hitter !=null)
            Destroy(hitter.gameObject);
        pitcher.gameObject.SetActive(false);
        ikCatcher.gameObject.SetActive(true);
        refereeToBase(3);
        gConfig.initInning();
        
        initInningData();
        gameUI.displayBase();
        gameUI.setVisible(true);
        gameUI.displayInning(gConfig.inning);
        gameUI.displayBallCnt();
        gameUI.displayOut(0);
        gameUI.displayPoint(gConfig.totalPoint);
        gameUI.dspHalf(halfValue);
        myCam.backRot();
        myCam.step=5;
        gameUI.displayNextInn();
        myCam.animation.Stop();
        myCam.startCam();
        loadPlayer();
    }
    
    public void teamSelectOK()
    {
            gameUI.clear();
            sceneController.teamSelect();
    }
    public virtual void gotoMain()
    {
        if(hitter !=null)
            Destroy(hitter.gameObject);
        if(greenBox !=null)
            Destroy(greenBox.gameObject);
        removeScoreCanvas();
        clearFire();
        clearBall();
        gameUI.clearResult();
        gameUI.clear();
        playBG();
        sceneController.gotoTitle();
        gConfig.saveTime();
    }

    /// <summary>
    /// Type 0 is the opening popup, 1 completion (removed after 3 s), 2 the pause copy without
    /// animation. The reward text is (1000 + 500·curLeague)·2 with separators: league 2 shows
    /// 4,000.
    /// </summary>
    public virtual void makeMissionPop(int type)
    {
        Canvas mc=Instantiate(mContainer.missionCanvas) as Canvas;
        myMission=mc.GetComponent<CmissionCanvas>();
        string str=string.Empty;
        if(type==0||type==2)
        {
            str=gConfig.gameLanguage.missionPop[0];
            if(type==2) myMission.setAnimation(false);
        }
        else
        {
            str=gConfig.gameLanguage.missionPop[1];
            
            Destroy(myMission.gameObject,3);
        }
        
        myMission.dspMissionCompleteAni(str
            ,string.Format("{0:#,###0}",((1000+500*gConfig.curLeague)*2)),
            gConfig.gameLanguage.missionPop[mission.m_missionNum+2]);
    }

    public void removeMissionPop()
    {
        if(myMission!=null)
            Destroy(myMission.gameObject);
    }

    /// <summary>
    /// Button 1 leaves (mode 2 goes to main, others restart); button 2 toggles sound and stays
    /// paused; any other resumes.
    /// </summary>
    public virtual void makePausePop()
    {
        gameUI.enableTouch=false;
        gameUI.enableMouse=false;
        Canvas mc=Instantiate(mContainer.pauseCanvas) as Canvas;
        CpopCanvas mPop=mc.GetComponent<CpopCanvas>();
        mPop.changBtnImg(gConfig.soundEffect);
        mPop.setTitle("PAUSE");
        
	    mPop.onPopClick +=
	    delegate(int Type,int id)
	    {
            if(id==1)//토탈초기화를 겸한 메인메뉴 
            {
                if(gConfig.gameMode==2)
                {
                    gotoMain();
                }
                else
                {
                    replay();
                }
                
                Time.timeScale=1;
                gameUI.enableTouch=true;
                gameUI.enableMouse=true;
                mPop.closePop();
                removeMissionPop();
                
            }
            else if(id==2)
            {
                if(gConfig.soundEffect==1)
                {
                    gConfig.soundEffect=0;
                    sceneController.stopSound();
                }
                else
                {
                    gConfig.soundEffect=1;
                    sceneController.playAudi();
                }
                mPop.changBtnImg(gConfig.soundEffect);
                
                
            }
            else
            {
                Time.timeScale=1;
                gameUI.enableTouch=true;
                gameUI.enableMouse=true;
                mPop.closePop();
                removeMissionPop();
            }
            
	    };
	    if(gConfig.gameMode==CgameConstant.MODE_COUNTER)
		{
	    	makeMissionPop(2);
		}
    }
    
    
    
    /// <summary>
    /// Stops everything, clears balls, batter and box, then restarts through the scene controller.
    /// </summary>
    public void replay()
    {
        Debug.Log("cmain replay call..............");
        stopAll("replay");
        if(hitter !=null)
            Destroy(hitter.gameObject);
        if(greenBox !=null)
            Destroy(greenBox.gameObject);
        clearBall();
        gameUI.clearResult();
        gameUI.clear();
        myCam.step=0;
        myCam.transform.animation.Play("tCam01");
        
        
        sceneController.replay();
    }
    public void selectUniform()
    {
        gConfig.curUniform=curUniform;
    }
    public void playSndLoop(AudioClip sName)
    {
        
        audio.clip=sName;
        audio.loop=true;
        audio.Play();
        
    }
    /// <summary>
    /// Projects the world position to screen, flips y and moves up 50 px; ignored in mainStats 150.
    /// </summary>
    public void chgTotalPoint(int num,Vector3 pos)
    {
        if(mainStats!=150)
        {
            Vector3 ps=myCam.camera.WorldToScreenPoint(pos);
            if(gConfig.gameMode==CgameConstant.MODE_COUNTER)
            {
                num*=(gConfig.curLeague+1)*expBonus;
            }
            gConfig.totalPoint+=num;
            
            gameUI.displayScore(num,new Vector2(ps.x,Screen.height-ps.y-50));
            gameUI.dspExp(gConfig.totalPoint,expBonus);
        }
    }
    /// <summary>
    /// Same as chgTotalPoint with a screen position.
    /// </summary>
    public void chgTotalPoint2(int num,Vector2 pos)
    {
        if(mainStats!=150)
        {
            if(gConfig.gameMode==CgameConstant.MODE_COUNTER)
			{
            	num*=(gConfig.curLeague+1)*expBonus;
			}
            gConfig.totalPoint+=num;
            
            gameUI.displayScore(num,new Vector2(pos.x,pos.y));
            gameUI.dspExp(gConfig.totalPoint,expBonus);
        }
    }
	
    /// <summary>
    /// Always multiplies by league and expBonus, whatever the mode.
    /// </summary>
    public void slugerPoint(int num,Vector2 pos)
    {
        int mm=num*(gConfig.curLeague+1)*expBonus;
        gConfig.totalPoint+=mm;
        gameUI.displayScore(mm,new Vector2(pos.x,pos.y));
        gameUI.dspExp(gConfig.totalPoint,expBonus);
    }
    /// <summary>
    /// Stores and reports the result.
    /// </summary>
    public void setGameResult(int _res,int _score)
    {
        gConfig.gameResult=new int[2]{_res,_score};
        gConfig.setResult(_res,_score);
    }
    /// <summary>
    /// Shows the board for half 1, clears the field and animates the score a second later.
    /// </summary>
    public void changePitcher()
    {
        gameUI.makeScoreBoard(scores,gConfig.inning,1,eName,myName);
        gameUI.boardLight(gConfig.inning,1);
        mSndManager.playSnd(mSndManager.s_score);
        isChangePitcher=true;
        halfValue=1;
        zuzaClear();
        subisClear();
        myCam.step=-1;
        myCam.animation.Play("closeCam");
        StartCoroutine("teamAttack",1f);
    }
    /// <summary>
    /// halfValue 1 starts randomScore after 2 s.
    /// </summary>
    IEnumerator teamAttack(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        gameUI.scoreAni(gConfig.inning,halfValue);
        if(halfValue==0)
        {}
        else
        {
        StartCoroutine("randomScore",2f);
        }
        mSndManager.playLoop(mSndManager.s_score);
    }
    public void weTeamAttEnd()
    {
        stopAll("weteamattend");
        StartCoroutine("removeAndNextInning",0f);
    }
    IEnumerator waitAndStart(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        gameUI.removeSboard();
        sceneController.hideBanner();
        newStart();
    }
    /// <summary>
    /// Clears the board and field, then ends a lost game or starts the next inning.
    /// </summary>
    IEnumerator removeAndNextInning(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        gameUI.removeSboard();
        gameUI.clearMyBG();
        subisClear();
        zuzaClear();
        sceneController.hideBanner();
        if(gConfig.gameResult[0]==CgameConstant.GAME_RES_LOSTING)
        {
            doGameOver(false);
        }
        else
        {
            nextInningClick();
        }
        
    }
    /// <summary>
    /// Ends the game by the stored result after the delay.
    /// </summary>
    IEnumerator delayDogameover(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        if(gConfig.gameResult[0]==CgameConstant.GAME_RES_WINNING)
        {
            doGameOver(true);
        }
        else
        {
            doGameOver(false);
        }
    }
    public struct BaseResult
    {
        public bool res;
        public int tBase;
        public int tID;
    }
    
    
}
