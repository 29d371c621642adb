/*
 * Controls one fielder through an integer `step` state machine that FixedUpdate checks on every
 * physics tick. chkSubi2 (or setTar and startDenfense) picks a target and a step; FixedUpdate
 * moves the fielder and calls catchCheck; after a catch, throwBall_base either runs the ball to a
 * base (catchAndRun to step 4 or 9) or throws it through BallToBase or BallToTwo, which call
 * main.throwBall. goMyBase sends a fielder to cover a base or back to oriPos (step 7). Fielders
 * read and write each other's step, isCanCatch, myArriveTime, isBaseCover and onBase through
 * main.subiArr to decide who chases and who covers. All of them share main.bulletObj and
 * main.isCatch, so the first catch blocks every other fielder's catchCheck.
 */
using UnityEngine;
using System.Collections;


public class Csubi : MonoBehaviour
{
    #region var
    /// <summary>
    /// Current ground goal. setTar, chkSubi2, goMyBase and throwBall_base overwrite it, and steps 9
    /// and 300 refresh it from targetMan on every tick.
    /// </summary>
    public Vector3 tarPos;

    /// <summary>
    /// Run speed used for intercept timing in chkSubi2 and for movement in the SUBI_STEP_HIT and
    /// 200 steps; most other steps move at main.subiPowSpeed instead.
    /// </summary>
    public float speed;

    /// <summary>
    /// State read by FixedUpdate; 100 is the resting state that most actions end in, and 7 marks
    /// "heading to my base", which peers test.
    /// </summary>
    public int step = 0;

    /// <summary>
    /// Ball shown in the hand: hidden in Start, shown on a catch, hidden again once main.throwBall
    /// has been called.
    /// </summary>
    public Transform myBall;

    /// <summary>
    /// Renderer whose material slots are 0 uniform, 1 face and 2 glove, as the change* methods use
    /// them.
    /// </summary>
    public Transform myBody;
    public Transform myCap;

    public Cmain main;

    /// <summary>
    /// Position id that the code branches on: 1 and 3 share base 1, 100 and 0 share base 0, 2
    /// covers base 2, and 4 to 6 may throw to base 1 through BallToTwo.
    /// </summary>
    public int sID;

    /// <summary>
    /// Base index from main.chkThrowPoint; -1 means no throw target, and reset restores -1.
    /// </summary>
    public int targetRu;

    public int uni_id = 0;

    public int ufa_id = 0;

    public bool _rot = false;

    /// <summary>
    /// Position stored by initSubi; goMyBase returns here when a partner already covers the base,
    /// so initSubi must run first or the default (0,0,0) is used.
    /// </summary>
    Vector3 oriPos;

    public Transform bodyPos;

    /// <summary>
    /// Passed as wTime to BallToBase, so it is the gap between starting the throw animation and
    /// calling main.throwBall.
    /// </summary>
    public float throwInterval;

    /// <summary>
    /// Set on reaching a base in step 4 or in step 7 with isBaseCover; makes BallToBase throw with
    /// no delay and makes throwers choose this fielder as baseMan.
    /// </summary>
    public bool onBase;

    float runAng;

    /// <summary>
    /// Claims a base so the partner fielder in goMyBase goes back to oriPos instead of to the same
    /// base.
    /// </summary>
    public bool isBaseCover;

    public float subiArea;

    /// <summary>
    /// When true, reset mirrors the model by making localScale.x negative.
    /// </summary>
    public bool isLeft = false;

    /// <summary>
    /// Limit for both the sideways distance to the ball line and the run distance in chkSubi2;
    /// beyond it the fielder gives up and calls goMyBase.
    /// </summary>
    public float mRange;

    /// <summary>
    /// Dive speed for step 10, set only in catchCheck when a dive starts and zeroed by reset.
    /// </summary>
    float resSpeed;

    float jumpSpeed;

    /// <summary>
    /// Chance from 0 to 1 of a fumble, compared with Random.Range(0f, 1f) in catchCheck.
    /// </summary>
    public float errorValue;

    /// <summary>
    /// Horizontal catch radius in catchCheck (1.8 times larger while diving), also subtracted from
    /// the run distance in chkSubi2.
    /// </summary>
    public float xSubiDis;

    /// <summary>
    /// Base catch height; catchCheck adds bodyPos.position.y to it outside a dive.
    /// </summary>
    float ySubiDis = 6f;

    /// <summary>
    /// Dive outcome: 0 pending, -1 fumbled, 1 ground ball gathered, 2 ball caught in the air.
    /// chkSubi2 resets it to 0.
    /// </summary>
    int jumpCatch;

    /// <summary>
    /// Set by chkSubi2 when no intercept exists; catchCheck then tests once whether a dive can
    /// reach the ball.
    /// </summary>
    bool jumpChk = false;

    Vector3 ballDirV;

    Vector3 ballSpeed;

    float ballArriveTime;

    /// <summary>
    /// Seconds to reach tarPos at speed; reset sets 50 so any real estimate from a partner wins the
    /// comparison in chkSubi2.
    /// </summary>
    public float myArriveTime;

    public bool isCanCatch = false;

    float jumpTime;

    float startRunTime;

    float ang;

    /// <summary>
    /// Receiver handed to main.throwBall; chosen in throwBall_base or BallToTwo.
    /// </summary>
    public Csubi baseMan;

    /// <summary>
    /// Runner chased in step 9 or tagged in step 300.
    /// </summary>
    public Cplayer targetMan;
    #endregion


    void Awake()
    {
        step = 0;
    }
    void Start()
    {
        isLeft = false;
        myBall.gameObject.SetActive(false);
    }


    /// <summary>
    /// Records the starting spot for later returns through goMyBase.
    /// </summary>
    public void initSubi()
    {
        oriPos = transform.position;
    }
    public void initData()
    {
    }

    public void ballOn(bool res)
    {
        myBall.gameObject.SetActive(res);
    }

    public void changeScale(float dx)
    {
    }
    /// <summary>
    /// Places the fielder 30 units to the side of _tarPos and 5 back, then aims at a point 8.17
    /// units from _tarPos along the line to that start. Example with _tarPos (10,0,20): x is not
    /// negative, so offsetX is -30 and tPos is (-20,0,15); dirV is (-30,0,-5) normalized to
    /// (-0.986,0,-0.164), scaled to (-8.06,0,-1.34), giving tarPos about (1.94,0,18.66). An x of
    /// exactly 0 also takes the -30 side.
    /// </summary>
    public void setTar(Vector3 _tarPos, float dTime)
    {
        float offsetX = 30f;

        if (_tarPos.x < 0)
        {
            offsetX = 30f;
        }
        else
        {
            offsetX = -30;
        }
        Vector3 tPos = new Vector3(_tarPos.x + offsetX, 0, _tarPos.z - 5f);
        Vector3 dirV = tPos - _tarPos;
        dirV.Normalize();

        dirV *= 8.17f;
        tarPos = _tarPos + dirV;

        transform.position = tPos;

        animation.wrapMode = WrapMode.Loop;
        animation.Play("run");
    }

    void myDebug(string msg) { }

    /// <summary>
    /// Keeps a fielder within 50 units of the ball chasing it through SUBI_STEP_FINALSTOP; farther
    /// away it idles at step -1, which only turns to face the ball.
    /// </summary>
    void chkStepSix()
    {
        float dis = Vector3.Distance(main.bulletObj.position, transform.position);
        if (dis < 50f)
        {
            step = CgameConstant.SUBI_STEP_FINALSTOP;
        }
        else
        {
            idleAni();
            step = -1;
        }
    }

    /// <summary>
    /// One branch runs per physics tick, chosen by step; Time.deltaTime here is the fixed timestep,
    /// so the speeds are units per second.
    /// </summary>
    void FixedUpdate()
    {
        // Covering a base. Within 0.5 units the fielder counts as on the base and the out check
        // runs. sID 3 reports base 1 because it covers first, and sID 100 base 0.
        if (step == 4)
        {
            Vector3 dirV = tarPos - transform.position;
            dirV.y = 0f;
            if (dirV.magnitude > 0.5f)
            {
                dirV.Normalize();
                // Base runs use 1.3 times main.subiPowSpeed, faster than the chase in the
                // SUBI_STEP_FINALSTOP branch.
                transform.position += dirV * main.subiPowSpeed * 1.3f * Time.deltaTime;
                transform.LookAt(tarPos);
            }
            else
            {
                onBase = true;
                idleAni();
                step = 100;
                if (sID == 3)
                {
                    main.baseOutCheck(1);
                }
                else if (sID == 100)
                {
                    main.baseOutCheck(0);
                }
                else
                {
                    main.baseOutCheck(sID);
                }
                // A follow-up throw happens only while main.gConfig.outCnt is below 3; otherwise
                // the fielder stays idle at step 100.
                if (main.gConfig.outCnt < 3)
                    throwBall_base();
            }
        }

        //타구...
        else if (step == CgameConstant.SUBI_STEP_FINALSTOP)
        {
            if (main.bulletObj != null)
            {
                animation.wrapMode = WrapMode.Loop;
                animation.Play("run");
                // Chases the ball's ground projection, so the fielder runs under a fly ball rather
                // than toward its height.
                Vector3 dPos = main.bulletObj.position;
                dPos.y = 0;
                transform.LookAt(dPos);
                Vector3 dirV = dPos - transform.position;
                dirV.y = 0f;
                dirV.Normalize();

                transform.position += dirV * main.subiPowSpeed * Time.deltaTime;
                float dz = dPos.z - transform.position.z;
                // The ball is more than 10 units behind the fielder in z; fielders with sID 0 to 3
                // or 100 give up and cover their base, while the others keep chasing.
                if (dz < -10f)
                {
                    jumpChk = false;
                    if (sID < 4 || sID == 100)
                    {
                        goMyBase();
                    }

                }
                // Runs on every tick, so a ball that comes within reach during the chase is caught
                // at once.
                catchCheck();
            }
        }
        // go myBase
        else if (step == 7)
        {
            Vector3 dPos = tarPos;
            transform.LookAt(dPos);
            Vector3 dirV = dPos - transform.position;

            // The distance includes y, and the run clip is restarted only after it ends because it
            // plays with WrapMode.Once.
            if (dirV.magnitude > 1f)
            {
                if (!animation.isPlaying)
                {
                    animation.wrapMode = WrapMode.Once;
                    animation.Play("run");
                }
                dirV.Normalize();
                transform.position += dirV * main.subiPowSpeed * 1.2f * Time.deltaTime;
            }
            else
            {
                // On arrival the fielder snaps to the exact spot, then waits at step -2, which
                // keeps facing the ball and still checks for catches.
                transform.position = dPos;

                if (isBaseCover)
                {
                    onBase = true;
                }
                // These fielders play the base-stance clip "1ru_0"; sID 1 and 3 do so only while
                // covering.
                if (sID == 0 || (sID == 1 && isBaseCover) || (sID == 3 && isBaseCover) || (sID == 2))
                {
                    animation.wrapMode = WrapMode.Once;
                    animation.Play("1ru_0");

                }
                else
                {
                    idleAni();
                }

                step = -2;
                // Faces (0,0,50), the same direction used after a catch and by the step 10 out.
                transform.LookAt(new Vector3(0f, 0f, 50f));
            }
            catchCheck();
        }

        else if (step == CgameConstant.SUBI_STEP_HIT)
        {
            // Nothing to track once the ball object is gone.
            if (main.bulletObj == null)
                return;
            Vector3 ballPos = main.bulletObj.position;
            ballPos.y = 0;
            // The ball is already more than 5 units nearer in z than the intercept point, so the
            // fielder missed it and either covers a base or falls back to chkStepSix.
            if (ballPos.z < tarPos.z - 5f)
            {
                jumpChk = false;
                if (sID < 4 || sID == 100)
                {
                    goMyBase();
                }
                else
                {
                    chkStepSix();
                }
            }
            else
            {
                float dist = Vector3.Distance(tarPos, transform.position);
                // Waiting at the intercept point: the flyball clip plays, and a ball that has
                // already landed switches to chasing through chkStepSix.
                if (dist < 1f)
                {
                    jumpChk = false;
                    animation.wrapMode = WrapMode.Once;
                    animation.Play("subi_flyball");
                    if (main.bulletObj.gameObject.activeSelf)
                    {
                        transform.LookAt(ballPos);
                    }

                    Cball cblCom = main.bulletObj.GetComponent<Cball>();
                    //그라운드인지 체크해줄 필요가 있음....
                    if (cblCom.isGround)
                    {
                        chkStepSix();

                    }
                }
                else
                {
                    Vector3 dirV = tarPos - transform.position;
                    dirV.Normalize();
                    // Movement toward the intercept uses speed, the same value chkSubi2 used to
                    // time the run.
                    transform.position += dirV * speed * Time.deltaTime;
                }

                catchCheck();
            }
        }
        else if (step == 9)
        {
            // Chases the runner; within 2.5 units the out is recorded through main.zuzaOut. If the
            // runner is already past the base, throwBall_base takes over and normally moves step
            // to 100.
            tarPos = targetMan.transform.position;
            Vector3 dirV = tarPos - transform.position;
            dirV.y = 0f;
            if (!targetMan.isBaseOver)
            {
                if (dirV.magnitude > 2.5f)
                {
                    transform.LookAt(tarPos);
                    dirV.Normalize();
                    transform.position += dirV * main.subiPowSpeed * Time.deltaTime;
                }
                else
                {
                    step = -1;
                    main.zuzaOut(targetMan, true);
                    if (main.gConfig.outCnt < 3)
                        throwBall_base();
                    transform.LookAt(tarPos);
                    idleAni();
                }
            }
            else
            {
                throwBall_base();
            }
        }
        else if (step == -1)
        {
            // Step -1 only turns to face the ball; step -2 below also checks for a catch.
            if (main.bulletObj != null)
            {
                Vector3 vec = main.bulletObj.position;
                vec.y = 0f;
                transform.LookAt(vec);
            }
        }
        else if (step == -2)
        {
            if (main.bulletObj != null)
            {
                Vector3 vec = main.bulletObj.position;
                vec.y = 0f;
                transform.LookAt(vec);

                catchCheck();
            }
        }
        else if (step == 10)
        {
            // Dive step: catchCheck runs only while jumpCatch is 0, so one hit or fumble ends the
            // checks for this dive.
            float dist = Vector3.Distance(tarPos, transform.position);
            if (jumpCatch == 0)
            {
                catchCheck();
            }
            if (dist < 1f)
            {
                if (jumpCatch > 0 && main.bulletObj != null)
                {
                    // jumpCatch 1 means a ground ball was gathered, so the fielder throws; 2 means
                    // the out was already signalled in catchCheck.
                    if (jumpCatch == 1)
                    {
                        throwBall_base();
                    }
                    else
                    {
                        main.gameUI.displayResult("out");
                        if (main.gConfig.outCnt < 3)
                        {
                            throwBall_base();
                        }
                        else
                        {
                            step = 100;
                            transform.LookAt(new Vector3(0f, 0f, 50f));
                        }
                    }
                }
                else
                {
                    // A fumbled dive (0 or -1) returns to chasing the ball through chkStepSix.
                    if (main.bulletObj != null)
                        chkStepSix();
                }
            }
            else
            {
                Vector3 dirV = tarPos - transform.position;
                dirV.Normalize();
                // Moves at resSpeed, the rate catchCheck computed to cover the dive distance in
                // 0.7 s.
                transform.position += dirV * resSpeed * Time.deltaTime;
            }
        }
        else if (step == 100)
        {

        }
        else if (step == 101)
        {
            // Standing catch check with no movement.
            catchCheck();
        }
        else if (step == 200)
        {
            Vector3 dirV = tarPos - transform.position;
            if (dirV.magnitude > 1f)
            {
                dirV.Normalize();
                // Jogs at 0.8 times speed and deactivates the object on arrival; idleAni
                // reactivates it.
                transform.position += dirV * speed * 0.8f * Time.deltaTime;
            }
            else
            {
                gameObject.SetActive(false);
            }

        }
        else if (step == 300)
        {
            if (targetMan != null)
            {
                tarPos = targetMan.transform.position;
                float dist = Vector3.Distance(transform.position, tarPos);
                // Tags when within 10 units; without a targetMan the fielder just rests at step
                // 100.
                if (dist < 10f)
                {
                    animation.wrapMode = WrapMode.Once;
                    animation.Play("tag");
                    step = 100;
                    main.tagOut(targetMan);
                }
            }
            else
            {
                step = 100;
            }
        }
        else if (step == 1000)
        {

        }
    }

    /// <summary>
    /// StopAllCoroutines cancels any pending throw before startBack runs after 0.5 s.
    /// </summary>
    public void backLocker()
    {
        StopAllCoroutines();
        StartCoroutine("startBack", 0.5f);
    }

    IEnumerator startBack(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        animation.Stop();
        // Heads for a fixed off-field point at step 200, where the object deactivates on arrival.
        tarPos = new Vector3(-47, 0, 45);
        transform.LookAt(tarPos);
        step = 200;
        animation.wrapMode = WrapMode.Loop;
        animation.Play("jog");
    }

    /// <summary>
    /// Detects a catch or a near miss. It does nothing once any fielder has set main.isCatch or the
    /// ball is gone.
    /// </summary>
    public void catchCheck()
    {
        if (main.isCatch)
            return;
        if (main.bulletObj == null)
            return;
        Vector3 bPos = main.bulletObj.position;

        bool isHit = false;

        // Horizontal distance only; height is checked on its own against the limit below.
        float dx = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(bPos.x, bPos.z));

        float trunSubiDis = ySubiDis;
        float trunXSubiDis = xSubiDis;
        if (step == 10)
        {
            trunXSubiDis = xSubiDis * 1.8f;
            trunSubiDis = 3f;
        }
        else
        {
            // Outside a dive the height limit follows the body. Example: ySubiDis 6 and bodyPos y
            // 1.2 catch a ball below 7.2 units that is within xSubiDis horizontally.
            trunSubiDis = ySubiDis + bodyPos.position.y;
        }

        if (dx < trunXSubiDis && bPos.y < trunSubiDis)
            isHit = true;

        if (jumpChk)
        {
            Vector3 bSpeed = main.bulletObj.rigidbody.velocity;
            bSpeed.y = 0;
            // Time for the ball to reach tarPos, using the 3D distance over horizontal speed. Zero
            // horizontal speed gives an infinite or NaN time, which fails the 0.7 test.
            float dTime = Vector3.Distance(bPos, tarPos) / bSpeed.magnitude;
            if (dTime < 0.7f)
            {
                jumpChk = false;
                float dist = Vector3.Distance(transform.position, tarPos);
                // Speed needed to close dist minus 3.5 within 0.7 s; a dive starts only when that
                // lies between speed and 1.5 times speed. Example with speed 10: dist 13 needs
                // 13.57, which qualifies, and dist 14 needs 15, which does not.
                float rSpeed = (dist - 3.5f) / 0.7f;
                if (rSpeed > speed && rSpeed < speed * 1.5f)
                {
                    float uTime = 0.5f;
                    // Predicted ball height using dTime for the velocity term but a fixed 0.5 s
                    // for gravity (4.9 is half of 9.8); the dive needs it below 3.
                    float dh = bPos.y + main.bulletObj.rigidbody.velocity.y * dTime - 4.9f * uTime * uTime;
                    if (dh < 3f)
                    {
                        resSpeed = rSpeed;
                        transform.LookAt(tarPos);
                        // Extends the target 3 units past tarPos in the new facing, so the dive
                        // carries through the ball.
                        tarPos = tarPos + transform.forward * 3f;
                        animation.wrapMode = WrapMode.Once;
                        animation.Play("subi_newdive");
                        step = 10;
                        return;
                    }

                }
            }
        }
        if (isHit)
        {
            Cball cblCom = (Cball)main.bulletObj.GetComponent("Cball");

            if (step == 10)
            {
                // A dive fumble sets jumpCatch -1 and returns before the catch bookkeeping, so the
                // ball stays live.
                if (Random.Range(0f, 1f) < errorValue)
                {
                    jumpCatch = -1;
                    return;
                }
                if (cblCom.isGround)
                {
                    jumpCatch = 1;
                }
                else
                {
                    jumpCatch = 2;
                    main.onCatchOut(transform.position);
                    main.mSndManager.playSnd(main.mSndManager.s_wow);
                    main.mSndManager.playSnd(main.mSndManager.s_out);
                    main.gameUI.displayResult("out");
                }

            }
            else
            {
                animation.wrapMode = WrapMode.Once;
                step = 100;
                // The catch clip depends on ball height: below 1.8, below 4.5 or below 6; higher
                // balls keep the current clip.
                if (bPos.y < 1.8f)
                {
                    animation.Play("subi_ddang");
                }
                else if (bPos.y < 4.5f)
                {
                    animation.Play("subi_center");
                }
                else if (bPos.y < 6f)
                {
                    animation.Play("subi_top");
                }

                transform.LookAt(new Vector3(0f, 0f, 50f));

                // Only sID 0 to 3 can fumble, and only a hard, low ball counts. Example: v
                // (30,10,20) has magnitude 37.4 > 33, and 10 < 18.7, so it is an error when the
                // random draw is below errorValue.
                if (sID >= 0 && sID < 4 && Random.Range(0f, 1f) < errorValue && !main.isError)
                {
                    Vector3 v = main.bulletObj.rigidbody.velocity;
                    if (v.magnitude > 33f && v.y < v.magnitude * 0.5f && !main.isFaul)
                    {
                        animation.CrossFade("error");
                        step = 100;
                        main.chkError(sID);
                        return;
                    }

                }
                else if (sID == 100 && !main.isError)
                {
                    // sID 100 has no random draw: a ball faster than 35 plus a bonus is missed.
                    // Example: curFace 3 gives a threshold of 41. When mainStats is 150 the bonus
                    // is curLeague times 3 instead.
                    float _bonus = main.gConfig.curFace * 2;
                    if (main.mainStats == 150)
                    {
                        _bonus = main.gConfig.curLeague * 3f;
                    }
                    Vector3 v = main.bulletObj.rigidbody.velocity;
                    if (v.magnitude > 35f + _bonus && v.y < v.magnitude * 0.5f)
                    {
                        main.isError = true;
                        step = 100;
                        // Returns before the bookkeeping, so main.isCatch stays false and the ball
                        // is not removed.
                        return;
                    }
                }

                // A ground ball leads straight to a throw (unless foul); a ball caught in the air
                // is an out first, and a foul catch also starts main's backAndLoadPlayer
                // coroutine.
                if (cblCom.isGround)
                {
                    if (!main.isFaul)
                        throwBall_base();
                }
                else
                {
                    if (main.isFaul)
                    {
                        main.StopCoroutine("backCam");
                        main.StartCoroutine("backAndLoadPlayer", 0.5f);
                    }
                    main.onCatchOut(transform.position);
                    main.mSndManager.playSnd(main.mSndManager.s_wow);
                    main.mSndManager.playSnd(main.mSndManager.s_out);
                    main.gameUI.displayResult("out");

                    if (main.gConfig.outCnt < 3)
                        throwBall_base();
                }
            }
            // Shared catch bookkeeping, also reached after a dive catch: setting main.isCatch
            // blocks every other fielder's catchCheck, and the ball is stopped and deactivated.
            main.subiCatch(sID);
            main.mSndManager.playSnd(main.mSndManager.s_catch2);

            ballOn(true);
            main.isCatch = true;
            main.ballEffect(main.bulletObj.position);
            main.bulletObj.rigidbody.velocity = Vector3.zero;
            main.bulletObj.gameObject.SetActive(false);
        }
        else if (step != 10 && dx < 15f)
        {
            if (bPos.z > transform.position.z && animation.IsPlaying("run"))
            {
                transform.LookAt(new Vector3(bPos.x, 0, bPos.z));
                if (bPos.y < 3f)
                {
                    animation.CrossFade("subi_siderun");

                }
                else if (bPos.y < 7f)
                {
                    animation.CrossFade("subi_sidewalk2");
                }
                else if (bPos.y < 13f && Vector3.Distance(transform.position, new Vector3(bPos.x, 0, bPos.z)) < 5f)
                {
                    animation.wrapMode = WrapMode.Once;
                    animation.CrossFade("subi_jumpup");
                }
            }
        }
    }

    /// <summary>
    /// Projectile height after myTime seconds, treating the vertical speed as upward through
    /// Mathf.Abs. Example: y 2, vy -5, t 1 gives 2 + 5 - 4.9 = 2.1.
    /// </summary>
    public float chkAfterSecondHeight(float myTime)
    {
        float dh = main.bulletObj.position.y + Mathf.Abs(main.bulletObj.rigidbody.velocity.y) * myTime - 4.9f * Mathf.Pow(myTime, 2);
        return dh;
    }


    /// <summary>
    /// Uses the same height expression as chkAfterSecondHeight, so the returned value is a height.
    /// </summary>
    public float getTimeToHand(float myTime)
    {
        float dt = main.bulletObj.position.y + Mathf.Abs(main.bulletObj.rigidbody.velocity.y) * myTime - 4.9f * Mathf.Pow(myTime, 2);
        return dt;
    }

    /// <summary>
    /// Also reactivates the object, which undoes the deactivation at the end of step 200.
    /// </summary>
    public void idleAni()
    {
        gameObject.SetActive(true);
        animation.wrapMode = WrapMode.Once;
        animation.Play("subi_idle_2");
    }

    void noStep()
    {
        step = -1;
        idleAni();
    }

    /// <summary>
    /// Returns the fielder to rest for a new play: coroutines stopped, ball hidden, step 100,
    /// facing main.cenPos at ground level, and all claims cleared.
    /// </summary>
    public void reset()
    {
        StopAllCoroutines();
        isBaseCover = false;
        ballOn(false);

        step = 100;
        Vector3 lookPos = main.cenPos;
        lookPos.y = 0f;
        transform.LookAt(lookPos);
        onBase = false;
        myArriveTime = 50f;
        isCanCatch = false;
        
        Vector3 temscale = transform.localScale;

        // Forces x positive first, then negative only when isLeft, so repeated resets never flip
        // twice. Example: -1 becomes 1, then -1 again if isLeft.
        if (temscale.x < 0f)
        {
            temscale.x *= -1f;
        }
        if (isLeft && temscale.x > 0f)
        {
            temscale.x *= -1f;
        }
        transform.localScale = temscale;
        resSpeed = 0f;
        targetRu = -1;
        jumpChk = false;
    }

    public void chkJump() { }

    /// <summary>
    /// After wTime, mirrors the model when facing toward -x and blends a side clip by ball height.
    /// </summary>
    IEnumerator cMotion(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        if (main.bulletObj != null)
        {
            Vector3 dirV = transform.forward;
            if (dirV.x < 0)
            {
                Vector3 roScale = transform.localScale;
                roScale.x *= -1f;
                transform.localScale = roScale;
            }
            animation.wrapMode = WrapMode.Loop;
            if (main.bulletObj.position.y < 3f)
            {
                animation.CrossFade("subi_siderun");

            }
            else
            {
                animation.CrossFade("subi_sidewalk2");
            }
        }
    }
    /// <summary>
    /// After wTime, starts a dive toward tarPos when the ball is moving faster than 23 and nobody
    /// has caught it.
    /// </summary>
    IEnumerator doDiving(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        if (main.bulletObj != null)
        {
            Cball cba = (Cball)main.bulletObj.GetComponent("Cball");
            float bSpeed = cba.transform.rigidbody.velocity.magnitude;
            if (bSpeed > 23f && !main.isCatch)
            {
                transform.LookAt(tarPos);
                tarPos = tarPos + transform.forward * 3f;
                animation.wrapMode = WrapMode.Once;
                animation.Play("subi_newdive");
                step = 10;
            }
        }
    }

    /// <summary>
    /// Perpendicular distance from point to the line; Ray normalizes direction, so the cross
    /// product's magnitude is that distance. Example: origin (0,0,0), direction (0,0,1) and point
    /// (3,0,4) give 3.
    /// </summary>
    float chkDistance(Vector3 direction, Vector3 startingPoint, Vector3 point)
    {
        Ray ray = new Ray(startingPoint, direction);
        float dist = Vector3.Cross(ray.direction, point - ray.origin).magnitude;
        return dist;
    }

    /// <summary>
    /// Plans the fielder's response to a hit ball travelling from stP along dirV at speed V and
    /// landing after arvTime. It picks an intercept tarPos, sets isCanCatch or jumpChk, settles who
    /// chases with the partner fielder, and ends at SUBI_STEP_HIT, or in goMyBase when out of
    /// range.
    /// </summary>
    public void chkSubi2(Vector3 stP, Vector3 dirV, float V, float arvTime, Vector3 ballV, float HT)
    {
        isCanCatch = false;
        jumpCatch = 0;
        stP.y = 0f;
        Vector3 myPos = transform.position;
        float dist = chkDistance(dirV, stP, myPos);

        if (dist > mRange)
        {
            animation.wrapMode = WrapMode.Loop;
            animation.Play("run");
            goMyBase();
            return;
        }

        // Projection of the fielder onto the ball line; dPoint is the nearest point on that line.
        float footDis = Vector3.Dot(myPos - stP, dirV) / dirV.magnitude;
        float length = V * arvTime;

        Vector3 lineNPoint = stP + dirV * length;
        lineNPoint.y = 0f;

        Vector3 dPoint = stP + dirV * footDis;

        // Run needed to the landing point minus the catch radius, clamped at 0. Example: 20 away,
        // xSubiDis 2 and speed 8 give 2.25 s, which beats an arvTime of 2 plus 0.5, so the fielder
        // runs to the landing point.
        float dDis = (lineNPoint - myPos).magnitude - xSubiDis;
        if (dDis < 0)
        {
            dDis = 0f;
        }

        float arrTime = dDis / speed;

        if (arrTime < (arvTime + 0.5f))
        {
            tarPos = lineNPoint;
            isCanCatch = true;
            main.flyBall = true;

        }
        else
        {
            //triangle area-----
            float mSpeed = speed;
            float a = Vector3.Distance(stP, dPoint);

            // Solves for the distance L along the line where ball and fielder arrive together: L/V
            // = sqrt(dist² + (L - a)²)/speed. This leads to (speed²/V² - 1)L² + 2aL - (dist² + a²)
            // = 0.
            float t1 = Mathf.Pow((mSpeed), 2) / Mathf.Pow((V), 2) - 1;
            float t2 = 2 * a;
            float t3 = -1 * (Mathf.Pow((dist), 2) + Mathf.Pow(a, 2));

            // Example: speed 8, V 16, dist 6 and a 12 give t1 -0.75, t2 24 and t3 -180, so the
            // discriminant is 36 and the roots are 12 and 20; at 12 both take 0.75 s. A negative
            // discriminant gives NaN, which fails the > 0 test and leads to the dive path.
            float tarLength = (-1 * t2 + Mathf.Sqrt(Mathf.Pow(t2, 2) - 4 * t1 * t3)) / (2 * t1);
            if (tarLength > 0)
            {
                isCanCatch = true;
                if (length < tarLength)
                {
                    tarPos = stP + dirV * tarLength;
                }
                else
                {
                    float tarLength2 = (-1 * t2 - Mathf.Sqrt(Mathf.Pow(t2, 2) - 4 * t1 * t3)) / (2 * t1);
                    tarPos = stP + dirV * tarLength2;
                }

            }
            else
            {
                // No reachable meeting point: the fielder heads for the nearest point on the line,
                // and catchCheck may start a dive.
                jumpChk = true;
                tarPos = dPoint;
            }

        }

        float distTar = Vector3.Distance(tarPos, myPos);

        animation.wrapMode = WrapMode.Loop;
        animation.Play("run");

        transform.LookAt(tarPos);

        myArriveTime = distTar / speed;
        // A target farther than mRange is dropped and the fielder covers a base instead.
        if (distTar > mRange)
        {//넘 멀리 갈 필요가 없다.. 
            isCanCatch = false;
            goMyBase();
            return;
        }

        // sID 3 and subiArr[1] arbitrate: the one that arrives sooner chases, and the other goes
        // to its base with its coroutines stopped.
        if (sID == 3)
        {
            Csubi cs2 = main.subiArr[1] as Csubi;
            if (isCanCatch)
            {
                if (cs2.isCanCatch)
                {
                    if (myArriveTime < cs2.myArriveTime)
                    {
                        cs2.goMyBase();
                        cs2.StopAllCoroutines();
                    }
                    else
                    {
                        isCanCatch = false;
                        StopAllCoroutines();
                        goMyBase();
                        return;
                    }
                }
                else
                {
                    cs2.goMyBase();
                    cs2.StopAllCoroutines();
                }
            }
        }
        else if (sID == 100)
        {
            Csubi cs2 = main.subiArr[0] as Csubi;
            if (isCanCatch)
            {
                if (cs2.isCanCatch)
                {
                    if (myArriveTime < cs2.myArriveTime)
                    {
                        cs2.goMyBase();
                        cs2.StopAllCoroutines();
                    }
                    else
                    {
                        isCanCatch = false;
                        goMyBase();
                        return;
                    }
                }
                else
                {//2번이 갈수 없으면.. 굳이 비켜줄 필요가 없다.. 그냥 직진하면서...잡으면 되....
                    cs2.goMyBase();
                    cs2.StopAllCoroutines();
                }
            }
            else
            {
                goMyBase();
                StopAllCoroutines();
                return;
            }

        }
        // Editor-only line showing the planned run for 10 seconds.
        Debug.DrawRay(myPos, tarPos - myPos, Color.red, 10f);
        step = CgameConstant.SUBI_STEP_HIT;
    }


    /// <summary>
    /// Short pause, then the clip is stopped and the fielder waits wTime, after which BallToBase
    /// releases the ball 0.05 s into the throw.
    /// </summary>
    IEnumerator waitAndThrow(float wTime)
    {
        yield return new WaitForSeconds(0.1f);
        animation.Stop();
        yield return new WaitForSeconds(wTime);
        StartCoroutine("BallToBase", 0.05f);
    }
    /// <summary>
    /// Throw sequence: a pre-throw wait (0.9 s, 0.4 for sID below 4, 0 when onBase), then a toss
    /// under 25 units or a full throw, main.throwBall after wTime, and idle 1.5 s later.
    /// </summary>
    IEnumerator BallToBase(float wTime)
    {
        float delayTime = 0.9f;

        if (sID < 4)
        {
            delayTime = 0.4f;
        }
        if (onBase)
        {
            delayTime = 0f;
        }

        yield return new WaitForSeconds(delayTime);
        Vector3 throwPos = main.getRuPos(targetRu);
        transform.LookAt(throwPos);
        animation.wrapMode = WrapMode.Once;
        if (Vector3.Distance(throwPos, transform.position) < 25f)
        {
            animation.CrossFade("toss");
        }
        else
        {
            animation.CrossFade("throw");
        }
        // Step 100 is set before the release, so FixedUpdate leaves the fielder still during the
        // throw.
        step = 100;
        yield return new WaitForSeconds(wTime);
        main.throwBall(sID, transform.position, targetRu, baseMan);
        ballOn(false);
        yield return new WaitForSeconds(wTime + 1.5f);
        idleAni();
    }

    /// <summary>
    /// After wTime the fielder runs with the ball: step 4 heads to tarPos to cover a base, and step
    /// 9 chases targetMan.
    /// </summary>
    IEnumerator catchAndRun(int nextStep, float wTime)
    {
        yield return new WaitForSeconds(wTime);
        step = nextStep;
        animation.wrapMode = WrapMode.Loop;
        animation.Play("run");
        main.goToBase(transform);
    }

    /// <summary>
    /// Decides what to do with a caught ball: carry it to a base, throw it, or hold it. Does
    /// nothing while main.isSubiOvier or main.isFaul is set.
    /// </summary>
    public void throwBall_base()
    {
        if (main.isSubiOvier)
        {
            return;
        }

        if (main.isFaul)
        {
            return;
        }

        step = 100;

        targetRu = main.chkThrowPoint(transform.position, sID, speed, onBase);
        if (targetRu != -1)
        {
            main.refereeToBase(targetRu);
            // && binds before ||, so this is true when the chosen base is the fielder's own: sID
            // equal to targetRu, sID 3 with base 1, or sID 100 with base 0.
            if (sID != 3 && sID == targetRu || (sID == 3 && targetRu == 1) || (sID == 100 && targetRu == 0))
            {//해당 베이스에 바로 가져다 줌.....
                if (sID == 100)
                {
                    Vector3 pitPos = main.getRuPos(0);
                    Csubi cs1 = main.subiArr[0] as Csubi;
                    float dist1 = Vector3.Distance(cs1.transform.position, pitPos);
                    float dist2 = Vector3.Distance(transform.position, pitPos);
                    // The one nearer base 0 takes it. Example: partner 12 away and self 5 means
                    // self runs (step 4 after 0.4 s) and the partner idles.
                    if (dist1 > dist2)
                    {
                        cs1.step = 100;
                        cs1.idleAni();
                        tarPos = main.getRuPos(targetRu);
                        StartCoroutine(catchAndRun(4, 0.4f));
                    }
                    else
                    {
                        step = 100;
                        isBaseCover = false;
                        // Toss delay scales with the partner's distance to base 0 at twice its
                        // speed, at least 0.1 s. Example: 3 units at speed 10 gives 0.15 s.
                        float retTime = dist1 / (cs1.speed * 2);
                        if (retTime < 0.1f)
                            retTime = 0.1f;

                        baseMan = cs1;
                        targetRu = 0;
                        cs1.goMyBase();
                        transform.LookAt(pitPos);
                        animation.Play("throw");
                        StartCoroutine("waitAndThrow", retTime);
                    }

                }
                else if (sID == 0)
                {
                    Vector3 pitPos = main.getRuPos(0);
                    float dist1 = Vector3.Distance(main.myPitcher.transform.position, pitPos);
                    float dist2 = Vector3.Distance(transform.position, pitPos);
                    if (dist1 > dist2)
                    {
                        main.myPitcher.step = 100;
                        main.myPitcher.idleAni();
                        tarPos = main.getRuPos(targetRu);
                        StartCoroutine(catchAndRun(4, 0.4f));
                    }
                    else
                    {
                        baseMan = main.myPitcher;
                        targetRu = 0;
                        StartCoroutine("BallToBase", throwInterval);
                    }
                }//sub1
                else if (sID == 1)
                {
                    Vector3 firPos = main.getRuPos(1);
                    float dist = Vector3.Distance(transform.position, firPos);
                    Csubi cs = main.subiArr[3] as Csubi;
                    // Within 5 units of base 1 the fielder steps on it himself and releases
                    // partner subiArr[3]; otherwise he throws to that partner.
                    if (dist < 5f)
                    {
                        //공놓치면 던질수 없기 때문에....
                        isBaseCover = true;
                        tarPos = firPos;
                        StartCoroutine(catchAndRun(4, 0.4f));
                        cs.isBaseCover = false;
                        cs.goMyBase();

                    }
                    else
                    {
                        baseMan = cs;
                        targetRu = 1;
                        StartCoroutine("BallToBase", throwInterval);
                    }
                }//sub2
                else if (sID == 2)
                {
                    int cnt = main.zuzaArr.Count;
                    // Searches runners from last to first for one headed to base 2; if none
                    // matches, targetMan ends as zuzaArr[0].
                    for (int i = cnt - 1; i >= 0; i--)
                    {
                        targetMan = (Cplayer)main.zuzaArr[i];
                        if (targetMan.tarRu == 2)
                        {
                            break;
                        }
                    }
                    // A runner going back and beyond z 3 means the fielder runs to the base;
                    // otherwise he chases the runner in step 9.
                    if (targetMan.isBack && targetMan.transform.position.z > 3f)
                    {
                        tarPos = main.getRuPos(targetRu);
                        StartCoroutine(catchAndRun(4, 0.4f));
                    }
                    else
                    {
                        StartCoroutine(catchAndRun(9, 0.4f));
                    }
                }//sub3
                else if (sID == 3)
                {
                    Vector3 firPos = main.getRuPos(1);
                    float dist = Vector3.Distance(transform.position, firPos);
                    Csubi cs = main.subiArr[1] as Csubi;
                    if (dist < 5f)
                    {
                        //공놓치면 던질수 없기 때문에....
                        isBaseCover = true;
                        tarPos = firPos;
                        StartCoroutine(catchAndRun(4, 0.4f));
                        cs.isBaseCover = false;
                        cs.goMyBase();
                    }
                    else
                    {
                        baseMan = cs;
                        targetRu = 1;
                        StartCoroutine("BallToBase", throwInterval);
                    }

                }
                else
                {
                    Debug.Log("+++++++++++++++++ error +++++++++++++++++");
                }
            }
            else
            {
                // Throws to another base. Base 1 goes to subiArr[1] if covering, else subiArr[3];
                // base 0 to subiArr[0] if heading to or on it, else main.myPitcher.
                if (targetRu == 1)
                {
                    Csubi cs = main.subiArr[1] as Csubi;
                    if (cs.isBaseCover)
                    {
                        baseMan = cs;
                    }
                    else
                    {
                        baseMan = main.subiArr[3] as Csubi;
                    }
                }
                else if (targetRu == 0)
                {
                    Csubi cs = main.subiArr[0] as Csubi;
                    if (cs.step == 7 || cs.onBase)
                    {
                        baseMan = cs;
                    }
                    else
                    {
                        baseMan = main.myPitcher;
                    }
                }
                else if (targetRu == 2)
                {
                    Csubi cs = main.subiArr[2] as Csubi;
                    if (cs.step == 7 || cs.onBase)
                    {
                        baseMan = cs;
                    }
                    else
                    {
                        // When subiArr[2] is neither heading to nor on base 2, the throw is
                        // redirected to base 0 and subiArr[0].
                        targetRu = 0;
                        baseMan = main.subiArr[0] as Csubi;
                    }
                }
                else
                {
                    // Any other base uses the fielder whose index matches the base.
                    baseMan = main.subiArr[targetRu] as Csubi;
                }
                StartCoroutine("BallToBase", throwInterval);
            }
        }
        else
        {//중간 수비수를 찿지 못하면 1루로 간다.
            animation.wrapMode = WrapMode.Once;
            // No throw target: a fielder on base plays "1ru_1" or "1ru_2" depending on
            // main.catchInfo.res, and others face the origin.
            if (onBase)
            {
                if (main.catchInfo.res)
                {
                    animation.CrossFade("1ru_1");
                }
                else
                {
                    animation.CrossFade("1ru_2");
                }
            }
            else
            {
                transform.LookAt(Vector3.zero);
                animation.CrossFade("subi_duri");

                // Only sID 4 to 6 consider a delayed throw to base 1.
                if (sID > 3 && sID < 7)
                {
                    StartCoroutine("BallToTwo", 1.2f);
                }
            }
        }
    }

    /// <summary>
    /// After wTime, throws to base 1 when some runner still needs more than 0.5 s to reach its
    /// target base. Dead runners and those already past the base count as 0. Example: 6 units at
    /// zuzaSpeed 10 is 0.6 s, which qualifies.
    /// </summary>
    IEnumerator BallToTwo(float wTime)
    {
        yield return new WaitForSeconds(wTime);
        bool canThrow = false;
        for (int i = 0; i < main.zuzaArr.Count; i++)
        {
            Cplayer _cp = (Cplayer)main.zuzaArr[i];
            int tarRu = _cp.tarRu;
            Vector3 tRuPos = main.getRuPos(tarRu);
            float remainDis = 0f;
            if (!_cp.isBaseOver && _cp.live)
            {
                remainDis = Vector3.Distance(_cp.transform.position, tRuPos);
            }
            float remainTime = remainDis / main.zuzaSpeed;
            if (remainTime > 0.5f)
            {
                canThrow = true;
                break;
            }
        }
        if (!canThrow)
        {
            StopAllCoroutines();
            yield return null;
        }


        Vector3 throwPos = main.getRuPos(1);
        transform.LookAt(throwPos);
        animation.wrapMode = WrapMode.Once;

        animation.CrossFade("throw");
        step = 100;

        yield return new WaitForSeconds(0.3f);

        targetRu = 1;
        // The receiver is subiArr[1] when on base, otherwise subiArr[3].
        Csubi cs = main.subiArr[1] as Csubi;
        if (cs.onBase)
        {

        }
        else
        {
            cs = main.subiArr[3] as Csubi;
        }
        baseMan = cs;
        main.throwBall(sID, transform.position, targetRu, baseMan);
        ballOn(false);
        yield return new WaitForSeconds(wTime + 1.5f);
        idleAni();
    }



    /// <summary>
    /// Side-walks toward _tarPos with the ball hidden and step set to 3.
    /// </summary>
    public void startDenfense(Vector3 _tarPos)
    {
        animation.wrapMode = WrapMode.Loop;
        animation.Play("sidewalk");

        ballOn(false);
        tarPos = _tarPos;
        step = 3;
    }
    public void changeGlove(int num)
    {
        // Loads glove texture glove_num into material slot 2; sharedMaterials are shared assets,
        // so every renderer using that material changes too.
        Material[] ds = myBody.renderer.sharedMaterials;
        ds[2].mainTexture = Resources.Load<Texture2D>("glove/glove_" + num);
    }
    public void changeUniform(int num)
    {
        // Sets uniform texture uni_num in slot 0 and writes the array back to the renderer.
        Material[] ds = myBody.renderer.sharedMaterials;
        ds[0].mainTexture = Resources.Load<Texture2D>("uniform/uni_" + num);
        myBody.renderer.sharedMaterials = ds;
    }
    public void changeUniformByTexture(Texture2D _txture)
    {
        Material[] ds = myBody.renderer.sharedMaterials;
        ds[0].mainTexture = _txture;
        myBody.renderer.sharedMaterials = ds;
    }

    public void changePitcherFace(int num)
    {
        // Face number 9 is loaded as 15; all other numbers pass through to changeFace.
        if (num == 9)
        {
            num = 15;
        }
        changeFace(num);
    }

    public void changeFace(int num)
    {
        Material[] ds = myBody.renderer.sharedMaterials;
        ds[1].mainTexture = Resources.Load<Texture2D>("face/tface_" + num);
        myBody.renderer.sharedMaterials = ds;
    }

    /// <summary>
    /// Sets the texture on _mat itself, so every user of _mat changes, then puts _mat in face slot
    /// 1.
    /// </summary>
    public void changeFaceByMat(int num, Material _mat)
    {
        Material[] ds = myBody.renderer.sharedMaterials;
        _mat.mainTexture = Resources.Load<Texture2D>("face/tface_" + num);
        ds[1] = _mat;
        myBody.renderer.sharedMaterials = ds;
    }

    /// <summary>
    /// Sends the fielder to a base or back to oriPos and ends at step 7. Returns at once if already
    /// at step 7, so repeated calls from chase branches keep the first target.
    /// </summary>
    public void goMyBase()
    {
        if (step == 7)
            return;

        jumpChk = false;
        animation.wrapMode = WrapMode.Loop;
        animation.Play("run");
        if (sID == 100)
        {
            Csubi cs2 = main.subiArr[0] as Csubi;
            // sID 100 goes home when subiArr[0] covers, is heading to base or is on it; otherwise
            // it claims base 0.
            if (cs2.isBaseCover || cs2.step == 7 || cs2.onBase)
            {
                tarPos = oriPos;
            }
            else
            {
                tarPos = main.getRuPos(0);
                isBaseCover = true;
            }
        }
        else if (sID == 0)
        {
            Csubi cs2 = main.myPitcher;
            if (isBaseCover)
            {
                step = 100;
                idleAni();
            }
            // While the pitcher heads to base 0, the nearer of the two takes it; when this fielder
            // is farther, it idles at step -1 and skips step 7.
            if (cs2.step == 7)
            {
                Vector3 fPos = main.getRuPos(0);
                if (Vector3.Distance(transform.position, fPos) < Vector3.Distance(cs2.transform.position, fPos))
                {
                    cs2.step = -1;
                    cs2.idleAni();
                    tarPos = main.getRuPos(0);
                }
                else
                {
                    step = -1;
                    idleAni();
                    return;
                }
            }
            else
            {
                tarPos = main.getRuPos(0);
                isBaseCover = true;
            }
        }
        else if (sID == 1)
        {
            Csubi cs2 = main.subiArr[3] as Csubi;
            // sID 1 and 3 each yield base 1 to the partner that already covers or heads there.
            if (cs2.isBaseCover || cs2.step == 7)
            {
                tarPos = oriPos;
            }
            else
            {
                tarPos = main.getRuPos(1);
                isBaseCover = true;
            }
        }
        else if (sID == 3)
        {
            Csubi cs2 = main.subiArr[1] as Csubi;
            if (cs2.isBaseCover || cs2.step == 7)
            {
                tarPos = oriPos;
            }
            else
            {
                tarPos = main.getRuPos(1);
                isBaseCover = true;
            }
        }
        else if (sID == 2)
        {
            // sID 2 always covers base 2; any other sID returns to oriPos.
            tarPos = main.getRuPos(sID);
            isBaseCover = true;
        }
        else
        {
            tarPos = oriPos;
        }

        step = 7;
    }

    public void initPitcher()
    {
        uni_id = 0;
        ufa_id = 0;
        _rot = false;
    }

    public bool rot
    {
        get
        {
            return _rot;
        }
        // Setting false also resets the rotation to identity; setting true leaves the rotation as
        // it is.
        set
        {
            _rot = value;
            if (!_rot)
            {
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            }
        }
    }

    /// <summary>
    /// Plays "win" once on true and loops "lost" on false.
    /// </summary>
    public void winLostAni(bool res)
    {
        if (res)
        {
            transform.animation.wrapMode = WrapMode.Once;
            transform.animation.Play("win");
        }
        else
        {
            transform.animation.wrapMode = WrapMode.Loop;
            transform.animation.Play("lost");
        }
    }

}
