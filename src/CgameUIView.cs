/*
 * Builds and updates an in-game HUD on a display stage. Its content comes from SWF library
 * symbols: one screen clip holds the score, count, outs, bases, gauges and buttons, and separate
 * stage overlays hold the scoreboard panel, tutorial finger and line, result text and mission
 * popups. initUI, initUI_2 and initUI_3 call comonUI, which sets gConfig, btArray, the biY scale
 * and the mg screen clip that most later methods read, so one of them must run first. Overlays are
 * found again by instance name, so create and remove calls must pair up. Button presses come back
 * as numeric ids through btPress, and timed clips remove themselves through ENTER_FRAME frame
 * checks or coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;
using UnityEngine;

/// <summary>
/// Clips added straight to stage are scaled by biY and placed in screen pixels. Clips inside mg are
/// placed at pixel values divided by biY, because mg is already scaled by biY. For example, on a
/// 1536-pixel-high screen biY is 2, so a local x of Screen.width/2/2 lands at the horizontal screen
/// centre.
/// </summary>
public class CgameUIView : MovieClipOverlayCameraBehaviour
{
    /// <summary>
    /// Shared game state, taken from CgameData.instance in comonUI or initConfig. Modes, counts,
    /// stamina, experience, language and curve power are all read from it.
    /// </summary>
    public CgameData gConfig;

    /// <summary>
    /// Main HUD clip, created in comonUI from the gameUI screen symbol. It stays null until comonUI
    /// runs, so every method that looks up a child of mg needs that setup first.
    /// </summary>
    private MovieClip mg;
    /// <summary>
    /// Set to Screen.width / 768 by comonUI, then overwritten with Screen.width / 1024 when
    /// makeMatch runs.
    /// </summary>
    private float biX;
    /// <summary>
    /// Screen.height / 768, so a 768-pixel-high screen gives 1 and a 1536-pixel-high screen gives
    /// 2. Every size and position in design units is converted with this value.
    /// </summary>
    public float biY;

    private float arrowScale;

    public Cmain main;
    /// <summary>
    /// Panel whose "top" child holds the gold and cash boxes. It is also the parent the gold
    /// animation clips are removed from in _onGoldAni.
    /// </summary>
    public MovieClip pInfo;
    /// <summary>
    /// Holds the CmyInstButton wrappers hooked to btPress. comonUI and initConfig replace the list,
    /// so clear or clearBTArr must run before that to detach the old wrappers.
    /// </summary>
    public ArrayList btArray;

    public virtual void initGameUI()
    {
    }

    public virtual void pInfo_mouse(bool res)
    {
        pInfo.mouseEnabled = res;
    }

    public virtual void introVisible(bool res)
    {
        pInfo.visible = res;
    }

    private MovieClip box, ball;
    /// <summary>
    /// Adds the "myTouch" prompt at the horizontal centre, 65% of the way down the screen.
    /// clearMyBG and btPress id -3 remove it by that name, so it must exist when they run.
    /// </summary>
    public virtual void makePressTxt()
    {
        MovieClip mc = new MovieClip("horiSWF/logo.swf:myTouch");
        mc.name = "myTouch";
        mc.scaleY = mc.scaleX = biY;
        mc.x = Screen.width / 2f;
        mc.y = Screen.height * 0.65f;
        stage.addChild(mc);
    }

    /// <summary>
    /// Click handler attached by makeBlank(-3). It removes the prompt, the click catcher, the
    /// scoreboard, the score canvas and the mission popup, then asks main to start a new game.
    /// </summary>
    public virtual void gameEnter(CEvent e)
    {
        clearMyBG();
        removeSboard();
        main.removeScoreCanvas();
        main.removeMissionPop();
        main.newStart();
    }

    /// <summary>
    /// Removes the prompt and the click catcher. The int in myBG.userData, written by makeBlank,
    /// tells which of the two handlers was attached, so only that one is detached.
    /// </summary>
    public virtual void clearMyBG()
    {
        MovieClip tMC = stage.getChildByName<MovieClip>("myTouch");
        stage.removeChild(tMC);

        int uData = (int)myBG.userData;
        if (uData == 0)
        {
            myBG.removeEventListener(MouseEvent.CLICK, gameEnter);
        }
        else
        {
            myBG.removeEventListener(MouseEvent.CLICK, nextPlay);
        }

        stage.removeChild(myBG);
    }

    /// <summary>
    /// Click handler attached by makeBlank(-4). It tears down the same overlays as gameEnter except
    /// the mission popup, and ends the team's attack through main instead of restarting.
    /// </summary>
    public virtual void nextPlay(CEvent e)
    {
        clearMyBG();
        removeSboard();
        main.removeScoreCanvas();
        main.weTeamAttEnd();
    }

    /// <summary>
    /// Full-screen click catcher made by makeBlank. Its userData is 0 when gameEnter is attached
    /// and 1 when nextPlay is attached.
    /// </summary>
    private MovieClip myBG;
    private MovieClip green;
    private TextField timeTxt;
    /// <summary>
    /// The item or fire button inside mg. It is assigned by initUI, initUI_2, initUI_3 or initUI_4,
    /// and setItemBT, itemVisible and setFireRect all depend on it.
    /// </summary>
    private MovieClip itemBT;
    private int curItem;

    /// <summary>
    /// Stretches the background symbol over the whole screen with scales of Screen.width/32 and
    /// Screen.height/32 and makes it nearly transparent, so a tap anywhere is caught. Only _id -3
    /// and -4 attach a handler and set userData. For any other _id the clip is added with neither.
    /// </summary>
    public virtual void makeBlank(int _id)
    {
        myBG = new MovieClip("horiSWF/pannel.swf:bgScene2");
        myBG.scaleX = Screen.width / 32f;
        myBG.scaleY = Screen.height / 32f;
        myBG.alpha = 0.01f;
        stage.addChild(myBG);
        if (_id == -3)
        {
            myBG.userData = 0;
            myBG.addEventListener(MouseEvent.CLICK, gameEnter);
        }
        else if (_id == -4)
        {
            myBG.userData = 1;
            myBG.addEventListener(MouseEvent.CLICK, nextPlay);
        }
    }

    public virtual void removeIntro()
    {
        
    }

    public virtual void dspballCnt(int num)
    {
        // Reads the "ballCnt" text field inside mg.
        TextField txt = mg.getChildByName<TextField>("ballCnt");
        txt.text = num.ToString();
    }

    public virtual void tutoPage(int num)
    {
        // Shows the tutorial clip inside mg and holds it on page num, which is used directly as a
        // frame number.
        MovieClip tMC = mg.getChildByName<MovieClip>("tuto");
        tMC.visible = true;
        tMC.gotoAndStop(num);
    }

    public virtual void tutoVisible(bool res)
    {
        MovieClip tMC = mg.getChildByName<MovieClip>("tuto");
        tMC.visible = res;
    }

    public virtual void tutoVisible2(bool res)
    {
    }

    public virtual void goTuto(int num)
    {
    }

    public virtual void removeTutoTxt()
    {
        // These "tutoTxt" and "tuto" clips are looked up on the stage, not inside mg. They are
        // separate from the "tuto" child that tutoPage and tutoVisible use.
        MovieClip tfc = stage.getChildByName<MovieClip>("tutoTxt");
        stage.removeChild(tfc);

        MovieClip tMC = stage.getChildByName<MovieClip>("tuto");
        stage.removeChild(tMC);
    }

    /// <summary>
    /// Adds the ready button at the centre, 75% down the screen, and registers it with id 15. In
    /// btPress that id forwards to main.mSluger.touchClick.
    /// </summary>
    public virtual void loadTouch()
    {
        MovieClip tempMC = new MovieClip("horiSWF/gameUI.swf:readyBT");
        tempMC.name = "mTouch";
        stage.addChild(tempMC);
        tempMC.x = Screen.width / 2f;
        tempMC.y = Screen.height * 0.75f;
        tempMC.scaleX = tempMC.scaleY = biY;
        CmyInstButton mB = new CmyInstButton(tempMC);
        mB.mPress += new myHnd(this.btPress);
        mB.id = 15;

        btArray.Add(mB);
    }

    /// <summary>
    /// Showing the button reapplies the biY scale and starts its animation. Hiding it stops the
    /// animation.
    /// </summary>
    public virtual void setTouchVisible(bool res)
    {
        MovieClip tempMC = stage.getChildByName<MovieClip>("mTouch");
        tempMC.visible = res;

        if (res)
        {
            tempMC.scaleY = tempMC.scaleX = biY;
            tempMC.play();
        }
        else
        {
            tempMC.stop();
        }
    }

    public virtual void removeTouch()
    {
        MovieClip tempMC = stage.getChildByName<MovieClip>("mTouch");
        stage.removeChild(tempMC);
    }

    /// <summary>
    /// Creates the tutorial finger hidden and stopped at the centre, 80% down the screen. When res
    /// is true it also creates "mline" at the same height. playFinger2 needs that line, while
    /// playFinger and fireFinger do not.
    /// </summary>
    public virtual void loadFinger(bool res)
    {
        MovieClip tempMC = new MovieClip("horiSWF/tuto_pitch.swf:fingerAni");
        tempMC.scaleY = tempMC.scaleX = biY;
        tempMC.name = "finger";
        tempMC.x = Screen.width / 2f;
        tempMC.y = Screen.height * 0.80f;
        tempMC.stop();
        tempMC.visible = false;
        stage.addChild(tempMC);

        if (res)
        {
            loadLine(Screen.height * 0.80f);
        }
    }

    public virtual void lineVisible(bool _res)
    {
        MovieClip tMC = stage.getChildByName<MovieClip>("mline");
        tMC.visible = _res;
    }

    /// <summary>
    /// The line starts hidden and is shown later by lineVisible or playFinger2.
    /// </summary>
    public virtual void loadLine(float _y)
    {
        MovieClip tempMC = new MovieClip("horiSWF/tuto_pitch.swf:mcLine");
        tempMC.scaleY = tempMC.scaleX = biY;
        tempMC.name = "mline";
        tempMC.x = Screen.width / 2f;
        tempMC.y = _y;
        tempMC.visible = false;
        stage.addChild(tempMC);
    }

    /// <summary>
    /// The null check lets this run after loadFinger(false), which never created the line.
    /// </summary>
    public virtual void removeLine()
    {
        MovieClip mMC = stage.getChildByName<MovieClip>("mline");

        if (mMC != null)
        {
            stage.removeChild(mMC);
        }
    }

    /// <summary>
    /// Plays the "fire" label and resets any mirroring and rotation left by playFinger. It places
    /// the finger at (80, 640) design units times biY; with biY 2 that is pixel (160, 1280).
    /// </summary>
    public virtual void fireFinger()
    {
        MovieClip tempMC = stage.getChildByName<MovieClip>("finger");

        tempMC.gotoAndPlay("fire");
        tempMC.scaleX = 1;
        tempMC.rotation = 0;
        tempMC.x = 80 * biY;
        tempMC.y = 640 * biY;
        tempMC.visible = true;
    }

    /// <summary>
    /// With res true, the finger is rotated by deg and mirrored when deg is negative: deg -20 gives
    /// rotation -20 and scaleX -1. kind 0 plays from frame 1 and any other kind plays the "short"
    /// label. With res false the finger is stopped and hidden.
    /// </summary>
    public virtual void playFinger(bool res, float deg, int kind)
    {
        MovieClip tempMC = stage.getChildByName<MovieClip>("finger");

        tempMC.x = Screen.width / 2f;
        tempMC.y = Screen.height * 0.80f;

        if (res)
        {
            tempMC.rotation = deg;

            if (deg < 0)
            {
                tempMC.scaleX = -1;
            }
            else
            {
                tempMC.scaleX = 1;
            }

            if (kind == 0)
            {
                tempMC.gotoAndPlay(1);
            }
            else
            {
                tempMC.gotoAndPlay("short");
            }
            tempMC.visible = true;
        }
        else
        {
            tempMC.stop();
            tempMC.visible = false;
        }
    }

    /// <summary>
    /// bPos.y is counted up from the bottom of the screen and converted to stage y counted down
    /// from the top. On a 768-pixel-high screen, bPos.y 200 gives y 568. "mline" is used in both
    /// branches, so loadFinger(true) or loadLine must have run first.
    /// </summary>
    public virtual void playFinger2(bool res, int type, Vector3 bPos)
    {
        MovieClip tempMC = stage.getChildByName<MovieClip>("finger");

        tempMC.x = Screen.width / 2f;
        tempMC.y = Screen.height - bPos.y;
        MovieClip mMC = stage.getChildByName<MovieClip>("mline");

        mMC.y = Screen.height - bPos.y;
        mMC.visible = true;
        if (res)
        {
            tempMC.gotoAndPlay("hit");
            tempMC.visible = true;

            // Type 0 and any type above 2 give the same upright pose. Type 1 tilts 30 degrees, and
            // type 2 tilts -30 degrees with mirroring.
            if (type == 0)
            {
                //백도어
                tempMC.rotation = 0;
                tempMC.scaleX = 1;
            }
            else if (type == 1)
            {
                //가능성
                tempMC.rotation = 30;
                tempMC.scaleX = 1;
            }
            else if (type == 2)
            {
                //슬라이더
                tempMC.rotation = -30;
                tempMC.scaleX = -1;
            }
            else
            { 
                //강속구
                tempMC.rotation = 0;
                tempMC.scaleX = 1;
            }
        }
        else
        {
            tempMC.stop();
            tempMC.visible = false;
            mMC.visible = false;
        }
    }

    /// <summary>
    /// Also removes the guide line, which removeLine tolerates being absent.
    /// </summary>
    public virtual void removeFinger()
    {
        MovieClip tempMC = stage.getChildByName<MovieClip>("finger");
        stage.removeChild(tempMC);

        removeLine();
    }

    public virtual void setItemBT(int num)
    {
        itemBT.gotoAndStop(num);
    }

    /// <summary>
    /// Unlike the other layouts, this does not call comonUI. It switches the existing mg to frame
    /// 3, so mg, btArray and the "finger" and "mline" clips must already exist. The playFinger2
    /// call looks those clips up by name and hides them.
    /// </summary>
    public virtual void initUI_4()
    {
        mg.gotoAndStop(3);
        
        playFinger2(false, 0, Vector3.zero);
        //display box
        MovieClip tMC = mg.getChildByName<MovieClip>("pauseBT");
        tMC.visible = false;

        MovieClip combo = mg.getChildByName<MovieClip>("combo");
        combo.stop();
        combo.visible = false;

        itemBT = mg.getChildByName<MovieClip>("itemBT");
        itemBT.stop();
        itemBT.visible = false;

        MovieClip score = mg.getChildByName<MovieClip>("score");
        score.visible = false;

        // id 5 is routed to the fire branch of btPress.
        CmyInstButton mB = new CmyInstButton(itemBT);
        mB.mPress += new myHnd(this.btPress);
        mB.id = 5;

        btArray.Add(mB);
    }

    /// <summary>
    /// Layout 3 adds a finger without a guide line and registers a hidden item button with id 5.
    /// </summary>
    public virtual void initUI_3()
    {
        comonUI(3);
        loadFinger(false);

        itemBT = mg.getChildByName<MovieClip>("itemBT");
        itemBT.stop();
        itemBT.visible = false;
        CmyInstButton mB = new CmyInstButton(itemBT);
        mB.mPress += new myHnd(this.btPress);
        mB.id = 5;

        btArray.Add(mB);
    }

    public virtual void initUI_2()
    {
        comonUI(2);

        MovieClip bae = mg.getChildByName<MovieClip>("EXP");
        // Screen.width / biY is the right screen edge in mg's local units.
        bae.x = Screen.width / biY;

        dspCombo(0);
        dspExp(0, 1);

        itemBT = mg.getChildByName<MovieClip>("itemBT");
        itemBT.stop();
        itemBT.visible = false;

        // Registered with id 1, which pauses the game in btPress.
        MovieClip tMC = mg.getChildByName<MovieClip>("pauseBT");
        tMC.gotoAndStop(1);
        tMC.x = Screen.width / biY;
        CmyInstButton mB = new CmyInstButton(tMC);
        mB.mPress += new myHnd(this.btPress);
        mB.id = 1;

        btArray.Add(mB);
    }

    /// <summary>
    /// Full match layout on frame 1. It right-aligns the score, EXP and pause clips and registers
    /// the pause button (id 1) and item button (id 5). It then fills every readout from zero or the
    /// current gConfig values, so gConfig and main must be ready.
    /// </summary>
    public virtual void initUI()
    {
        comonUI(1);
        //score text
        MovieClip score = mg.getChildByName<MovieClip>("score");
        score.x = Screen.width / biY;

        MovieClip bae = mg.getChildByName<MovieClip>("EXP");
        bae.x = Screen.width / biY;

        //display combo box
        MovieClip combo = mg.getChildByName<MovieClip>("combo");
        combo.stop();
        combo.visible = false;

        MovieClip tMC = mg.getChildByName<MovieClip>("pauseBT");
        tMC.gotoAndStop(1);
        tMC.x = Screen.width / biY;
        CmyInstButton mB = new CmyInstButton(tMC);
        mB.mPress += new myHnd(this.btPress);
        mB.id = 1;

        btArray.Add(mB);
        
        displayTeamScore(0, 0);
        displayPoint(0);
        displayBallCnt();
        displayOut(gConfig.outCnt);
        displayMPH(0);
        displayBase();
        
        //display box
        itemBT = mg.getChildByName<MovieClip>("itemBT");
        itemBT.stop();
        itemBT.visible = false;
        CmyInstButton mB2 = new CmyInstButton(itemBT);
        mB2.mPress += new myHnd(this.btPress);
        mB2.id = 5;

        btArray.Add(mB2);

        setSlugger(false);
        setWarning(false);
        setLeague();

        dspKKK(0, false);
    }

    /// <summary>
    /// Shows the first num % 10 of the six markers k0 to k5. For num 13 the remainder is 3, so k0
    /// to k2 are visible; for num 8 all six are visible. With res true and a nonzero remainder, it
    /// also adds a "kani" clip at the centre, 35% down the screen, and removes it two seconds
    /// later.
    /// </summary>
    public virtual void dspKKK(int num, bool res)
    {
        MovieClip kMC = mg.getChildByName<MovieClip>("kcount");
        num %= 10;

        for (int i = 0; i < 6; i++)
        {
            MovieClip tf = kMC.getChildByName<MovieClip>("k" + i);
            if (i < num)
            {
                tf.visible = true;
            }
            else
            {
                tf.visible = false;
            }
        }

        if (res && num > 0)
        {
            MovieClip nMC = new MovieClip("horiSWF/gameUI.swf:kani");
            nMC.x = Screen.width / 2f / biY;
            nMC.y = Screen.height * 0.35f / biY;
            nMC.name = "kani";
            mg.addChild(nMC);

            // The string form of StartCoroutine passes 2.0f as the wTime argument of removeKani.
            StartCoroutine("removeKani", 2.0f);
        }
    }

    IEnumerator removeKani(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        // Removes the clip that mg returns for the name "kani" once the wait has passed.
        MovieClip nMC = mg.getChildByName<MovieClip>("kani");
        mg.removeChild(nMC);
    }

    /// <summary>
    /// When lev[1] is 0, the frame is lev[0] + 1; otherwise it is lev[1] + 5. For example, {2, 0}
    /// gives frame 3 and {2, 1} gives frame 6.
    /// </summary>
    public virtual void setLeague()
    {
        MovieClip leagMC = mg.getChildByName<MovieClip>("leag");
        leagMC.x = Screen.width / biY;
        int[] lev = gConfig.leagueLevel;
        int rank = lev[1];

        if (rank == 0)
        {
            leagMC.gotoAndStop(lev[0] + 1);
        }
        else
        {
            leagMC.gotoAndStop(rank + 5); 
        }
        return;
    }

    /// <summary>
    /// Showing the clip also applies gConfig.chgLanguageMC to it and turns the warning on. Hiding
    /// it stops only this clip and leaves the warning as it was.
    /// </summary>
    public virtual void setSlugger(bool res)
    {
        MovieClip nMC = mg.getChildByName<MovieClip>("slugger");
        nMC.x = Screen.width / 2f / biY;
        nMC.visible = res;

        if (res)
        {
            gConfig.chgLanguageMC(nMC);
            setWarning(res);
        }
        else
        {
            nMC.stop();
        }
    }

    /// <summary>
    /// The clip's animation runs only while it is visible.
    /// </summary>
    public virtual void setWarning(bool res)
    {
        MovieClip nMC = mg.getChildByName<MovieClip>("warning");
        nMC.x = Screen.width / 2f / biY;

        if (res)
        {
            nMC.play();
        }
        else
        {
            nMC.stop();
        }

        nMC.visible = res;
    }

    /// <summary>
    /// Each call adds a new name clip into "rightInfo" at the fixed local offset (57, 2.3). The
    /// logo frames are the team id plus 1, because clip frames start at 1.
    /// </summary>
    public virtual void dspTeamName(string eName, string myName, int eID, int mID)
    {
        MovieClip right = mg.getChildByName<MovieClip>("rightInfo");

        MovieClip teamInfo = new MovieClip("horiSWF/font2.swf:temp2");
        right.addChild(teamInfo);
        teamInfo.x = 57f;
        teamInfo.y = 2.3f;
        TextField eTxt = teamInfo.getChildByName<TextField>("up");
        TextField mTxt = teamInfo.getChildByName<TextField>("down");

        //== 팀 네임 표시.
        eTxt.text = eName;
        mTxt.text = myName;

        MovieClip tmc0 = teamInfo.getChildByName<MovieClip>("t0");
        MovieClip tmc1 = teamInfo.getChildByName<MovieClip>("t1");

        tmc0.gotoAndStop(eID + 1);
        tmc1.gotoAndStop(mID + 1);
    }

    public virtual void gotoAndStop(int num)
    {
        mg.gotoAndStop(num);
    }

    /// <summary>
    /// Shared setup for the layouts. It enables the behaviour, starts a new button list, computes
    /// both scale factors, adds mg scaled by biY and switches it to layout frame num. It then
    /// centres the curve arrow in mg's local units and hides it.
    /// </summary>
    public virtual void comonUI(int num)
    {
        enabled = true;
        gConfig = CgameData.instance;

        btArray = new ArrayList();

        biX = Screen.width / 768f;
        biY = Screen.height / 768f;

        mg = new MovieClip("horiSWF/gameUI.swf:screen");

        mg.scaleY = mg.scaleX = biY;
        stage.addChild(mg);

        mg.gotoAndStop(num);

        MovieClip arrow = mg.getChildByName<MovieClip>("newArrow");
        arrow.x = Screen.width / 2f / biY;
        arrow.y = Screen.height * 0.5f / biY;
        displayArrow(false);
    }
    public virtual void dspTeamLogo(int a, int b)
    {
    }
    public virtual void displayOutTxt(int a)
    {
        // Reads the "out" text field placed directly in mg.
        TextField num = mg.getChildByName<TextField>("out");
        num.text = a.ToString();
    }

    /// <summary>
    /// a goes to the upper score field and b to the lower one.
    /// </summary>
    public virtual void displayTeamScore(int a, int b)
    {
        MovieClip right = mg.getChildByName<MovieClip>("rightInfo");
        TextField eTxt = right.getChildByName<TextField>("upScore");
        TextField mTxt = right.getChildByName<TextField>("downScore");

        eTxt.text = a.ToString();
        mTxt.text = b.ToString();
    }

    /// <summary>
    /// Has an effect only in the progress and season modes. A speed of 0 parks the clip on frame 1.
    /// Any other speed is rounded down and written before the clip replays from frame 1, so 91.7 is
    /// shown as "91".
    /// </summary>
    public virtual void displayMPH(float a)
    {
        if (gConfig.gameMode == (int)eGameMode.GM_PROGRESS ||
            gConfig.gameMode == (int)eGameMode.GM_SEASON)
        {
            MovieClip right = mg.getChildByName<MovieClip>("rightInfo");
            MovieClip mph = right.getChildByName<MovieClip>("mph");

            if (a == 0)
            {
                mph.gotoAndStop(1);
            }
            else
            {
                MovieClip txtMC = mph.getChildByName<MovieClip>("txtMC");
                TextField tf = txtMC.getChildByName<TextField>("txt");
                // FloorToInt returns a whole number, so ToString prints no fraction.
                a = Mathf.FloorToInt(a);
                tf.text = a.ToString();

                mph.gotoAndPlay(1);
            }
        }
    }

    public virtual void displayGold(int a)
    {
    }

    public virtual void displayPoint(int a)
    {
    }

    /// <summary>
    /// Season mode only. The gauge is clipped to 177 * stamina / maxStamina pixels wide: 30 of 60
    /// gives 88.5. A stamina below 1 hides the gauge. The text uses the "#,###0" pattern, which
    /// adds group separators, so 12345 becomes "12,345" under the current culture.
    /// </summary>
    public virtual void dspStamina()
    {
        if (gConfig.gameMode == (int)eGameMode.GM_SEASON)
        {
            MovieClip score = mg.getChildByName<MovieClip>("score");

            MovieClip gauge = score.getChildByName<MovieClip>("gauge");
            int stamina = gConfig.stamina;

            if (stamina < 1)
            {
                gauge.visible = false;
            }
            else
            {
                gauge.visible = true;
                gauge.clipRect = new Rect(0, 0, 177f * stamina / gConfig.maxStamina, 32);
            }

            TextField tf = score.getChildByName<TextField>("txt");
            tf.text = string.Format("{0:#,###0}", stamina);
        }
    }

    /// <summary>
    /// In season mode, a _bae below 2 hides the "bae" clip and any higher value selects that frame.
    /// The gauge shows the experience within the current level plus totalPoint, relative to
    /// getNextExp. The text field shows num in every mode.
    /// </summary>
    public virtual void dspExp(int num, int _bae)
    {
        MovieClip bae = mg.getChildByName<MovieClip>("EXP");

        if (gConfig.gameMode == (int)eGameMode.GM_SEASON)
        {
            MovieClip baeLev = bae.getChildByName<MovieClip>("bae");
            MovieClip gauge = bae.getChildByName<MovieClip>("gauge");

            if (_bae < 2)
            {
                baeLev.stop();
                baeLev.visible = false;
            }
            else
            {
                baeLev.gotoAndStop(_bae);
            }

            int lv = gConfig.expLevel; 
            float curExp = gConfig.getCurExp(lv, gConfig.exp) + gConfig.totalPoint;

            if (curExp == 0)
            {
                gauge.visible = false;
            }
            else
            {
                gauge.visible = true;
                // For example, 50 of 200 points needed gives a width of 177 * 50 / 200 = 44.25.
                gauge.clipRect = new Rect(0, 0, 177 * curExp / gConfig.getNextExp(lv), 32);
            }
        }

        TextField tf = bae.getChildByName<TextField>("txt");
        tf.text = string.Format("{0:#,###0}", num);
    }

    public virtual void displayRemain(int a)
    {
        TextField num = mg.getChildByName<TextField>("remain");
        num.text = a.ToString();
    }

    /// <summary>
    /// 0 selects frame 1 and any other value selects frame 2.
    /// </summary>
    public virtual void dspHalf(int num)
    {
        MovieClip right = mg.getChildByName<MovieClip>("rightInfo");
        MovieClip half = right.getChildByName<MovieClip>("half");

        if (num == 0)
        {
            half.gotoAndStop(1);
        }
        else
        {
            half.gotoAndStop(2);
        }
    }

    public virtual void displayBallCnt()
    {
        // Ball and strike counts come from gConfig and the pitch total from main, so main must be
        // assigned before this runs.
        MovieClip right = mg.getChildByName<MovieClip>("rightInfo");

        TextField bTF = right.getChildByName<TextField>("ball");
        TextField sTF = right.getChildByName<TextField>("strike");
        TextField pTF = right.getChildByName<TextField>("pitch");

        bTF.text = gConfig.ballCnt.ToString();
        sTF.text = gConfig.strikeCnt.ToString();
        pTF.text = main.totalPitch.ToString();
    }

    /// <summary>
    /// Markers o_0 to o_2 are shown up to the out count. The newest marker replays from frame 2 and
    /// the others rest on frame 1. Any value other than 0, 1 or 2, negatives included, takes the
    /// last branch and shows all three markers.
    /// </summary>
    public virtual void displayOut(int a)
    {
        MovieClip right = mg.getChildByName<MovieClip>("rightInfo");

        MovieClip o_0 = right.getChildByName<MovieClip>("o_0");
        MovieClip o_1 = right.getChildByName<MovieClip>("o_1");
        MovieClip o_2 = right.getChildByName<MovieClip>("o_2");

        if (a == 0)
        {
            o_0.gotoAndStop(1);
            o_1.gotoAndStop(1);
            o_2.gotoAndStop(1);
            o_0.visible = false;
            o_1.visible = false;
            o_2.visible = false;
        }
        else if (a == 1)
        {
            o_0.gotoAndPlay(2);
            o_1.gotoAndStop(1);
            o_2.gotoAndStop(1);
            o_0.visible = true;
            o_1.visible = false;
            o_2.visible = false;
        }
        else if (a == 2)
        {
            o_0.gotoAndStop(1);
            o_1.gotoAndPlay(2);
            o_2.gotoAndStop(1);
            o_0.visible = true;
            o_1.visible = true;
            o_2.visible = false;
        }
        else
        {
            o_0.visible = true;
            o_1.visible = true;
            o_2.visible = true;
            o_0.gotoAndStop(1);
            o_1.gotoAndStop(1);
            o_2.gotoAndPlay(2);
        }
    }

    /// <summary>
    /// Needs the "sboard" panel from makeScoreBoard. The inning picks the cell "inn" + inning, and
    /// half 0 lights the top row while any other value lights the bottom row.
    /// </summary>
    public virtual void boardLight(int inning, int half)
    {
        MovieClip tMC = stage.getChildByName<MovieClip>("sboard");

        MovieClip inTMC = tMC.getChildByName<MovieClip>("inn" + inning);

        if (half == 0)
        {
            MovieClip up = inTMC.getChildByName<MovieClip>("up");
            up.play();
            up.visible = true;
        }
        else
        {
            MovieClip down = inTMC.getChildByName<MovieClip>("down");
            down.play();
            down.visible = true;
        }
    }

    /// <summary>
    /// Stops and hides every light in cells 0 to 11. Cells before the current inning show both
    /// scores. The current cell shows only the top score, and only once play is in the bottom half.
    /// Later cells are blank.
    /// </summary>
    public virtual void refreshData(int[,] rArr, int inning, int half)
    {
        MovieClip tMC = stage.getChildByName<MovieClip>("sboard");

        for (int id = 0; id < 12; id++)
        {
            MovieClip inTMC = tMC.getChildByName<MovieClip>("inn" + id);
            MovieClip up = inTMC.getChildByName<MovieClip>("up");
            MovieClip down = inTMC.getChildByName<MovieClip>("down");
            up.stop();
            down.stop();
            up.visible = false;
            down.visible = false;

            TextField uTF = inTMC.getChildByName<TextField>("upTxt");
            TextField dTF = inTMC.getChildByName<TextField>("downTxt");

            // Example with inning 2 and half 1: cells 0 and 1 show both rows, cell 2 shows only
            // rArr[2, 0], and cells 3 to 10 are blank.
            if (id < inning)
            {
                uTF.text = rArr[id, 0].ToString();
                dTF.text = rArr[id, 1].ToString();
            }
            else if (id == inning)
            {
                if (half == 0)
                {
                    uTF.text = string.Empty;
                    dTF.text = string.Empty;
                }
                else
                {
                    uTF.text = rArr[id, 0].ToString();
                    dTF.text = string.Empty;
                }
            }
            else
            {
                dTF.text = string.Empty;
                uTF.text = string.Empty;
            }
        }

        // Cell 11 is then filled from rArr[11, 0] and rArr[11, 1] whatever the inning, so rArr
        // must have at least 12 rows.
        MovieClip inTMCR = tMC.getChildByName<MovieClip>("inn" + 11);
        MovieClip upR = inTMCR.getChildByName<MovieClip>("up");
        MovieClip downR = inTMCR.getChildByName<MovieClip>("down");
        upR.stop();
        downR.stop();

        TextField uTFR = inTMCR.getChildByName<TextField>("upTxt");
        TextField dTFR = inTMCR.getChildByName<TextField>("downTxt");

        uTFR.text = rArr[11, 0].ToString();
        dTFR.text = rArr[11, 1].ToString();
    }

    /// <summary>
    /// Because of the break, at most one stage child with the given name is removed. When none
    /// exists, the loop repeats the same empty lookup numChildren times.
    /// </summary>
    public virtual void chkNameAndRemove(string _name)
    {
        //같은 이름 있으면 삭제....
        int numC = stage.numChildren;

        for (int ii = 0; ii < numC; ii++)
        {
            MovieClip tMC = stage.getChildByName<MovieClip>(_name);

            if (tMC != null)
            {
                if (tMC.name.Equals(_name))
                {
                    stage.removeChild(tMC);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Shows a mission-complete panel at the top centre of the screen. When sysLang is 2 or 3, the
    /// message comes from a frame of the "han" clip and the text field is left empty. Frame mNum +
    /// 1 is used for sysLang 2 and mNum + 21 for sysLang 3, so mNum 4 gives frame 5 or 25. Other
    /// languages hide "han" and show _txt.
    /// </summary>
    public virtual void makeMissionOK(string _txt, string _gold, int mNum)
    {
        MovieClip tempMC = new MovieClip("horiSWF/pannel.swf:mComplete");
        tempMC.scaleY = tempMC.scaleX = biY;
        tempMC.x = Screen.width * 0.5f;
        tempMC.y = 0;
        MovieClip tMC = tempMC.getChildByName<MovieClip>("mc");

        MovieClip title = tMC.getChildByName<MovieClip>("title");
        title.gotoAndStop(2);

        MovieClip han = tMC.getChildByName<MovieClip>("han");
        TextField tf = tMC.getChildByName<TextField>("txt");

        int sLang = gConfig.sysLang;
        if (sLang == 2)
        {
            han.visible = true;
            han.gotoAndStop((mNum + 1));
            tf.text = string.Empty;
        }
        else if (sLang == 3)
        {
            han.visible = true;
            han.gotoAndStop((mNum + 1 + 20));
            tf.text = string.Empty;
        }
        else
        {
            han.stop();
            han.visible = false;
            tf.text = _txt;
        }

        TextField gtf = tMC.getChildByName<TextField>("gold");

        gtf.text = _gold;
        // The panel removes itself through _onMission.
        tempMC.addEventListener("ENTER_FRAME", _onMission);
        stage.addChild(tempMC);
    }

    public virtual void _onMission(CEvent e)
    {
        MovieClip tMC = e.target as MovieClip;
        // The first enter-frame after frame 50 detaches the handler and removes the panel.
        if (tMC.currentFrame > 50)
        {
            tMC.removeEventListener("ENTER_FRAME", _onMission);
            stage.removeChild(tMC);
        }
    }

    /// <summary>
    /// Lighter setup for screens that never build mg. It sets the shared data, a new button list
    /// and biY, but not biX.
    /// </summary>
    public virtual void initConfig()
    {
        gConfig = CgameData.instance;


        btArray = new ArrayList();
        enabled = true;

        biY = Screen.height / 768f;
    }

    public virtual void makeAttack()
    {
    }

    //변수들
    private int[] oldVisible;
    #region  스코어보드 효과
    public CsceneController mScenenCnr;

    public virtual void stopScoreAni(int num)
    {
        // Needs the "nAni" clip added by scoreAni. num picks a label, so 3 plays "to3".
        MovieClip sBoard = stage.getChildByName<MovieClip>("sboard");
        MovieClip nAni = sBoard.getChildByName<MovieClip>("nAni");

        nAni.gotoAndPlay("to" + num);
    }

    /// <summary>
    /// An older "sboard" is removed first, so the name lookups made by other methods find the new
    /// panel.
    /// </summary>
    public virtual void makeScoreBoard(int[,] rArr, int inning, int half, string eName, string myName)
    {
        chkNameAndRemove("sboard");

        MovieClip tempMC = new MovieClip("horiSWF/pannel.swf:sboard");
        tempMC.name = "sboard";
        tempMC.userData = "sboard";
        tempMC.scaleY = tempMC.scaleX = biY;
        tempMC.x = Screen.width * 0.5f;
        stage.addChild(tempMC);

        TextField tt0 = tempMC.getChildByName<TextField>("txt0");
        TextField tt1 = tempMC.getChildByName<TextField>("txt1");
        tt0.text = eName;
        tt1.text = myName;

        refreshData(rArr, inning, half);
    }

    public virtual void sboardVisible(bool res)
    {
        MovieClip tempMC = stage.getChildByName<MovieClip>("sboard");
        tempMC.visible = res;
    }

    /// <summary>
    /// Resets the bottom light of the previous inning, then creates nAni over the current inning's
    /// cell. Its clipRect (8, 0, 48, 60) masks it to a window. In the top half the top text is
    /// blanked and lit at the cell's y. In the bottom half the bottom text is blanked and the clip
    /// sits 64 local units lower.
    /// </summary>
    public virtual void scoreAni(int inning, int half)
    {
        MovieClip tMC = stage.getChildByName<MovieClip>("sboard");
        int sub = inning - 1;

        // Stops the bottom-half light of the previous inning.
        if (sub >= 0)
        {
            MovieClip inTMC = tMC.getChildByName<MovieClip>("inn" + (inning - 1));
            MovieClip down = inTMC.getChildByName<MovieClip>("down");
            down.gotoAndStop(1);
        }

        MovieClip inTMC2 = tMC.getChildByName<MovieClip>("inn" + inning);
        // Stored in the nAni field so removeAni can take this exact instance back out.
        nAni = new MovieClip("horiSWF/pannel.swf:nAni");
        nAni.name = "nAni";
        nAni.clipRect = new Rect(8, 0, 48, 60);
        nAni.x = inTMC2.x;

        if (half == 0)
        {
            TextField tf = inTMC2.getChildByName<TextField>("upTxt");
            tf.text = string.Empty;
            nAni.y = inTMC2.y;

            MovieClip up = inTMC2.getChildByName<MovieClip>("up");
            up.visible = true;
            up.play();
        }
        else
        {
            TextField tf = inTMC2.getChildByName<TextField>("downTxt");
            tf.text = string.Empty;
            nAni.y = inTMC2.y + 64;
        }

        tMC.addChild(nAni);
    }

    private MovieClip nAni;
    /// <summary>
    /// Removes only the most recent clip made by scoreAni.
    /// </summary>
    public virtual void removeAni()
    {
        MovieClip sBoard = stage.getChildByName<MovieClip>("sboard");
        sBoard.removeChild(nAni);
    }

    /// <summary>
    /// Removes any running nAni, starts the inning's bottom light and writes a random figure into
    /// that inning's top text. The num argument is not read.
    /// </summary>
    public virtual void changeBoardScore(int inning, int num)
    {
        MovieClip tMC = stage.getChildByName<MovieClip>("sboard");

        MovieClip nyAni = tMC.getChildByName<MovieClip>("nAni");

        if (nyAni != null)
        {
            tMC.removeChild(nyAni);
        }

        MovieClip inTMC2 = tMC.getChildByName<MovieClip>("inn" + inning);
        MovieClip down = inTMC2.getChildByName<MovieClip>("down");
        down.play();

        TextField txt = inTMC2.getChildByName<TextField>("upTxt");

        //변화...
        int inum = 0;
        // The upper bound is exclusive, so v runs from 0 to 99. v 1 gives 5 and v 2 gives 4. v 0,
        // 3 and 4 give 3, v 5 to 7 give 2, v 8 to 14 give 1, and the remaining 85 values leave 0.
        int v = UnityEngine.Random.Range(0, 100);
        if (v == 1) inum = 5;
        else if (v == 2) inum = 4;
        else if (v < 5) inum = 3;
        else if (v < 8) inum = 2;
        else if (v < 15) inum = 1;

        txt.text = inum.ToString(); 
    }

    /// <summary>
    /// Needs the panel to exist; the lookup result is passed to removeChild without a check.
    /// </summary>
    public virtual void removeSboard()
    {
        MovieClip tMC = stage.getChildByName<MovieClip>("sboard");
        stage.removeChild(tMC);
    }
    #endregion

    //== 골드박스 관련.
    public virtual void displayGoldBox()
    {
        // Reads the count from main and writes it into the gold box inside mg. dspGoldBox writes
        // into pInfo instead.
        MovieClip goldBox = mg.getChildByName<MovieClip>("goldBox");
        TextField txt = goldBox.getChildByName<TextField>("txt");
        txt.text = main.curGoldBall.ToString();
    }

    public virtual void progressVisible(bool res)
    {
    }
    public virtual void displayProgress(int[] level, int[] winArr, int cnt, int[] winLost)
    {
    }


    /// <summary>
    /// Showing the "cleared" clip replays it from frame 2. Hiding it parks it on frame 1.
    /// </summary>
    public virtual void displayClear(bool res)
    {
        MovieClip tMC = mg.getChildByName<MovieClip>("cleared");
        if (res)
        {
            tMC.gotoAndPlay(2);
        }
        else
        {
            tMC.gotoAndStop(1);
        }
        tMC.visible = res;
    }

    public virtual void displayInning(int num)
    {
        MovieClip right = mg.getChildByName<MovieClip>("rightInfo");

        TextField autoScoreTF = right.getChildByName<TextField>("inn");
        // The inning is counted from zero, so 0 is shown as "1".
        autoScoreTF.text = (num + 1).ToString();
    }

    /// <summary>
    /// Shown only when res is true and |curvePower| is above 0.5. The gauge is then 226 *
    /// |curvePower| / 5 pixels wide, so a power of -2.5 gives 113 pixels with the arrow mirrored,
    /// and a power of 5 fills all 226.
    /// </summary>
    public virtual void displayArrow(bool res)
    {
        MovieClip arrow = mg.getChildByName<MovieClip>("newArrow");
        arrow.visible = res;

        if (res == false) return;

        float ck = gConfig.curvePower;

        if (Mathf.Abs(ck) <= 0.5f)
        {
            arrow.visible = false;
        }
        else
        {
            MovieClip gauge = arrow.getChildByName<MovieClip>("gauge");
            gauge.clipRect = new Rect(0, 0, 226 * Mathf.Abs(gConfig.curvePower) / 5f, 36);

            if (ck < 0)
            {
                arrow.scaleX = -1;
            }
            else
            {
                arrow.scaleX = 1;
            }
        }
    }

    //점수 올라가는 표시
    public virtual void displayScore(int num, Vector2 pos)
    {
        // A score of zero or less shows no popup.
        if (num <= 0) return;

        displayPoint(gConfig.totalPoint);

        MovieClip nf = new MovieClip("horiSWF/gameUI.swf:nScore");
        mg.addChild(nf);
        // pos is in screen pixels and is divided by biY into mg's local units.
        nf.x = pos.x / biY;
        nf.y = pos.y / biY;
        nf.addEventListener("ENTER_FRAME", _onScore);

        MovieClip mc = nf.getChildByName<MovieClip>("mc");
        nf.visible = true;
        TextField tf = mc.getChildByName<TextField>("txt");
        tf.text = "+" + num;
    }

    /// <summary>
    /// Removes the popup from mg once its timeline passes frame 30.
    /// </summary>
    public virtual void _onScore(CEvent e)
    {
        MovieClip tMC = e.target as MovieClip;
        if (tMC.currentFrame > 30)
        {
            mg.removeChild(tMC);
        }
    }

    public virtual void clearScore()
    {
    }

    //베이스 그리기
    public virtual void displayBase()
    {
        // Shows the three runner markers ru_0 to ru_2 from gConfig.baseArr. An entry of 0 hides
        // its marker; any other value shows it and plays it from frame 1.
        MovieClip right = mg.getChildByName<MovieClip>("rightInfo");

        for (short ii = 0; ii < 3; ii++)
        {
            MovieClip base0 = right.getChildByName<MovieClip>("ru_" + ii);

            if (gConfig.baseArr[ii] == 0)
            {
                base0.gotoAndStop(1);
                base0.visible = false;
            }
            else
            {
                base0.gotoAndPlay(1);
                base0.visible = true;
            }
        }
    }
    /// <summary>
    /// Shows the next inning as gConfig.inning + 1 at the centre, 35% down the screen inside mg.
    /// The removeMC coroutine takes it away after three seconds.
    /// </summary>
    public virtual void displayNextInn()
    {
        MovieClip innMC = new MovieClip("horiSWF/gameUI.swf:innings");
        MovieClip txt = innMC.getChildByName<MovieClip>("mc");
        TextField nTF = txt.getChildByName<TextField>("txt");

        nTF.text = (gConfig.inning + 1).ToString();

        innMC.x = Screen.width / 2f / biY;
        innMC.y = Screen.height * 0.35f / biY;

        mg.addChild(innMC);
        StartCoroutine(removeMC(innMC, 3.0f));
    }
    /// <summary>
    /// Clears any earlier "resTxt" first, so only one result text is on screen. sysLang 2 loads the
    /// symbol from a different SWF. flag is used as the frame label of the inner "txt" clip.
    /// "clear" sits at 70% of the screen height and every other flag at 66%.
    /// </summary>
    public virtual void displayResult(string flag)
    {
        clearResult();

        MovieClip outMC;
        if (gConfig.sysLang == 2)
        {
            outMC = new MovieClip("horiSWF/result_kor.swf:txtAni");
        }
        else
        {
            outMC = new MovieClip("horiSWF/result.swf:txtAni");
        }

        MovieClip result = outMC.getChildByName<MovieClip>("txt");
        result.gotoAndStop(flag);

        outMC.scaleY = outMC.scaleX = biY;
        outMC.x = Screen.width / 2f;

        if (flag.Equals("clear"))
        {
            outMC.y = Screen.height * 0.7f;
        }
        else
        {
            outMC.y = Screen.height * 0.66f;
        }

        stage.addChild(outMC);
        outMC.play();

        // This name lets clearResult find the clip again.
        outMC.name = "resTxt";
        outMC.addEventListener(CEvent.ENTER_FRAME, _onResult);
    }
    /// <summary>
    /// Removes the result text once its timeline reaches frame 35.
    /// </summary>
    private void _onResult(CEvent e)
    {
        MovieClip tempMC = e.currentTarget as MovieClip;
        if (tempMC.currentFrame >= 35)
        {
            stage.removeChild(tempMC);
        }
    }
    public virtual void clearResult()
    {
        // Walks the stage children by index and removes any clip named "resTxt".
        for (int ii = 0; ii < stage.numChildren; ii++)
        {
            MovieClip tMC = stage.getChildAt(ii) as MovieClip;
            if (tMC != null)
            {
                if (tMC.name == "resTxt")
                {
                    stage.removeChild(tMC);
                }
            }
        }
    }

    /// <summary>
    /// Waits sTime seconds and then removes tMC from mg, so tMC must be a child of mg.
    /// </summary>
    IEnumerator removeMC(MovieClip tMC, float sTime)
    {
        yield return new WaitForSeconds(sTime);
        mg.removeChild(tMC);
    }

    /// <summary>
    /// The ss names line up by index with oldVisible. Calling with false shows mg, records which of
    /// the seven children were visible as 1 or 0, then hides them. Calling with true hides mg and
    /// restores those flags. A call with false must come first, because only that branch creates
    /// oldVisible.
    /// </summary>
    public virtual void onlyItemVisible(bool res)
    {
        string[] ss = new string[] {"rightInfo","combo", "kcount", "score", "EXP", "leag", "pauseBT" };

        if (res)
        {
            mg.visible = false;
            for (int ii = 0; ii < ss.Length; ii++)
            {
                MovieClip tMC = mg.getChildByName<MovieClip>(ss[ii]);

                if (oldVisible[ii] == 1)
                {
                    tMC.visible = true;
                }
                else
                {
                    tMC.visible = false;
                }
            }
        }
        else
        {
            mg.visible = true;
            oldVisible = new int[ss.Length];
            for (int ii = 0; ii < ss.Length; ii++)
            {
                MovieClip tMC = mg.getChildByName<MovieClip>(ss[ii]);
                if (tMC.visible)
                {
                    oldVisible[ii] = 1;
                }
                else
                {
                    oldVisible[ii] = 0;
                }

                tMC.visible = false;
            }
        }
    }

    public virtual void setVisible(bool res)
    {
        mg.visible = res;
    }

    /// <summary>
    /// Detaches every wrapper but keeps the list entries. Removing a new delegate works because
    /// delegates for the same method on the same object compare equal.
    /// </summary>
    public virtual void clearBTArr()
    {
        foreach (CmyInstButton cIB in btArray)
        {
            cIB.clear();
            cIB.mPress -= new myHnd(btPress);
        }
    }

    public virtual void backBtPress()
    {
    }

    /// <summary>
    /// Routes a wrapper's press by id. -4 calls backBtPress, -3 restarts the game, 1 pauses, 5
    /// fires, 15 forwards to the slugger, and 30 starts the intro sequence. Ids with no branch,
    /// such as 1000 from makeMatch, do nothing here.
    /// </summary>
    public virtual void btPress(MovieClip tMC, int id)
    {
        if (id == -4)
        {   // 다음 이닝 Press
            backBtPress();
        }
        else if (id == -3)
        {   // 다시 시작!
            clearBTArr();
            stage.removeChild(myBG);
            MovieClip tMC2 = stage.getChildByName<MovieClip>("myTouch");
            stage.removeChild(tMC2);

            removeSboard();
            main.removeMissionPop();
            main.newStart();
        }
        else if (id == 1)
        {   // PAUSE
            enableTouch = false;
            enableMouse = false;
            // A time scale of 0 also holds every WaitForSeconds coroutine, such as removeKani and
            // waitAndStart, until the scale is set back above zero.
            Time.timeScale = 0;
            main.makePausePop();
        }
        else if (id == 5)
        {
            // Stamina is charged only in season mode. While main is in SCENE_PAUSE, fireStamina is
            // charged only when mSluger.sMode is nonzero; in any other state it is always charged
            // before makeFire.
            if (gConfig.gameMode == (int)eGameMode.GM_SEASON)
            {
                ///이 시점에 슬러거 모드라면 차감하지 않게 한다.
                if (main.mainStats == (int)eMainStats.SCENE_PAUSE) //이럴때는 보유한 에너지가 변한 시점이다.
                {
                    if (main.mSluger.sMode != 0)
                    {
                        main.staminaMinus(gConfig.fireStamina);
                    }
                }
                else
                {
                    main.staminaMinus(gConfig.fireStamina);
                }
            }

            main.makeFire();   // FIRE
        }
        else if (id == 15)
        {
            main.mSluger.touchClick();
        }
        else if (id == 30)
        {
            main.mSndManager.playSnd(main.mSndManager.s_yap);
            gConfig.playCnt++;
            clearBTArr();
            // After a one-second wait, waitAndStart moves on to the tutorial or the pre-start
            // board.
            StartCoroutine("waitAndStart", 1f);

            // WrapMode.Once plays "ready" a single time instead of looping.
            main.myPitcher.animation.wrapMode = WrapMode.Once;
            main.myPitcher.animation.Play("ready");
        }
    }

    private void makeGold(int num)
    {
    }

    int mGoldCnt;
    /// <summary>
    /// Calls makeGold with the current count, waits, then counts up and repeats every 0.2 seconds
    /// while the count is at most 4. Starting from 0, that gives five calls with counts 0 to 4. The
    /// count is not reset here.
    /// </summary>
    IEnumerator co_makeGold(float wTime)
    {
        makeGold(mGoldCnt);
        yield return new WaitForSeconds(wTime);
        mGoldCnt++;
        if (mGoldCnt <= 4)
        {
            StartCoroutine("co_makeGold", 0.2f);
        }
    }

    private Vector2 startPos;
    /// <summary>
    /// On frame 5 the clip moves half of the remaining distance to startPos on each axis, with each
    /// step limited to at most 45. It plays on once both steps are below 1. A distance of 120 gives
    /// a step of 60, limited to 45. On frame 12 the handler detaches itself and the clip is removed
    /// from pInfo.
    /// </summary>
    public virtual void _onGoldAni(CEvent e)
    {
        MovieClip tMC = e.currentTarget as MovieClip;
        if (tMC.currentFrame == 5)
        {
            float ax = (startPos.x - tMC.x) * 0.5f;
            float ay = (startPos.y - tMC.y) * 0.5f;
            ax = Mathf.Min(45, ax);
            ay = Mathf.Min(45, ay);
            tMC.x += ax;
            tMC.y += ay;

            if (ax < 1 && ay < 1)
            {
                tMC.play();
            }
        }
        else if (tMC.currentFrame == 12)
        {
            tMC.removeEventListener("ENTER_FRAME", _onGoldAni);

            // A userData of 4 marks the last clip of the run, and only that clip triggers
            // waitAndStart.
            if ((int)tMC.userData == 4)
            {
                StartCoroutine("waitAndStart", 0.1f);
            }
            pInfo.removeChild(tMC);
        }
    }

    /// <summary>
    /// After the wait it calls removeIntro. It then starts the tutorial when gConfig.isTutorial is
    /// 0 and the pre-start board otherwise.
    /// </summary>
    IEnumerator waitAndStart(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        removeIntro();

        if (gConfig.isTutorial == 0)
        {
            main.sceneController.playTuto();
        }
        else
        {
            main.preStartBoard();
        }
    }

    //콤보 표시
    public virtual void dspCombo(int num)
    {
        // Only counts above 1 are shown; each update writes the number and replays the clip from
        // frame 1. A count of 0 or 1 hides it.
        MovieClip combo = mg.getChildByName<MovieClip>("combo");

        if (num > 1)
        {
            MovieClip combo2 = combo.getChildByName<MovieClip>("incombo");

            TextField comTxt = combo2.getChildByName<TextField>("txt");

            comTxt.text = num.ToString();
            combo.gotoAndPlay(1);

            combo.visible = true;
        }
        else
        {
            combo.visible = false;
        }
    }

    //박스 그리기
    public virtual void dspGoldBox(int num)
    {
        // Writes into the gold box under pInfo's "top" clip with group separators, so pInfo must
        // be assigned.
        MovieClip top = pInfo.getChildByName<MovieClip>("top");
        MovieClip goldBox = top.getChildByName<MovieClip>("goldBox");
        TextField goldTxt = goldBox.getChildByName<TextField>("txt");
        goldTxt.text = (string.Format("{0:#,###0}", num));
    }
    public virtual void dspCash(int num)
    {
        // Same format and parent as dspGoldBox, but for the cash box.
        MovieClip top = pInfo.getChildByName<MovieClip>("top");
        MovieClip cashBox = top.getChildByName<MovieClip>("cashBox");
        TextField cashTxt = cashBox.getChildByName<TextField>("txt");
        cashTxt.text = (string.Format("{0:#,###0}", num));
    }

    private void myResClick(int id)
    {
        // Sets the time scale back to 1, resuming what the pause branch of btPress froze.
        Time.timeScale = 1;
    }

    IEnumerator waitAndRemove(float wTime)
    {
        yield return new WaitForSeconds(wTime);
    }

    /// <summary>
    /// Adds a dimmed full-screen background named "myBG" (a different clip from the myBG field),
    /// then the bracket panel "match" scaled by width/1024 and centred vertically. Team ids pick
    /// logo frames as id + 1. Names come from nationalName3 for ids below 8 and from
    /// americanName3[id % 8] otherwise, so id 11 reads americanName3[3]. lev 2 shows both division
    /// pairs and lev 3 also the world pair.
    /// </summary>
    public virtual void makeMatch(int lev, int rank,
        int[] ateam, int[] bteam, int[] adivi, int[] bdivi, int[] world)
    {
        MovieClip bg = new MovieClip("horiSWF/pannel.swf:bgScene2");
        bg.name = "myBG";
        bg.scaleX = Screen.width / 32f;
        bg.scaleY = Screen.height / 32f;
        bg.alpha = 0.6f;
        stage.addChild(bg);

        MovieClip tempMC = new MovieClip("horiSWF/pannel.swf:dezin");
        tempMC.name = "match";
        biX = Screen.width / 1024f;
        tempMC.scaleY = tempMC.scaleX = biX;
        tempMC.y = (Screen.height - (tempMC.height * biX)) / 2;

        for (int ii = 0; ii < 4; ii++)
        {
            MovieClip tMC = tempMC.getChildByName<MovieClip>("nd_" + ii);
            tMC.gotoAndStop(ateam[ii] + 1);

            TextField txt = tempMC.getChildByName<TextField>("txt" + ii);
            if (ateam[ii] < 8)
            {
                txt.text = gConfig.nationalName3[ateam[ii]];
            }
            else
            {
                txt.text = gConfig.americanName3[(ateam[ii] % 8)];
            }
        }
        for (int ii = 0; ii < 4; ii++)
        {
            MovieClip tMC = tempMC.getChildByName<MovieClip>("ad_" + ii);
            tMC.gotoAndStop(bteam[ii] + 1);

            TextField txt = tempMC.getChildByName<TextField>("t" + ii);
            if (bteam[ii] < 8)
            {
                txt.text = gConfig.nationalName3[bteam[ii]];
            }
            else
            {
                txt.text = gConfig.americanName3[(bteam[ii] % 8)];
            }
        }

        MovieClip tnc0 = tempMC.getChildByName<MovieClip>("nc_0");
        MovieClip tnc1 = tempMC.getChildByName<MovieClip>("nc_1");
        MovieClip tac0 = tempMC.getChildByName<MovieClip>("ac_0");
        MovieClip tac1 = tempMC.getChildByName<MovieClip>("ac_1");
        MovieClip tw0 = tempMC.getChildByName<MovieClip>("w0");
        MovieClip tw1 = tempMC.getChildByName<MovieClip>("w1");

        tnc0.visible = false;
        tnc1.visible = false;
        tac0.visible = false;
        tac1.visible = false;
        tw0.visible = false;
        tw1.visible = false;

        MovieClip line0 = tempMC.getChildByName<MovieClip>("line0");
        MovieClip line1 = tempMC.getChildByName<MovieClip>("line1");
        MovieClip line2 = tempMC.getChildByName<MovieClip>("line2");
        MovieClip line3 = tempMC.getChildByName<MovieClip>("line3");
        line0.visible = false;
        line1.visible = false;
        line2.visible = false;
        line3.visible = false;


        if (lev == 1)
        {
            // For level 1 the rank argument is replaced by gConfig.seasonRank. Ranks 0 and 3 draw
            // line0; every other rank draws line1.
            rank = gConfig.seasonRank;

            if (rank == 0 || rank == 3)
            {
                line0.visible = true;
            }
            else
            {
                line1.visible = true;
            }
        }
        else if (lev == 2)
        {
            tnc0.gotoAndStop(adivi[0] + 1);
            tnc1.gotoAndStop(adivi[1] + 1);
            tac0.gotoAndStop(bdivi[0] + 1);
            tac1.gotoAndStop(bdivi[1] + 1);
            tnc0.visible = true;
            tnc1.visible = true;
            tac0.visible = true;
            tac1.visible = true;

            line2.visible = true;
        }
        else if (lev == 3)
        {
            tnc0.gotoAndStop(adivi[0] + 1);
            tnc1.gotoAndStop(adivi[1] + 1);
            tac0.gotoAndStop(bdivi[0] + 1);
            tac1.gotoAndStop(bdivi[1] + 1);
            tw0.gotoAndStop(world[0] + 1);
            tw1.gotoAndStop(world[1] + 1);
            tnc0.visible = true;
            tnc1.visible = true;
            tac0.visible = true;
            tac1.visible = true;
            tw0.visible = true;
            tw1.visible = true;

            line3.visible = true;
        }

        MovieClip level = tempMC.getChildByName<MovieClip>("levels");
        level.gotoAndStop(lev);

        stage.addChild(tempMC);

        // The whole panel is one button with id 1000 and noScale set.
        CmyInstButton myButton = new CmyInstButton(tempMC);
        myButton.mPress += new myHnd(this.btPress);
        myButton.id = 1000;
        myButton.noScale = true;

        btArray.Add(myButton);
    }

    public virtual void itemVisible(bool res)
    {
        itemBT.visible = res;
    }

    /// <summary>
    /// Clips the 126-pixel gauge from the top. A num below 1 shows it full, and 3 or above hides
    /// it. In between the height is (3 - num) / 3 * 126, so 1 gives 84 and 2 gives 42.
    /// </summary>
    public virtual void setFireRect(int num)
    {
        MovieClip gauge = itemBT.getChildByName<MovieClip>("gauge");
        if (num < 1)
        {
            gauge.visible = true;
            gauge.clipRect = new Rect(0, 0, 126, 126);
        }
        else if(num >= 3)
        {
            gauge.visible = false;
        }
        else
        {
            float yy = (3 - num) / 3f * 126;
            gauge.clipRect = new Rect(0, 0, 126, yy);
        }
    }

    /// <summary>
    /// Full teardown of the HUD. It detaches and empties the button list, removes mg from the stage
    /// and disables the behaviour.
    /// </summary>
    public virtual void clear()
    {
        foreach (CmyInstButton cIB in btArray)
        {
            cIB.clear();
            cIB.mPress -= new myHnd(btPress);
        }

        btArray.Clear();
        stage.removeChild(mg);
        this.enabled = false;
    }
}
