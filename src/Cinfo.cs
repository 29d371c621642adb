/*
 * Runs the lobby scene between matches. On Start it spawns a pitcher model. On a first run it
 * shows a team pick; otherwise it builds the info canvas. Handlers on that canvas open the shop,
 * stamina, in-app purchase, achievement, help and share popups. Each popup is instantiated from a
 * Canvas prefab and wired through events that are unsubscribed before the popup is destroyed.
 * Currencies, stamina, upgrade levels, league stage and team standings all live in the shared
 * gConfig object. introUI reads the stage in leagueLevel and may raise a result popup; its click
 * runs upDateResult and refreshLevel to advance the league. Stamina regenerates from elapsed clock
 * time in chkStaminaFill and Update.
 */
using UnityEngine;
using System.Collections;

public class Cinfo : MonoBehaviour {
	/// <summary>
	/// Base reward unit. Share and playoff gold rewards multiply it by (curLeague+1), so league 2
	/// gives 15000. It is also the cash price of stamina slot 5 in setStaminaText.
	/// </summary>
	private const int shareReward = 5000;
	public Canvas infoCanvas;
	public Canvas promoPopCanvas;
	public Canvas demoPopCanvas;
	public Canvas iapCanvas;
	public Canvas staminaCanvas;
	public Canvas shopCanvas;
	public Canvas teamCanvas;
	public Canvas helpCanvas;
	public Canvas matchCanvas;
	public Canvas achieveCanvas;
	public Canvas sharedCanvas;
	public Canvas miCanvas;
	public Transform pf_subi;
	public Transform pf_locker;
	public Transform pf_ball;
	public Transform pf_hitter;
	public Transform pf_map;
	public Material[] subiFaces;
	public CsceneController sceneController;
	public CgameData gConfig;
	/// <summary>
	/// Canvas components created at runtime by initInfo, makeShop, makeStamina, makeIAP and
	/// makeResPop. They are replaced each time a popup is built. changeStamina tests mStamina for
	/// null.
	/// </summary>
	CinfoCanvas gameUI;
	CpromoCanvas mPopCanvas;
	CiapCanvas mIap;
	CstaminaCanvas mStamina;
	CshopCanvas mShop;
	CteamCanvas mTeam;
	Transform locker;
	Csubi myPitcher;
	Transform pBall, pBat;
	Transform map;
	/// <summary>
	/// Store type set by makeIAP (1 gold, 2 cash) and passed on by onIapClick, because the IAP
	/// canvas reports only the slot number.
	/// </summary>
	int iapType;
	public cameraLook myCam;
	private Transform pitcher;
	/// <summary>
	/// Created in initInfo. displaySubi reads it without a null check, so the shop must not open
	/// before initInfo has run.
	/// </summary>
	private ArrayList subiArr;
	/// <summary>
	/// Set to 0 or 1 by mode_4_dataSet from the equipped uniform. eLeague is always the other
	/// value. These pick the halves of teamStats and the team ids used by initMyLeagueTeam and
	/// initELeagueTeam.
	/// </summary>
	public int myLeague;
	public int eLeague;
	/// <summary>
	/// Shop tab currently shown, 0 to 4. It starts at -1 so the first tab click is not ignored.
	/// onBuyBtnClick and onSpinUIBtnClick branch on it.
	/// </summary>
	public int curSel;
	public int curGlove;
	public int curBat;
	public int curFace;
	public int curUniform;
	/// <summary>
	/// 0 while the lobby is shown, 1 while the shop is open. onBackBtnClick uses it to decide
	/// between leaving the scene and closing the shop.
	/// </summary>
	public int state;
	public int mode;
	public int curEnemyUniform;
	int maxStamina;
	public AudioClip s_tada;
	public AudioClip s_tada2;
	public AudioClip s_yap;
	/// <summary>
	/// Set once Play is accepted. After that, every lobby and shop handler except the spin arrows
	/// ignores input, and Update stops ticking stamina.
	/// </summary>
	public bool isPlayed=false;
	/// <summary>
	/// Rebuilt by setStaminaText each time the stamina popup text refreshes. onStaminaClick indexes
	/// it by the popup's slot number.
	/// </summary>
	int[] staminaPrices;
	int resultType;
	
	/// <summary>
	/// Plays the clip only when gConfig.soundEffect is 1.
	/// </summary>
	public void playSnd(AudioClip sName){
		if(gConfig.soundEffect==1) audio.PlayOneShot(sName);
		
	}
	/// <summary>
	/// Destroys every object tagged "pop" so that leftovers from an earlier scene do not stay on
	/// screen.
	/// </summary>
	public void clearScores()
	{
		GameObject[] gos=GameObject.FindGameObjectsWithTag("pop");
		for(int i=0;i<gos.Length;i++)
		{
			Destroy(gos[i]);
		}
	}	
	/// <summary>
	/// The order matters. gConfig must be fetched before the pitcher is dressed from it. The scene
	/// controller must exist under the "sceneCnt" tag before the lights are set.
	/// </summary>
	public virtual void Start () {
		clearScores();
		isPlayed=false;
		
		gConfig=CgameData.instance;
	
		GameObject cntObject=GameObject.FindGameObjectWithTag("sceneCnt");
		sceneController=cntObject.GetComponent<CsceneController>();
		sceneController.lightRotate(125.0f);
		sceneController.setlight(0.4f);
		
		myCam=(cameraLook)Camera.main.GetComponent("cameraLook");
		myCam.step=0;
		myCam.animation.Stop();
		
		myCam.setInfoCam();
		// The pitcher is parented to this object and destroyed explicitly before leaving the
		// scene, in onBackBtnClick and playGame.
		pitcher=Instantiate(pf_subi) as Transform;
		
		pitcher.parent=transform;
		myPitcher=(Csubi )pitcher.GetComponent("Csubi" );
		myPitcher.changeUniform(gConfig.curUniform);
		myPitcher.changePitcherFace(gConfig.curFace);
		myPitcher.changeGlove(gConfig.curGlove);
		myPitcher.animation.wrapMode=WrapMode.Loop;
		myPitcher.animation.Play("idle");
		state=0;
		curSel=-1;
		
		// firstPlay 0 sends the player through the team pick. That path reaches initInfo later,
		// through waitAndInfo.
		if(gConfig.firstPlay==0) {
			makeTeamSelect();
		}
		else{
			initInfo();
		}
	}
	/// <summary>
	/// Waits so the loading screen from makeTeamSelect can appear before initInfo builds the lobby.
	/// initInfo then removes the loading screen.
	/// </summary>
	public IEnumerator waitAndInfo(float wTime){
		yield return new WaitForSeconds(wTime);
		initInfo();
	}
	/// <summary>
	/// First-run team pick. Uniform 15 is worn until the first click, which shows team 0, and the
	/// confirm (num 0) saves the choice (team 0 if no arrow was pressed) and starts the lobby after a
	/// loading delay.
	/// </summary>
	public void makeTeamSelect(){
		// -1 means no team has been picked yet. The first arrow press then lands on team 0 instead
		// of stepping from an index.
		curUniform=-1;
		
		// Captured by the click delegate, so only the first click of any button swaps in uniform 0
		// and changes the button text.
		bool isClick=false;
		myPitcher.changeUniform(15);
		map=Instantiate(pf_map) as Transform;
		map.position=new Vector3(0.38f,6.32f,-2.0f);
		Cmap myMap=map.GetComponent<Cmap>();
		Canvas fInfoObject=Instantiate(teamCanvas) as Canvas;
		mTeam=fInfoObject.GetComponent<CteamCanvas>();
		mTeam.dspTeamName(gConfig.gameLanguage.teamSelect[0]);
		
		mTeam.onBtnClick+=(delegate(int num){
			if(!isClick) {
				myPitcher.changeUniform(0);
				myPitcher.animation.wrapMode=WrapMode.Loop;
				myPitcher.animation.Play("idle");
				mTeam.dspBTText(gConfig.gameLanguage.teamSelect[1]);
				isClick=true;
			}
			if(num==0) {
				Destroy(map.gameObject);
				Destroy(mTeam.gameObject);
				// Confirming before any arrow press stores team 0.
				gConfig.curUniform=(curUniform==-1) ? 0 : curUniform;
				gConfig.firstPlay=1;
				sceneController.makeLoading();
				StartCoroutine("waitAndInfo",0.3f);
				
			}
			else {
				// The arrows wrap across 0 to 15. For example, 15 plus 1 gives 16, which becomes
				// 0; 0 minus 1 gives -1, which becomes 15.
				if(curUniform==-1) {
					curUniform=0;
				}
				else {
					int mVal=curUniform+num;
					int maxVal=15;
					if(mVal<0){
						mVal=maxVal;
					}
					else if(mVal>maxVal){
						mVal=0;
					}
					curUniform=mVal;
				}
				myPitcher.changeUniform(curUniform);
				string tName;
				// Uniforms 0 to 7 read nationalName. Uniforms 8 to 15 read americanName at
				// curUniform-8, so uniform 10 shows americanName[2].
				if(curUniform<=7) {
					tName=gConfig.nationalName[curUniform];
				}
				else {
					tName=gConfig.americanName[curUniform-8];
				}
				mTeam.dspTeamName(tName);
				mTeam.dspTeamMark(curUniform);
				myMap.moveIndi(curUniform);
			}
		});
		
	}
	/// <summary>
	/// Subscribes the four info-canvas events, which UIClear removes again. It also caches
	/// maxStamina for Update before introUI fills the screen.
	/// </summary>
	public void initInfo(){
		
		subiArr=new ArrayList();
		Canvas fInfoObject=Instantiate(infoCanvas) as Canvas;
		gameUI=fInfoObject.GetComponent<CinfoCanvas>();
		gameUI.onBackBtnClick+=onBackBtnClick;
		gameUI.onPlusBtnClick+=onPlusBtnClick;
		gameUI.onSoftBtnClick+=onSoftBtnClick;
		gameUI.onPlayBtnClick+=onPlayBtnClick;
		maxStamina=gConfig.maxStamina;
		
		introUI();
		sceneController.removeLoading();
		
		
	}
	
	/// <summary>
	/// Slot 0 opens the stamina popup and slot 3 does nothing. Any other slot goes to makeIAP with
	/// the slot number as the store type, where 1 is gold and 2 is cash.
	/// </summary>
	public void onPlusBtnClick(int num){
		if(isPlayed) return;
		if(num==0) {
			makeStamina();
		}
		else if(num==3) {
		}
		else {
			makeIAP(num);
		}
	}
	/// <summary>
	/// Slot 0 opens the shop, 1 sends a score, 2 shows achievements, 3 shows help and 4 opens a web
	/// view.
	/// </summary>
	public void onSoftBtnClick(int num){
		if(isPlayed) return;
		if(num==0) {
			state=1;
			makeShop();
		}
		else if(num==1) {
			
			sceneController.PGP_sendScore(2,gConfig.getRankExp());
			
		}
		else if(num==2) {
			Canvas mObject=Instantiate(achieveCanvas) as Canvas;
			CachieveCanvas mAchieve=mObject.GetComponent<CachieveCanvas>();
			mAchieve.setTitle(gConfig.gameLanguage.achieve[0]);
			
			int []aArr=gConfig.achieveArr;
			// Passes five achievement counters, taken from achieveArr indices 12, 9, 6, 3 and 0 in
			// that order.
			mAchieve.setImgAlpha(new int[]{aArr[12],aArr[9],aArr[6],aArr[3],aArr[0]});
			
			string []sNames=gConfig.gameLanguage.statsNames;
			int []stats=gConfig.stats;
			int []batStats=gConfig.batStats;
			// The four stat missions track stats[1], stats[4], batStats[0] and batStats[2].
			// chkStatsMission and makeMissionPop build the same mapping, so all three must change
			// together.
			int []dArr=new int[]{stats[1],stats[4],batStats[0],batStats[2]};
			string []titleArr=new string[]{sNames[2],sNames[5],sNames[6],sNames[8]};
			string []priceArr=new string[]{string.Empty,string.Empty,string.Empty,string.Empty};		
			for(int i=0;i<4;i++) {
				// Each title gets progress appended. For example, 12 of a 20 target reads
				// "name(12/20)".
				titleArr[i]=titleArr[i]+"("+dArr[i].ToString()+"/"+gConfig.statsMission[i].ToString()+")";
				priceArr[i]="+"+gConfig.statsPrice[i].ToString();
			}
			mAchieve.setACVTexts(titleArr,gConfig.statsAchieve,priceArr);
		}
		else if(num==3) {
			Canvas fObject=Instantiate(helpCanvas) as Canvas;
			ChelpCanvas mHelp=fObject.GetComponent<ChelpCanvas>();
			mHelp.dspHelpPage2Text(gConfig.gameLanguage.helps);
		}
		else if(num==4) {
			
			Singleton<WebviewManager>.GetInstance.createWebviewNew();
			// Input through the UI event system is switched off while the web view is open.
			// Nothing in this class switches it back on.
			var eventSystem = GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>();
			eventSystem.enabled = false;
		}
	}
	/// <summary>
	/// Grants each stat mission once. A mission whose statsAchieve flag is still 0 and whose stat
	/// has reached its target is flagged 1 and pays statsPrice as cash (kind 2). When several
	/// missions complete in one call, each pays, but only the first shows a popup and plays the
	/// sound.
	/// </summary>
	private void chkStatsMission(){
		int[] stats=gConfig.stats;
		int[] batStats=gConfig.batStats;
		int[] dArr=new int[]{stats[1],stats[4],batStats[0],batStats[2]};
		
		int[] achieveArr=gConfig.statsAchieve;
		bool isShown=false;
		for(int i=0;i<4;i++){
			if(achieveArr[i]==0 && dArr[i]>=gConfig.statsMission[i]){
				achieveArr[i]=1;
				chgGoldBall(gConfig.statsPrice[i],2);
				if(!isShown){
					isShown=true;
					makeMissionPop(i);
					playSnd(s_tada);
				}
			}
		}
		// Writes the array back so the new flags persist through gConfig.
		gConfig.statsAchieve=achieveArr;
	}
	/// <summary>
	/// Shows one mission, by index 0 to 3, with current progress and reward. The popup destroys
	/// itself after 3 seconds.
	/// </summary>
	public void makeMissionPop(int num){
		Canvas miObject=Instantiate(miCanvas) as Canvas;
		CmissionCanvas mMission=miObject.GetComponent<CmissionCanvas>();
		string miTitle=gConfig.gameLanguage.achieve[0];
		
		string []sNames=gConfig.gameLanguage.statsNames;
		int[] stats=gConfig.stats;
		int[] batStats=gConfig.batStats;
		int[] dArr=new int[]{stats[1],stats[4],batStats[0],batStats[2]};
		
		string []titleArr=new string[]{sNames[2],sNames[5],sNames[6],sNames[8]};
			
		string aText=titleArr[num]+"("+dArr[num].ToString()+"/"+gConfig.statsMission[num].ToString()+")";
		
		Destroy(mMission.gameObject,3.0f);
		mMission.dspMissionCompleteAni(miTitle,"+"+gConfig.statsPrice[num],aText);
		mMission.dspAchieve();
		
	}
	/// <summary>
	/// In state 0 it tears down the lobby and returns to the title screen. In state 1 it only
	/// closes the shop. The uniform purchase calls it directly to close the shop.
	/// </summary>
	public void onBackBtnClick(int num){
		if(isPlayed) return;
		if(state==0){
			UIClear();
			Destroy(pitcher.gameObject);
			sceneController.gotoTitle();
		}
		else if(state==1){
			state=0;
			removeShop();
		}
	}
	/// <summary>
	/// Does nothing on platform 2. Otherwise it shows only if the player has not rated and chkRate
	/// was armed by makeResPop. It clears chkRate immediately, so each result popup allows at most
	/// one prompt.
	/// </summary>
	public void makeRatePop(){
		if(gConfig.plaformNum==2) return;
		if(gConfig.isRate==0 && gConfig.chkRate){
			Debug.Log("makeRate");
		    gConfig.chkRate=false;
			CpopCanvas mPop=sceneController.makePop(4);
			mPop.setTitle(gConfig.gameLanguage.rate[0]);
			mPop.setText(new string[]{gConfig.gameLanguage.rate[1]});
			mPop.setBTText(new string[]{gConfig.gameLanguage.rate[2],gConfig.gameLanguage.rate[3]});
			mPop.onPopClick+=delegate(int Type,int id){
				mPop.closePop();
				// Button 0 just closes. Any other button opens the store page, marks isRate so the
				// prompt never returns, and pays 30000 gold.
				if(id==0){// 나중에
					
				}
				else{ // Rate

					Application.OpenURL("market://details?id=com.mibemex.bbkfree");
					gConfig.isRate=1;
					chgGoldBall(30000,1);
				}
			};
			
		}
	}
	
	/// <summary>
	/// Counts the play and destroys the lobby pitcher before the scene controller switches to the
	/// match.
	/// </summary>
	private void playGame() {
		gConfig.playCnt++;
		Destroy(pitcher.gameObject);
		sceneController.playGame();
	}
	/// <summary>
	/// Runs 1.5 seconds after Play, giving the ready animation time to show. It clears the lobby
	/// UI, then either starts the match or shows the postseason match screen first when
	/// leagueLevel[1] is above 0.
	/// </summary>
	IEnumerator waitandStart(float wTime){
		yield return new WaitForSeconds(wTime);
	
			int []levels=gConfig.leagueLevel;
			UIClear();
			if(levels[1]>0) {
				makeMatchScreen();
			}
			else {
				playGame();
			}
		
		
	}
	public void onPlayBtnClick(int num){
		if(isPlayed) return;
		// Needs at least 20 stamina to start. isPlayed blocks repeat taps during the delay. No
		// stamina is deducted in this class.
		if(gConfig.stamina>=20) {
			
			myPitcher.animation.wrapMode=WrapMode.Once;
			myPitcher.animation.Play("ready");
			playSnd(s_yap);
			isPlayed=true;
			StartCoroutine("waitandStart",1.5f);
			
		}
		else {
			CpopCanvas mPop=sceneController.makePop(5);
			mPop.setTitle(gConfig.gameLanguage.stamina_lack[0]);
			mPop.changeImage(2);
			mPop.setText(new string[]{gConfig.gameLanguage.stamina_lack[1],"20"});
			mPop.setBTText(new string[]{gConfig.gameLanguage.stamina_lack[2]});
			mPop.onPopClick+=delegate(int Type,int id){
				
				// Id -1 only closes the shortage popup. Any other id also opens the stamina
				// purchase popup.
				if(id==-1){
					mPop.closePop();
				}
				else{
					mPop.closePop();
					makeStamina();
				}
			};
		}
			
		
	}
	/// <summary>
	/// Clicking the tab already shown is ignored. Opening the face or uniform tab resets the
	/// preview index to what is equipped, so a browsing session always starts from the current
	/// item.
	/// </summary>
	public void onTapUIBtnClick(int num){
		if(isPlayed) return;
		if(curSel==num) return;
		if(num==3) {
			curFace=gConfig.curFace;
		}
		else if(num==4){
			curUniform=gConfig.curUniform;
		}
		selectShop(num);
	}
	/// <summary>
	/// Button kind 0 pays gold and 1 pays cash; kind+1 maps them to chgGoldBall's kinds 1 and 2.
	/// Only the face tab uses kind 2, to equip an owned face for free.
	/// </summary>
	public void onBuyBtnClick(int kind){
		if(isPlayed) return;
		
		if(curSel==0){
			int mVal=0;
			if(kind==0){
				// Price tables are indexed [current level, currency]. Column 0 is gold and column
				// 1 is cash.
				mVal=gConfig.price_speed[gConfig.upSpeed,0];
			}
			else {
				mVal=gConfig.price_speed[gConfig.upSpeed,1];
			}
			
			// The negated price spends currency. When the balance is short, chgGoldBall shows its
			// own popup and nothing below runs.
			if(chgGoldBall(-1*mVal,kind+1)){
				gConfig.upSpeed++;
				
				selectShop(curSel);
				myPitcher.animation.CrossFade("idle");
				
				CsampleBall mTrace=pBall.GetComponent<CsampleBall>();
				mTrace.changeMat(gConfig.upSpeed);
				
				playSnd(s_tada2);
			}
			
		}
		else if(curSel==1){
			int mVal=0;
			if(kind==0){
				mVal=gConfig.price_glove[gConfig.upDefense,0];
			}
			else {
				mVal=gConfig.price_glove[gConfig.upDefense,1];
			}
			if(chgGoldBall(-1*mVal,kind+1)){
				// curGlove is set to upDefense+1 before the increment, so it equals the new level.
				// For example, upDefense 2 makes curGlove 3 and then upDefense 3.
				gConfig.curGlove=gConfig.upDefense+1;
				gConfig.upDefense++;
				myPitcher.changeGlove(gConfig.upDefense);
				curGlove=gConfig.upDefense;
				selectShop(curSel);
				playSnd(s_tada2);
			}
		}
		else if(curSel==2){
			int mVal=0;
			if(kind==0){
				mVal=gConfig.price_bat[gConfig.upAttack,0];
			}
			else {
				mVal=gConfig.price_bat[gConfig.upAttack,1];
			}
			if(chgGoldBall(-1*mVal,kind+1)){
				gConfig.upAttack++;
				curBat=gConfig.upAttack;
				gConfig.curBat=curBat;
				Cplayer bPlayer=(Cplayer)pBat.GetComponent("Cplayer" );
				bPlayer.changeBat(curBat);
				
				bPlayer.swing3();
				playSnd(s_yap);
				selectShop(curSel);
				playSnd(s_tada2);
			}
		}
		else if(curSel==3){
			if(kind==2){
				gConfig.curFace=curFace;
				selectShop(curSel);
				
				// changeStamina(0) adds nothing. It re-reads maxStamina, clamps and redraws the
				// gauge, and chkStaminaFill then resyncs, so the face's stamina value shows at
				// once.
				changeStamina(0);
				chkStaminaFill();
			}
			else {
				int mVal=0;
				if(kind==0){
					mVal=gConfig.price_face[curFace,0];
				}
				else if(kind==1) {
					mVal=gConfig.price_face[curFace,1];
				}
				if(chgGoldBall(-1*mVal,kind+1)){
					gConfig.curFace=curFace;
					// An item_face entry of 0 marks a face as owned; selectShop shows it unlocked.
					// The array is written back to persist.
					int []lostArr=gConfig.item_face;
					lostArr[curFace]=0;
					gConfig.item_face=lostArr;
					selectShop(curSel);
					
					changeStamina(0);
					myPitcher.animation.CrossFade("idle");
					playSnd(s_tada2);
				}
			}
			
		}	
		else if(curSel==4){
			// A team change has fixed prices: 50000 gold or 250 cash.
			int mVal=0;
			if(kind==0) {
				mVal=50000;
			}
			else {
				mVal=250;
			}
			if(chgGoldBall(-1*mVal,kind+1)){
				gConfig.curUniform=curUniform;
				selectShop(curSel);
				
				myPitcher.animation.CrossFade("idle");
				// Changing team restarts the season. Stage 1 is reset to 0, both leagues are
				// rebuilt for the new uniform, and refreshLevel begins a fresh season.
				// onBackBtnClick(1) then closes the shop, which relies on state still being 1.
				int[] levels=gConfig.leagueLevel;
				levels[1]=0;
				gConfig.leagueLevel=levels;
				mode_4_dataSet();
				refreshLevel(levels);
				onBackBtnClick(1);
				
				playSnd(s_tada2);
			}
		}	
		
	}
	/// <summary>
	/// Steps the face preview through 0 to 9 or the uniform preview through 0 to 15, wrapping at
	/// both ends, then redraws the tab. Other tabs ignore the arrows.
	/// </summary>
	public void onSpinUIBtnClick(int num){
		if(curSel==3){
			
			int mVal=curFace+num;
			int maxVal=9;
			if(mVal<0){
				mVal=maxVal;
			}
			else if(mVal>maxVal){
				mVal=0;
			}
			curFace=mVal;
			selectShop(curSel);
			
		}
		else if(curSel==4){
			int mVal=curUniform+num;
			int maxVal=15;
			if(mVal<0){
				mVal=maxVal;
			}
			else if(mVal>maxVal){
				mVal=0;
			}
			curUniform=mVal;
			selectShop(curSel);
		}
	}
		
	/// <summary>
	/// Adds a signed amount to gold (kind 1) or cash (kind 2). If the result would go below zero,
	/// nothing changes: it shows a shortage popup and returns false. That popup offers the IAP
	/// store of the same currency, or only OK on platform 2. Adding a positive amount always
	/// succeeds, and any other kind returns false.
	/// </summary>
	public bool chgGoldBall(int num,int kind){
		if(kind==1){ // Gold-Ball
			int mVal=gConfig.goldBall;
			mVal+=num;
			if(mVal<0){
				CpopCanvas mPop=sceneController.makePop(5);
				mPop.setTitle(gConfig.gameLanguage.gold_lack[0]);
				mPop.changeImage(0);
				// This text is replaced by the platform branch just below.
				mPop.setText(new string[]{gConfig.gameLanguage.gold_lack[1],string.Format("{0:#,###0}",Mathf.Abs(num))});
				
				if(gConfig.plaformNum==2){
					mPop.setText(new string[]{gConfig.gameLanguage.gold_lack[0],string.Format("{0:#,###0}",Mathf.Abs(num))});
					mPop.setBTText(new string[]{"OK"});
				}
				else{
					mPop.setText(new string[]{gConfig.gameLanguage.gold_lack[1],string.Format("{0:#,###0}",Mathf.Abs(num))});
					mPop.setBTText(new string[]{gConfig.gameLanguage.gold_lack[2]});
				}
				
				mPop.onPopClick+=delegate(int Type,int id){
					if(id==-1){
						mPop.closePop();
					}
					else{
						mPop.closePop();
						makeIAP(1);
					}
				};
				return false;
			}
			else{
				gConfig.goldBall=mVal;
				gameUI.dspGold(gConfig.goldBall);
				return true;
			}
		}
		else if(kind==2){ // Cash-Ball
			int mVal=gConfig.cash;
			mVal+=num;
			
			if(mVal<0){
				CpopCanvas mPop=sceneController.makePop(5);
				mPop.setTitle(gConfig.gameLanguage.cash_lack[0]);
				mPop.changeImage(1);
				if(gConfig.plaformNum==2){
					mPop.setText(new string[]{gConfig.gameLanguage.cash_lack[0],string.Format("{0:#,###0}",Mathf.Abs(num))});
					mPop.setBTText(new string[]{"OK"});
				}
				else{
					mPop.setText(new string[]{gConfig.gameLanguage.cash_lack[1],string.Format("{0:#,###0}",Mathf.Abs(num))});
					mPop.setBTText(new string[]{gConfig.gameLanguage.cash_lack[2]});
				}
				mPop.onPopClick+=delegate(int Type,int id){
					if(id==-1){
						mPop.closePop();
					}
					else{
						mPop.closePop();
						makeIAP(2);
					}
				};
				return false;
			}
			else{
				gConfig.cash=mVal;
				gameUI.dspCash(gConfig.cash);
				return true;
			}
		}
		else return false;
	}
	
	/// <summary>
	/// Hides the lobby groups and spawns the locker backdrop. It subscribes the three shop events,
	/// switches to the intro music with the stadium lights off, and opens tab 0.
	/// </summary>
	public void makeShop(){
		gameUI.shopGroupsVisible(false);
		locker=Instantiate(pf_locker) as Transform;		
		locker.parent=transform;
		
		Canvas mShopCanvas=Instantiate(shopCanvas) as Canvas;
		mShop=mShopCanvas.GetComponent<CshopCanvas>();	
		mShop.onTapUIBtnClick+=onTapUIBtnClick;
		mShop.onInfoPanelUIBtnClick+=onBuyBtnClick;
		mShop.onSpinUIBtnClick+=onSpinUIBtnClick;
		
		sceneController.playLoop(sceneController.s_intro);
		sceneController.stadiumLight(false);
		
		selectShop(0);
		
	}
	/// <summary>
	/// Destroys the shop and every preview model, then redresses the pitcher from the saved gConfig
	/// values. This undoes any face or uniform the player previewed but did not buy.
	/// </summary>
	public void removeShop(){
		mShop.onTapUIBtnClick-=onTapUIBtnClick;
		mShop.onInfoPanelUIBtnClick-=onBuyBtnClick;
		gameUI.shopGroupsVisible(true);
		Destroy(mShop.gameObject);
		Destroy(locker.gameObject);
		displayPball(false);
		displaySubi(false);
		displayBat(false);
		myPitcher.gameObject.SetActive(true);
		myPitcher.animation.wrapMode=WrapMode.Loop;
		myPitcher.animation.Play("idle");
		myPitcher.changeUniform(gConfig.curUniform);
		myPitcher.changePitcherFace(gConfig.curFace);
		myPitcher.changeGlove(gConfig.curGlove);
		
		sceneController.playLoop(sceneController.s_main);
		
		chkStaminaFill();
	}
	
	/// <summary>
	/// Shows the preview models that fit the tab and fills the info panel and price buttons. Each
	/// tab reads its level or the current preview index.
	/// </summary>
	public void selectShop(int num){
		curSel=num;
		if(curSel==0){
			displayPball(true);
			displayBat(false);
			displaySubi(false);
			myPitcher.gameObject.SetActive(true);
			myPitcher.animation.wrapMode=WrapMode.Loop;
			myPitcher.animation.Play("idle");
			myPitcher.changeUniform(gConfig.curUniform);
			myPitcher.changePitcherFace(gConfig.curFace);
			myPitcher.changeGlove(gConfig.curGlove);
			
			mShop.setTapUI(0);		
			
			// Speed is shown as 65 mph plus 5 per level. Level 3 reads "80MPH > 85MPH". At level 9
			// only the current speed is shown.
			float sVal=65.0f+gConfig.upSpeed*5.0f;
			float fVal=sVal+5.0f;
			
			string descript1=gConfig.gameLanguage.shop_speed[1];
			string descript2=sVal.ToString()+"MPH > "+fVal.ToString()+"MPH";
			if(gConfig.upSpeed==9){
				descript1=gConfig.gameLanguage.shop_speed[3];
				descript2=sVal+" MPH";
			}
			
			mShop.dspShopInfoPanelTitleText(gConfig.gameLanguage.shop_speed[0]);
			mShop.dspShopUpgradeText(gConfig.upSpeed);
			mShop.dspShopInfoPanelGageDescriptionText1(descript1);
			mShop.dspShopInfoPanelGageDescriptionText2(descript2);
			dspGoldButton(gConfig.price_speed[gConfig.upSpeed,0]);
			dspCashButton(gConfig.price_speed[gConfig.upSpeed,1]);
		}
		else if(curSel==1) {
			displayBat(false);
			displayPball(false);
			displaySubi(true);
			
			curGlove=gConfig.curGlove;
			myPitcher.gameObject.SetActive(true);
			myPitcher.animation.wrapMode=WrapMode.Loop;
			myPitcher.animation.Play("idle");
			
			myPitcher.changeGlove(curGlove);
			myPitcher.changePitcherFace(gConfig.curFace);
			
			mShop.setTapUI(0);		
			
			string descript1=gConfig.gameLanguage.shop_def[1];
			string descript2=gConfig.gameLanguage.shop_def[2];
			if(gConfig.upDefense==9){
				descript1=gConfig.gameLanguage.shop_def[3];
				descript2=string.Empty;

			}
			
			mShop.dspShopInfoPanelTitleText(gConfig.gameLanguage.shop_def[0]);
			mShop.dspShopUpgradeText(gConfig.upDefense);
			mShop.dspShopInfoPanelGageDescriptionText1(descript1);
			mShop.dspShopInfoPanelGageDescriptionText2(descript2);
			dspGoldButton(gConfig.price_glove[gConfig.upDefense,0]);
			dspCashButton(gConfig.price_glove[gConfig.upDefense,1]);

		}
		else if(curSel==2) {
			displayPball(false);
			displayBat(true);
			displaySubi(false);
			
			curBat=gConfig.curBat;
			myPitcher.gameObject.SetActive(false);
			
			Cplayer bDetail=(Cplayer)pBat.GetComponent("Cplayer" );
			bDetail.changeBat(curBat);
			
			mShop.setTapUI(0);		
			
			string descript1=gConfig.gameLanguage.shop_att[1];
			string descript2=gConfig.gameLanguage.shop_att[2];
			if(gConfig.upAttack==9){
				descript1=gConfig.gameLanguage.shop_att[3];
				descript2=string.Empty;
			}
			mShop.dspShopInfoPanelTitleText(gConfig.gameLanguage.shop_att[0]);
			mShop.dspShopUpgradeText(gConfig.upAttack);
			mShop.dspShopInfoPanelGageDescriptionText1(descript1);
			mShop.dspShopInfoPanelGageDescriptionText2(descript2);
			dspGoldButton(gConfig.price_bat[gConfig.upAttack,0]);
			dspCashButton(gConfig.price_bat[gConfig.upAttack,1]);
			
		}		
		else if(curSel==3) {
			displayPball(false);
			displayBat(false);
			displaySubi(false);
			
			myPitcher.gameObject.SetActive(true);
			myPitcher.animation.wrapMode=WrapMode.Loop;
			myPitcher.animation.Play("idle");
			
			myPitcher.changeUniform(gConfig.curUniform);
			myPitcher.changePitcherFace(curFace);
			myPitcher.changeGlove(gConfig.curGlove);
			
			mShop.setTapUI(1);
			mShop.setIdicate(10);
			string descript1=string.Empty;
			
			// price_face columns 0 and 1 are the gold and cash prices. Column 2 is a stamina
			// bonus, and columns 3 and 4 are the two extra values. A bonus of 20 with levelStamina
			// 100 reads "+ 20 ( 120 ) ".
			int stamiVal=gConfig.price_face[curFace,2];
			descript1="+ "+stamiVal.ToString()+" ( "+(gConfig.levelStamina+stamiVal)+" ) ";
			
			// The suffix text depends on whether this face's bonus equals face 0's.
			int defVal=stamiVal-gConfig.price_face[0,2];
			if(defVal==0){
				descript1+=gConfig.gameLanguage.shop_face[3];
			}
			else{
				descript1+=gConfig.gameLanguage.shop_stamina[1];
			}
			
			mShop.dspShopInfoPanelTitleText(gConfig.gameLanguage.shop_face[0]);
			mShop.dspShopInfoPanelIconDescriptionText1(descript1);
			
			int eVal1=gConfig.price_face[curFace,3];
			int eVal2=gConfig.price_face[curFace,4];
			string descript2=string.Empty;
			string descript3=string.Empty;
			// Tells the panel which icon goes with each extra line. 1 is the first extra, 2 the
			// second, and 0 leaves a slot unused.
			int[] descriptIdx=new int[2];
			if(eVal1==0 && eVal2==0){
				descript2=string.Empty;
				descript3=string.Empty;
			}
			else if(eVal1>0 && eVal2==0){
				descript2=gConfig.gameLanguage.shop_face[1]+" x"+eVal1.ToString();
				descript3=string.Empty;
				descriptIdx[0]=1;
			}
			else if(eVal1==0 && eVal2>0){
				descript2=gConfig.gameLanguage.shop_face[2]+" x"+eVal2.ToString();
				descript3=string.Empty;
				descriptIdx[0]=2;
			}
			else{
				descript2=gConfig.gameLanguage.shop_face[1]+" x"+eVal1.ToString();
				descript3=gConfig.gameLanguage.shop_face[2]+" x"+eVal2.ToString();
				descriptIdx[0]=1;
				descriptIdx[1]=2;
			}
			mShop.dspShopInfoPanelIconDescriptionText3(descriptIdx,descript2,descript3);
			
			// For an owned face the prices are hidden. The select button appears only when that
			// face is not already equipped, and it triggers kind 2 in onBuyBtnClick.
			if(gConfig.item_face[curFace]==0){
				if(gConfig.curFace==curFace){
					mShop.dspShopInfoPanelSelectBtn(false);
				}
				else{
					mShop.dspShopInfoPanelSelectBtn(true);
					mShop.changSelectBtnTxt(gConfig.gameLanguage.shop_face[4]);
				}
				
				mShop.dspShopInfoPanelGoldBtn(false);
				mShop.dspShopInfoPanelCashBtn(false);
				mShop.dspShopCharacterSkinLock(false);
			}
			else{
				mShop.dspShopInfoPanelSelectBtn(false);
				dspGoldButton(gConfig.price_face[curFace,0]);
				dspCashButton(gConfig.price_face[curFace,1]);
				
				mShop.dspShopCharacterSkinLock(true);
			}
			mShop.dspShopCharacterSkinIdxIcon(curFace,10);
			
		}
		else if(curSel==4) {
			displayPball(false);
			displayBat(false);
			displaySubi(false);
			
			myPitcher.gameObject.SetActive(true);
			myPitcher.animation.wrapMode=WrapMode.Loop;
			myPitcher.animation.Play("idle");
			myPitcher.changeUniform(curUniform);
			myPitcher.changePitcherFace(gConfig.curFace);
			myPitcher.changeGlove(gConfig.curGlove);
			
			mShop.setTapUI(1);
			mShop.setIdicate(16);
			string descript1;
			if(curUniform<=7) {
				descript1=gConfig.nationalName[curUniform];
			}
			else {
				descript1=gConfig.americanName[curUniform-8];
			}
			string descript2=gConfig.gameLanguage.shop_uniform[2];
			mShop.dspShopInfoPanelTitleText(gConfig.gameLanguage.shop_uniform[0]);
			mShop.dspShopInfoPanelIconDescriptionText1(descript1);
			mShop.dspShopInfoPanelIconDescriptionText2(descript2);
			
			mShop.dspShopInfoPanelSelectBtn(false);
		
			// The equipped uniform shows no price buttons. Any other uniform shows the fixed
			// prices and a lock.
			if(curUniform==gConfig.curUniform){
				mShop.dspShopInfoPanelGoldBtn(false);
				mShop.dspShopInfoPanelCashBtn(false);
				mShop.dspShopCharacterSkinLock(false);
			
			}
			else{
				dspGoldButton(50000);
				dspCashButton(250);
				mShop.dspShopCharacterSkinLock(true);
			}
			
			mShop.dspShopCharacterSkinIdxIcon(curUniform,16);
			mShop.changLogo(curUniform);
			mShop.dspTextIcon(false);
		}
		else if(curSel==5) {
		}
		
	}
	/// <summary>
	/// Gives the popup references to this object and to gConfig, subscribes its close and click
	/// events, and fills its text. onStaminaClose undoes the subscriptions.
	/// </summary>
	public void makeStamina(){
		Canvas mCShopObject=Instantiate(staminaCanvas) as Canvas;
		mStamina=mCShopObject.GetComponent<CstaminaCanvas>();
		mStamina.info=this;
		mStamina.gConfig=gConfig;
		mStamina.onCloseClick+=onStaminaClose;
		mStamina.onStaminaClick+=onStaminaClick;
		setStaminaText();
	}
	/// <summary>
	/// mVal is the stamina missing from full. The full refill costs 100 gold per missing point:
	/// with max 100 and stamina 60, mVal is 40, shown as "+40" for 4000. Slots 2 and 3 cost a fixed
	/// 1000 and 3000 gold for +10 and +30.
	/// </summary>
	public void setStaminaText(){
		int mVal=maxStamina-gConfig.stamina;
		int mVal2=mVal*100;
		
		staminaPrices=new int[]{0,0,1000,3000,mVal2,shareReward};
		
		string[] btTexts=new string[]{"+FULL","+FULL","+10","+30",("+"+mVal),gConfig.gameLanguage.stamina[1]};
		string[] priceTexts=new string[]{string.Empty,string.Empty,
			string.Format("{0:#,###0}",staminaPrices[2]),
			string.Format("{0:#,###0}",staminaPrices[3]),
			string.Format("{0:#,###0}",staminaPrices[4]),
			gConfig.getCommaStr(staminaPrices[5]) 
		};
			
		mStamina.setTitle(gConfig.gameLanguage.stamina[0]);
		// Slot 2 gets true when fewer than 10 points are missing. Slot 3 gets true when fewer than
		// 30 are missing. The flag follows whether the fixed gain exceeds the room left.
		if(mVal<10){
			mStamina.setPannel(2,true);
			mStamina.setPannel(3,true);
		}
		else if(mVal<30){
			mStamina.setPannel(2,false);
			mStamina.setPannel(3,true);
		}
		else{
			mStamina.setPannel(2,false);
			mStamina.setPannel(3,false);
		}
		
		// Slot 4 gets true only when stamina is already full.
		if(mVal==0){
			mStamina.setPannel(4,true);
		}
		else{
			mStamina.setPannel(4,false);
		}
		
		// Slot 5 gets true once the infinite-stamina purchase is recorded.
		if(gConfig.isInfinity==0){
			mStamina.setPannel(5,false);
		}
		else{
			mStamina.setPannel(5,true);
		}
		
		mStamina.setText(btTexts,priceTexts);
	}
	/// <summary>
	/// Returns true when more than 180 whole seconds have passed since the last Facebook post (num
	/// 0) or Twitter post (any other num). 200 seconds gives true; exactly 180 gives false.
	/// </summary>
	public bool chkSNGTime(int num){
		System.DateTime nowTime=System.DateTime.Now;
		System.TimeSpan diff;
		if(num==0){
			diff=nowTime.Subtract(gConfig.facebookTime);
		}
		else{
			diff=nowTime.Subtract(gConfig.twitterTime);
		}
		
		int difSec=(int)diff.TotalSeconds;
		int baseSec=180;
		Debug.Log("difference:"+diff);
		
		if(difSec>baseSec){
			return true;
		}
		else{
			return false;
		}
	}
	/// <summary>
	/// pType 0 shares for a full stamina refill. Any other pType shares a league result, with text
	/// and image chosen by resultType. num 0 posts to Facebook and any other num to Twitter.
	/// Message, image id and post type are stored on the scene's SocialTestScript before posting.
	/// </summary>
	public void makeSharedPop(int pType,int num,int resultType){
		Canvas mShareObject=Instantiate(sharedCanvas) as Canvas;
		CshareCanvas mPop=mShareObject.GetComponent<CshareCanvas>();
		mPop.mType=6;
		if(num==1) mPop.setTitle("Twitter");
		SocialTestScript mSocial=sceneController.GetComponent<SocialTestScript>();
		mSocial.postType=pType;
		
		if(pType==0){
			mPop.setMsg(gConfig.gameLanguage.sng_pop[4]);
			mPop.setPriceTxt(" +FULL");
			mPop.chgRewardIcon(2);
		}
		else{
			// This array holds five names, so curLeague must be 0 to 4. Type 2 reads the entry one
			// below curLeague, so it needs curLeague of at least 1.
			string[] levels=new string[]{"ROOKIE ","A ","AA ","AAA ","MAJOR "};
			int cLevel=gConfig.curLeague;
			string msgStr=string.Empty;
			int imgId=0;
			string lastStr=gConfig.gameLanguage.sng_pop[3]+") ";
			
			if(resultType==2 ){
				msgStr="("+levels[cLevel-1]+lastStr+gConfig.gameLanguage.resultPop[6];
				imgId=cLevel;
				
			}
			else if(resultType==3){
				msgStr="("+levels[cLevel]+lastStr+gConfig.gameLanguage.sng_pop[0];
				imgId=0;
			}
			else if(resultType==4){
				msgStr="("+levels[cLevel]+lastStr+gConfig.gameLanguage.sng_pop[1];
				imgId=0;
			}
			else if(resultType==5){
				msgStr="("+levels[cLevel]+lastStr+gConfig.gameLanguage.sng_pop[2];
				imgId=0;
			}
			else if(resultType==6){
				msgStr="("+levels[cLevel]+lastStr+gConfig.gameLanguage.resultPop[6];
				imgId=cLevel+1;
			}
			Debug.Log(msgStr+":"+imgId);
			mSocial.sngMassage=msgStr;
			mSocial.sngImgID=imgId;
			mPop.setMsg(msgStr);
			mPop.chgIconImg(imgId);
			mPop.chgRewardIcon(0);
			// The shown reward uses the same formula sngSuccess pays: shareReward*(curLeague+1).
			mPop.setPriceTxt("+ "+string.Format("{0:#,###0}",shareReward*(cLevel+1)));
		}
		mPop.setShareMsg(gConfig.gameLanguage.share[1]);
		mPop.mType=pType;
		mPop.setBTText(gConfig.gameLanguage.share[2]);
		mPop.onPopClick+=delegate(int type,int id){
			// Id 0 shows the loading screen and starts the post. Any other id just closes.
			if(id==0){
				sceneController.makeLoading();
				Debug.Log("onPopClick:"+id);
				if(num==0){
					mSocial.kind=0;
					mSocial.FacePost();
				}
				else{
					mSocial.kind=1;
					mSocial.TwittPost();
				}
			}
			else{
				mPop.closePop();
			}
		};
	}
	public void unityAdsSuccess(){
		// 10000 exceeds the stamina cap, so changeStamina fills stamina to maximum.
		changeStamina(10000);
		onStaminaClose(0);
	}
	/// <summary>
	/// After a successful post, type 0 stamps the network's last-post time, sets its flag and fills
	/// stamina. Any other type pays shareReward*(curLeague+1) gold; curLeague 1 pays 10000. A
	/// confirmation popup follows either way.
	/// </summary>
	public void sngSuccess(int type,int num){
		sceneController.clearCanvas();
		
		int mReward=shareReward*(gConfig.curLeague+1);
		
		if(type==0){
			
			if(num==0) {
				gConfig.facebookTime=System.DateTime.Now;
				gConfig.isFacebook=1;
			}
			else {
				gConfig.twitterTime=System.DateTime.Now;
				gConfig.isTwitter=1;
			}
			changeStamina(10000);
			
		}
		else{
			chgGoldBall(mReward,1);
		}
		sceneController.removeLoading();
		CpopCanvas mPop=sceneController.makePop(5);
		mPop.setTitle("SUCCESS");
		if(type==0) {
			mPop.changeImage(2);
			mPop.setText(new string[]{gConfig.gameLanguage.gift[3],"+ FULL"});
		}
		else {
			mPop.changeImage(0);
			mPop.setText(new string[]{gConfig.gameLanguage.gift[3],"+"+string.Format("{0:#,###0}",mReward)});	
		}
		
		mPop.setBTText(new string[]{"OK"});
		mPop.onPopClick+=delegate(int Type,int id){
			mPop.closePop();
		};
	}
	public void sngFail(int type,int num){
		sceneController.clearCanvas();
			CpopCanvas mPop=sceneController.makePop(0);
			int lNum=gConfig.sysLang;
			// Language 2 gets its own failure text. All other languages get the English text.
			if(lNum==2){
				mPop.setTitle("오류!");
				mPop.setText(new string[]{"인터넷이 연결되어 있지 않았거나\n\n페이스북 앱이 설치되지 않았습니다."});
				
			}
			else{
				mPop.setTitle("FAIL");
				mPop.setText(new string[]{"Network Error!\n\nor Facebook APP not installed"});
			}
			mPop.setBTText(new string[]{"OK"});
			mPop.onPopClick+=delegate(int Type,int id){
			
				mPop.closePop();
			};
	}
	/// <summary>
	/// Slot 0 shows an ad and slot 1 does nothing. Slot 5 buys infinite stamina with cash; slots 2
	/// to 4 buy stamina with gold at staminaPrices. When payment fails, the stamina popup closes so
	/// the shortage popup from chgGoldBall is the one left open.
	/// </summary>
	public void onStaminaClick(int num){
		if(num==0) {
			mStamina.ShowAd();
		}
		else if(num==1){
			
		}
		else if(num==5){
			if(chgGoldBall(staminaPrices[5]*-1,2)){
				gConfig.isInfinity=1;
				changeStamina(10000);
			}
			else{
				onStaminaClose(0);
			}
		}
		else if(num==2 || num==3 || num==4){
			if(chgGoldBall(-1*staminaPrices[num],1)){
				if(num==2){
					changeStamina(10);
				}
				else if(num==3){
					changeStamina(30);
				}
				else{
					changeStamina(10000);
				}
			}
			else{
				onStaminaClose(0);
			}
		}
	}
	/// <summary>
	/// Unsubscribes before destroying the popup so no handler is left on the destroyed canvas.
	/// </summary>
	void onStaminaClose(int num){
		
		mStamina.onCloseClick-=onStaminaClose;
		mStamina.onStaminaClick-=onStaminaClick;
		Destroy(mStamina.gameObject);
	}
	/// <summary>
	/// Returns at once on platform 2. Otherwise it pauses sound until onIapClose and lists four
	/// packs from a_num for gold or b_num for cash. Both use the gold_price labels. Type 0 leaves
	/// both arrays with null entries.
	/// </summary>
	public void makeIAP(int _type){
		if(gConfig.plaformNum==2) return;
		
		iapType=_type;
		
		sceneController.pauseSound();
		
		Canvas iapObject=Instantiate(iapCanvas) as Canvas;
		mIap=iapObject.GetComponent<CiapCanvas>();
		mIap.onIapClick+=onIapClick;
		mIap.onCloseClick+=onIapClose;
		string[] infoArr=new string[4];
		string[] priceArr=new string[4];
		
		if(_type==0){
			
		}
		else if(_type==1){
			mIap.setTitle("GOLD");
			for(int i=0;i<4;i++){
				infoArr[i]="X "+string.Format("{0:#,###0}",gConfig.a_num[i]);
				priceArr[i]=gConfig.gameLanguage.gold_price[i];
			}
		}
		else if(_type==2){
			mIap.setTitle("CASH");
			mIap.setCashImage();
			for(int i=0;i<4;i++){
				infoArr[i]="X "+string.Format("{0:#,###0}",gConfig.b_num[i]);
				priceArr[i]=gConfig.gameLanguage.gold_price[i];
			}
		}
		mIap.setInfo(infoArr);
		mIap.setPrice(priceArr);
		
	}
	void onIapClick(int num){
		sceneController.requestInapp(iapType,num);
	}
	void onIapClose(int num){
		
		mIap.onIapClick-=onIapClick;
		mIap.onCloseClick-=onIapClose;
		// Destroyed after a 0.2 second delay; sound resumes straight away.
		Destroy(mIap.gameObject,0.2f);
		sceneController.resumeSound();
	}
	/// <summary>
	/// Builds the lobby in a fixed order. League membership comes first, then per-tier game counts,
	/// stamina, any pending result, the displays, and finally the stage check that may raise a
	/// result popup. It ends with help, the platform 2 trims and the stat missions.
	/// </summary>
	public virtual void introUI() {
		
		mode_4_dataSet();
		
		// Index 0 is the regular-season length and indices 1 to 3 are the wins needed in each
		// postseason stage. Below league 2 the season is 5 games; from league 2 up it is 7. The
		// postseason always takes 2, 3 and 4 wins out of 3, 5 and 7 games.
		if(gConfig.curLeague<2) {
			gConfig.gameNums=new int[]{5,3,5,7};
			gConfig.missionNums=new int[]{5,2,3,4};
		}
		else {
			gConfig.gameNums=new int[]{7,3,5,7};
			gConfig.missionNums=new int[]{7,2,3,4};	
		}
		
		chkStaminaFill();
		
		bool specialRank=false;
		// gameResult[0]==4 makes the enemy team be computed and the result be recorded before the
		// result array is cleared; a win flags a case where the rate prompt may be offered.
		if(gConfig.gameResult[0]==4) {
			calEnemyTeam();
			gConfig.setResult(CgameConstant.GAME_RES_LOSTING,0);
			initMyLeagueTeam();
		}
		else if(gConfig.gameResult[0]==CgameConstant.GAME_RES_WINNING){
			specialRank=true;
		}
		
		// Clearing the result stops re-entry into the lobby from processing the same match twice.
		gConfig.gameResult=new int[2];
		calEnemyTeam();
		
		gameUI.dspGold(gConfig.goldBall);
		gameUI.dspCash(gConfig.cash);
		int lNum=gConfig.expLevel;
		
		float cVal=gConfig.getCurExp(lNum,gConfig.exp);
		gameUI.dspLevel(lNum,cVal/gConfig.getNextExp(lNum));
		
		setStatsData();
		displayTeamInfo();
		
		int[] levels=gConfig.leagueLevel;
		
		int[] curArr=getWinLost();
		
		dspSeasonName(levels[1]);
		
		int count=gConfig.getGameCnt();
		
		
		// In the regular season, once enough games are played, playoff seeds are fixed. Places 0
		// to 3 qualify, paying (5000-1000*rank)*(league+1) gold, so second place in league 2 gets
		// 12000. Places 6 and 7 are relegated, except in league 0, where they end the season like
		// places 4 and 5.
		if(levels[1]==0) {
			ArrayList cRank=new ArrayList();
			cRank=sortRank(cRank);
			displayRankList(cRank);
			if(count>=gConfig.missionNums[0]) {
				setPostTeam();
				int tRank=gConfig.seasonRank;
				if(tRank<4) {
					makeResPop(3,(shareReward-1*1000*tRank)*(levels[0]+1));
				}
				
				
				// Seeds pair first with fourth and second with third. div_teamA is ordered first,
				// fourth, second, third, so place 0 meets index 1 and place 1 meets index 3.
				if(tRank==0) {
					gConfig.enemyID=gConfig.div_teamA[1];
				}
				else if(tRank==1) {
					gConfig.enemyID=gConfig.div_teamA[3];
				}
				else if(tRank==2) {
					gConfig.enemyID=gConfig.div_teamA[2];
				}
				else if(tRank==3) {
					gConfig.enemyID=gConfig.div_teamA[0];
				}
				else if(tRank==6 || tRank==7) {
					if(levels[0]==0) {
						levels[1]=0;
						makeResPop(0,0);
					}
					else {
						makeResPop(1,0);
					}	
				}
				else{
					levels[1]=0;
					makeResPop(0,0);
				}
			}
		}
		else if(levels[1]==1) {
			// Stage 1: reaching the win target sets the next opponent and offers the stage reward.
			// Places 0 and 3 share a bracket half and meet div_teamA[2]; the others meet
			// div_teamA[0]. Reaching the loss target ends the season instead.
			matchRank();
			
			if(curArr[0]>=gConfig.missionNums[1]) {
				int tRank=gConfig.seasonRank;
				if(tRank==0 || tRank==3) {
					gConfig.enemyID=gConfig.div_teamA[2];
				}
				else {
					gConfig.enemyID=gConfig.div_teamA[0];
				}
				makeResPop(4,shareReward*(levels[0]+1));
			}
			else if(curArr[1]>=gConfig.missionNums[1]) {
				
				makeResPop(0,0);
			}
			else if(specialRank){
				makeRatePop();
			}
		}
		else if(levels[1]==2) {
			matchRank();
			if(curArr[0]>=gConfig.missionNums[2]) {
				
				// Random.Range with int bounds excludes the upper bound, so one of the four
				// other-league seeds, index 0 to 3, is picked.
				gConfig.enemyID=gConfig.div_teamB[Random.Range(0,4)];
				makeResPop(5,10000*(levels[0]+1));
			}
			else if(curArr[1]>=gConfig.missionNums[2]) {
				
				makeResPop(0,0);
			}
		}
		else if(levels[1]==3) {
			
			// Final stage: a win pays the cash listed for this league's level 2 achievement. A
			// league already at 4 shows the top-league result (type 6); lower leagues show a
			// promotion (type 2).
			matchRank();
			if(curArr[0]>=gConfig.missionNums[3]) {
				
				int rewardVal=getAchieveCash(levels[0],2);
				levels[0]++;
				if(levels[0]>4) {
					makeResPop(6,rewardVal);
				}
				else {
					makeResPop(2,rewardVal);
				}
			}
			else if(curArr[1]>=gConfig.missionNums[3]) {
				makeResPop(0,0);
			}
			else if(specialRank){
				makeRatePop();
			}
		}
		
		if(gConfig.isTutorial==0){
			Canvas fObject=Instantiate(helpCanvas) as Canvas;
			ChelpCanvas mHelp=fObject.GetComponent<ChelpCanvas>();
			mHelp.dspHelpPage2Text(gConfig.gameLanguage.helps);
		}
		
		// Platform 2 hides the purchase buttons and the ranking entry.
		if(gConfig.plaformNum==2){
			gameUI.setPlustBT(new int[3]);
			gameUI.disableRank();
		}
		
		chkStatsMission();
	}
	/// <summary>
	/// Fills eight stat cells. The pitching rate is stats[2]*9 divided by stats[3]/3, truncated to
	/// two decimals: 4 and 27 give 4.0, which prints as "4". The batting rate is
	/// batStats[2]/batStats[1], truncated to three decimals: 7 of 20 gives 0.35.
	/// </summary>
	public void setStatsData(){
		string[] sNames=gConfig.gameLanguage.statsNames;

		gameUI.dspStatsTitle(sNames[0],sNames[1]);
		gameUI.dspStatsNames(new string[]{sNames[2],sNames[3],sNames[4],sNames[5],sNames[6],sNames[7],sNames[8],sNames[9]});
		
		string[] sText=new string[8];
		int[] stats=gConfig.stats;
		sText[0]=stats[1].ToString();
		sText[1]=stats[5].ToString();
		string eraStr="0.00";
		if(stats[2]!=0){
			float ip=stats[3]/3.0f;
			if(ip!=0){
				float eraVal=1.0f*stats[2]*(9.0f/ip);
				int tempVal=Mathf.FloorToInt(eraVal*100);
				eraVal=(1.0f*tempVal)/100;
				eraStr=eraVal.ToString();
			}
			else{
				eraStr="0.00";
			}
		}
		sText[2]=eraStr;
		sText[3]=stats[4].ToString();
		int[] batStats=gConfig.batStats;
		sText[4]=batStats[0].ToString();
		string battingStr="0.00";
		if(batStats[1]!=0){
			float bVal=(1.0f*batStats[2])/(1.0f*batStats[1]);
			bVal=Mathf.FloorToInt(bVal*1000)/1000.0f;
			battingStr=bVal.ToString();
		}
		sText[5]=battingStr;
		sText[6]=batStats[2].ToString();
		sText[7]=batStats[3].ToString();
		
		gameUI.dspStats(sText);
	}
	/// <summary>
	/// Arms the rate prompt and builds the mark triple. Types 0 to 2 give from-league, to-league
	/// and -1; types 3 to 6 put 5 to 8 in the third slot. Types 0 and 1 use the plain popup with
	/// OK; the others show reward and share lines. Relegation floors the target at 0: curLv 3 gives
	/// {3,2,-1}, and curLv 1 gives {1,0,-1}.
	/// </summary>
	public void makeResPop(int type,int reward) {
		gConfig.chkRate=true;
		int[] start;
		int curLv=gConfig.curLeague;
		
		if(type==0) {
			playSnd(s_tada2);
			start=new int[]{curLv,curLv,-1};
		}
		else if(type==1) {
			playSnd(s_tada2);
			int val=curLv-1;
			if(val-1<0) {
				val=0;
			}
			start=new int[]{curLv,val,-1};
		}
		else if(type==2) {
			playSnd(s_tada);
			int val=curLv+1;
			start=new int[]{curLv,val,-1};
		}
		else if(type==3) {
			playSnd(s_tada);
			start=new int[]{-1,-1,5};
		}
		else if(type==4) {
			playSnd(s_tada);
			start=new int[]{-1,-1,6};
		}
		else if(type==5) {
			playSnd(s_tada);
			start=new int[]{-1,-1,7};
		}
		else if(type==6) {
			playSnd(s_tada);
			start=new int[]{-1,-1,8};
		}
		else {
			start=new int[]{-1,-1,-1};
		}
		
		
		if(type==0 || type==1) {
			Canvas fInfoObject=Instantiate(demoPopCanvas) as Canvas;
			mPopCanvas=fInfoObject.GetComponent<CpromoCanvas>();
			mPopCanvas.mType=type;
			mPopCanvas.setTitle(gConfig.gameLanguage.resultPop[type]);
			mPopCanvas.setMarks(start);
			mPopCanvas.setBTText(new string[]{"OK"});
			mPopCanvas.onPopClick+=onPopClick;
			
			if(gConfig.leagueLevel[1]==0) {	
				mPopCanvas.setRankTxt(gConfig.gameLanguage.resultPop[8],getSeasonRankString());
			}
		}
		else {
			Canvas fInfoObject=Instantiate(promoPopCanvas) as Canvas;
			mPopCanvas=fInfoObject.GetComponent<CpromoCanvas>();
			mPopCanvas.mType=type;
			
			mPopCanvas.setTitle(gConfig.gameLanguage.resultPop[type]);
			
			mPopCanvas.setText(new string[]{"+"+gConfig.getCommaStr(reward),gConfig.gameLanguage.resultPop[7],"+"+gConfig.getCommaStr(shareReward*(gConfig.curLeague+1))});
			if(type==2 || type==6){
				mPopCanvas.changeTemp(0);
			}
				
			mPopCanvas.setMarks(start);
			mPopCanvas.onPopClick+=onPopClick;
			
			if(type==3) {
				mPopCanvas.setRankTxt(gConfig.gameLanguage.resultPop[8],getSeasonRankString());
			}
			
			if(gConfig.plaformNum==2){
				mPopCanvas.disableSNG();
			}
		}
	}
	/// <summary>
	/// Turns the zero-based seasonRank into a one-based place with a suffix chosen by language. In
	/// languages 1 and 5, rank 1 gives "2 nd", and every place above 3 gets " th".
	/// </summary>
	public string getSeasonRankString(){
		string numStr=string.Empty;
		int tempVal=gConfig.seasonRank+1;
		int lang=gConfig.getLang();
		if(lang==1 || lang==5){
			
			if(tempVal==1){
				numStr=" st";
			}
			else if(tempVal==2){
				numStr=" nd";
			}
			else if(tempVal==3){
				numStr=" rd";
			}
			else{
				numStr=" th";
			}
		}
		else if(lang==2){
			numStr=" 위";
		}
		else{
			numStr=" 位";
		}
		return tempVal.ToString()+numStr;
	}
	/// <summary>
	/// Applies a closed result popup. Type 0 starts a new season in the same league. Type 1 drops a
	/// league, floored at 0. Type 2 pays the promotion cash and moves up, capped at 4. Types 3 to 5
	/// pay gold and advance the stage. Type 6 pays cash and restarts the top league. Types 1, 2 and
	/// 6 also clear teamStats.
	/// </summary>
	public void upDateResult(int type){
		int[] levels=gConfig.leagueLevel;
		
		gConfig.gameResArr=new int[14];
		if(type==0) {
			refreshLevel(new int[]{gConfig.curLeague,0});
		}
		else if(type==1) {
			
			gConfig.teamStats=new int[48];
			int val=gConfig.curLeague-1;
			if(val<0)
				val=0;
			
			levels[0]=val;
		
			levels[1]=0;
			gConfig.leagueLevel=levels;
			
			sceneController.changeStadium(val);
			
			refreshLevel(new int[]{gConfig.curLeague,0});	
			
		}
		else if(type==2) {
			
			// Computed while stage is still 3, so lNum is league*3+2. League 1 gives lNum 5 and
			// aNum 9, the same slot getAchieveCash read for the popup.
			int lNum=((levels[0]*3)+levels[1])-1;
			
			int aNum=14-lNum;
			
			gConfig.cash+=gConfig.achieveCash[aNum];
			gameUI.dspCash(gConfig.cash);
			
			chkAchieve(levels[0],2);
			
		
			gConfig.teamStats=new int[48];
			int val=gConfig.curLeague+1;
			if(val>4)
				val=4;
			levels[0]=val;
	
			levels[1]=0;
			gConfig.leagueLevel=levels;
			
			sceneController.changeStadium(val);
			
			refreshLevel(new int[]{gConfig.curLeague,0});	
		}
		else if(type==3) {
						
			int rVal=(shareReward-1*1000*gConfig.seasonRank)*(levels[0]+1);
			
			chgGoldBall(rVal,1);
			refreshLevel(new int[]{gConfig.curLeague,1});
		}
		else if(type==4) {
			
			int rVal=shareReward*(levels[0]+1);
			
			chgGoldBall(rVal,1);
			
			chkAchieve(levels[0],0);
			refreshLevel(new int[]{gConfig.curLeague,2});
		}
		else if(type==5) {
			int rVal=10000*(levels[0]+1);
			
			chgGoldBall(rVal,1);
			
			chkAchieve(levels[0],1);
			refreshLevel(new int[]{gConfig.curLeague,3});
		}
		else if(type==6) {
			
			int lNum=((levels[0]*3)+levels[1])-1;	
			int aNum=14-lNum;
			
			gConfig.cash+=gConfig.achieveCash[aNum];
			gameUI.dspCash(gConfig.cash);
			
			chkAchieve(levels[0],2);
			
			
			gConfig.teamStats=new int[48];
			
			levels[1]=0;
			gConfig.leagueLevel=levels;
			
			refreshLevel(new int[]{gConfig.curLeague,0});
		}
	}
	/// <summary>
	/// Removes the result popup and applies the result before anything else. Button 0 then opens a
	/// Facebook share and button 1 a Twitter share; -1 only closes.
	/// </summary>
	public void onPopClick(int type, int num){
		mPopCanvas.onPopClick-=onPopClick;
		Destroy(mPopCanvas.gameObject);
		resultType=type;
		upDateResult(resultType);
		
		if(num==-1){
		}
		else if(num==0){
			makeSharedPop(1,0,resultType);
		}
		else if(num==1){
			makeSharedPop(1,1,resultType);
		}
	}
	/// <summary>
	/// Uniforms 0 to 7 put the player in league 0 and 8 to 15 in league 1. myLeagueID is the index
	/// within that league. Both team lists are rebuilt.
	/// </summary>
	public void mode_4_dataSet() {
		
		if(gConfig.curUniform<=7) {
			myLeague=0;
			eLeague=1;
			gConfig.myLeagueID=gConfig.curUniform;
		}
		else {
			myLeague=1;
			eLeague=0;
			gConfig.myLeagueID=gConfig.curUniform-8;
		}
		initMyLeagueTeam();
		initELeagueTeam();
		
		curSel=0;
	}
	
	/// <summary>
	/// Adds a signed amount and clamps to 0 through maxStamina: stamina 95 of 100 plus 10 gives
	/// 100. Reaching full closes any open stamina popup. Otherwise an open popup gets its prices
	/// rebuilt, since the refill cost depends on the missing amount.
	/// </summary>
	void changeStamina(int num){
		maxStamina=gConfig.maxStamina;
		int curVal=gConfig.stamina;
		curVal+=num;
		if(curVal>maxStamina){
			curVal=maxStamina;
		}
		else if(curVal<0){
			curVal=0;
		}
		gConfig.stamina=curVal;
		float fVal=(1.0f*curVal)/maxStamina;
		gameUI.dspStamina(curVal+" / "+maxStamina,fVal);
		
		if(gConfig.stamina>=maxStamina){
			gameUI.dspStaminaIconGauge(1.0f);
			if(mStamina!=null){
				onStaminaClose(0);
			}
		}
		else if(mStamina!=null){
			setStaminaText();
		}
	}
	void displayTeamInfo() {
		int[] winlose=getWinLost();
		int[] levels=gConfig.leagueLevel;
		int gameCnt=winlose[0]+winlose[1];
		string tName;
		// Team names come from the league's own name table, indexed by myLeagueID.
		if(myLeague==0) {
			tName=gConfig.nationalName[gConfig.myLeagueID];
		}
		else {
			tName=gConfig.americanName[gConfig.myLeagueID];
		}
		string curTitle;
		curTitle=gConfig.levelName[gConfig.leagueLevel[1]];
		if(levels[1]==0){
			curTitle+=" "+gConfig.seasonCnt;
		}
		
		gameUI.dspMyTeamInfo(levels[0],levels[1],gConfig.curUniform,tName,gameCnt,gConfig.getGameMax());
		
	}
	/// <summary>
	/// The table always has eight rows. Missing rows get id -1 and blank text. Ids 8 to 15 read
	/// americanName3 at id%8.
	/// </summary>
	void displayRankList(ArrayList cRank) {
		int[] ids=new int[8];
		string[] names=new string[8];
		string[] winlose=new string[8];
		
		
		int rCount=cRank.Count;
		
		for(int i=0;i<8;i++) {
			if(i<rCount) {
				myObj mObj=(myObj)cRank[i];
				ids[i]=mObj.id;
				
				if(mObj.id<=7) {
					names[i]=gConfig.nationalName3[mObj.id];
				}
				else{
					names[i]=gConfig.americanName3[mObj.id%8];
				}
				winlose[i]=mObj.win+"-"+mObj.lost;
			}
			else {
				ids[i]=-1;
				names[i]=string.Empty;
				winlose[i]=string.Empty;
			}
		}
		
		gameUI.dspRankList(ids,names,winlose,gConfig.curUniform);
	}
	/// <summary>
	/// Only the regular season appends the season number to its name.
	/// </summary>
	void dspSeasonName(int num){
		string sName=gConfig.levelName[num];
		if(num==0){
			sName=sName+"  "+(gConfig.seasonCnt).ToString();
		}
		gameUI.dspSeasonName(sName);
	}
	/// <summary>
	/// Stores the new league and stage and clears the series results. Stage 0 begins a new season:
	/// it clears team records and the hitNum and BBNum counters, rebuilds both leagues, redraws the
	/// table, increments seasonCnt, resets eLevel and picks the first opponent. A postseason stage
	/// shows only the two-team series table.
	/// </summary>
	public void refreshLevel(int[] levels) {
		gConfig.leagueLevel=levels;
		gConfig.gameResArr=new int[14];
		if(levels[1]==0) {
			gConfig.teamStats=new int[48];
			gConfig.hitNum=0;
			gConfig.BBNum=0;
			initMyLeagueTeam();
			initELeagueTeam();
			
			ArrayList cRank=new ArrayList();
			cRank=sortRank(cRank);
			displayRankList(cRank);
			
			gConfig.seasonCnt++;
			
			gConfig.eLevel=0;
			calEnemyTeam();
			
			displayTeamInfo();
		}
		else {
			
			matchRank();
		}
		
		dspSeasonName(levels[1]);
		displayTeamInfo();
	}
	/// <summary>
	/// teamStats holds 48 ints: 2 leagues, 8 teams each, 3 values per team for wins, losses and
	/// score. For myLeague 1 and team 2, the values start at index 30 and the id is 10.
	/// </summary>
	public void initMyLeagueTeam() {
		
		gConfig.myLeagueTeams=new ArrayList();
		int[] tState=gConfig.teamStats;
		
		for(int i=0;i<8;i++) {
			int num=3*i+24*myLeague;
			myObj mObj= new myObj();
			mObj.id=i+(8*myLeague);
			mObj.leagueID=i;
			mObj.win=tState[num];
			mObj.lost=tState[num+1];
			mObj.score=tState[num+2];
			gConfig.myLeagueTeams.Add(mObj);
		}
	}
	
	public void initELeagueTeam() {
		
		gConfig.eLeagueTeams=new ArrayList();
		int[] tState=gConfig.teamStats;
		
		for(int i=0;i<8;i++) {
			int num=3*i+24*eLeague;
			myObj mObj= new myObj();
			mObj.id=i+(8*eLeague);
			mObj.leagueID=i;
			mObj.win=tState[num];
			mObj.lost=tState[num+1];
			mObj.score=tState[num+2];
			gConfig.eLeagueTeams.Add(mObj);
		}
	}
	/// <summary>
	/// In the regular season, the round is leagueTable[gameCnt % 7], a list of id pairs. The
	/// opponent is whoever is paired with curUniform%8. If no pair matches, eID stays 0. Postseason
	/// stages use the enemyID already chosen in introUI.
	/// </summary>
	public void calEnemyTeam() {
		int[] levels=gConfig.leagueLevel;
		int gameCnt=gConfig.getGameCnt();
		
		int cMyID=gConfig.curUniform%8;
		
		int eID=0;
		if(levels[1]==0) {
			ArrayList cTable=(ArrayList)gConfig.leagueTable[gameCnt % 7];
		
			for(int i=0;i<cTable.Count;i++) {
				int[] gameInfo=(int[])cTable[i];
				if(gameInfo[0]==cMyID) {
					eID=gameInfo[1];
				}
				else if(gameInfo[1]==cMyID) {
					eID=gameInfo[0];
				}
				else {
					continue;
				}
			}
			
			myObj cObj=(myObj)gConfig.myLeagueTeams[eID];
			curEnemyUniform=cObj.id;
			gConfig.eLeagueID=cObj.leagueID;
			gConfig.enemyID=cObj.id;
		}
		else if(levels[1]==1) {
			curEnemyUniform=gConfig.enemyID;
		}
		else if(levels[1]==2) {
			curEnemyUniform=gConfig.enemyID;
		}
		else if(levels[1]==3) {
			curEnemyUniform=gConfig.enemyID;
		}
	}
	
	/// <summary>
	/// Counts wins and losses in gameResArr. Any other value, including the 0 left by a fresh
	/// array, is not counted.
	/// </summary>
	public int[] getWinLost() {
		
		int[] temp=new int[2];
		int[] tArr=gConfig.gameResArr;
		
		for(int i=0;i<tArr.Length;i++) {
			if(tArr[i]==CgameConstant.GAME_RES_WINNING) {
				temp[0]++;
			}
			else if(tArr[i]==CgameConstant.GAME_RES_LOSTING) {
				temp[1]++;
			}
		}
		
		return temp;
	}
	
	public int getTeamAtRank(int num) {
		
		ArrayList cRank=new ArrayList();
		cRank=sortRank(cRank);
		
		return ((myObj)cRank[num]).id;
	}
	/// <summary>
	/// Insertion sort by win*100+score, highest first. 5 wins with score 30 rank as 530. A strict
	/// comparison puts tied teams in their list order. Teams are appended to the list passed in, so
	/// callers pass an empty one.
	/// </summary>
	public ArrayList sortRank(ArrayList bArr) {
		for(int i=0;i<gConfig.myLeagueTeams.Count;i++) {
			bool isTarget=false;
			myObj nObj=(myObj)gConfig.myLeagueTeams[i];
			
			for(int j=0;j<bArr.Count;j++) {
				myObj cObj=(myObj)bArr[j];
				int mVal=nObj.win*100+nObj.score;
				int nVal=cObj.win*100+cObj.score;
				if(mVal>nVal) {
					bArr.Insert(j,nObj);
					isTarget=true;
					break;
				}
			}
			if(!isTarget) {
				bArr.Add(nObj);
			}
		}
		
		return bArr;
	}
	/// <summary>
	/// Stores the qualified seeds in the order first, fourth, second, third. div_teamB gets the
	/// teams with the same leagueID from the other league. seasonRank becomes the player's place in
	/// this ranking.
	/// </summary>
	void setPostTeam() {
		
		int []dTeamA=new int[4];
		int []dTeamB=new int[4];
		ArrayList cRank=new ArrayList();
		cRank=sortRank(cRank);
		for(int i=0;i<4;i++) {
			
			myObj tObj=new myObj();
			if(i==0) {
				tObj=(myObj)cRank[0];
			}
			else if(i==1) {
				tObj=(myObj)cRank[3];
			}
			else if(i==2) {
				tObj=(myObj)cRank[1];
			}
			else if(i==3) {
				tObj=(myObj)cRank[2];
			}
			dTeamA[i]=tObj.id;
			
			tObj=(myObj)gConfig.eLeagueTeams[tObj.leagueID];
			dTeamB[i]=tObj.id;
		}
		
		gConfig.div_teamA=dTeamA;
		gConfig.div_teamB=dTeamB;
		gConfig.seasonRank=getRank(gConfig.curUniform);
	}
	
	/// <summary>
	/// Builds a two-row table from the current series. The opponent's record mirrors the player's,
	/// and the player is listed first only when ahead; a tie lists the opponent first.
	/// </summary>
	public void matchRank() {
		
		ArrayList rArr=new ArrayList();
		
		int[] tArr=getWinLost();
		
		myObj my=new myObj();
		my.win=tArr[0];
		my.lost=tArr[1];
		my.id=gConfig.curUniform;
		myObj enemy=new myObj();
		enemy.win=tArr[1];
		enemy.lost=tArr[0];
		enemy.id=gConfig.enemyID;
		
		if(tArr[0]>tArr[1]) {
			rArr.Add(my);
			rArr.Add(enemy);
		}
		else {
			rArr.Add(enemy);
			rArr.Add(my);
		}
		
		displayRankList(rArr);
	}
	
	/// <summary>
	/// The achievement index runs downward: 14-(league*3+level). League 0 at level 2 gives 12 and
	/// league 4 gives 0, matching the indices shown by the achievement popup.
	/// </summary>
	public int getAchieveCash(int _league,int _level) {
		int lNum=(_league*3)+_level;
		int aNum=14-lNum;
		return gConfig.achieveCash[aNum];
	}
	/// <summary>
	/// Reports the achievement only the first time its counter is 0, then always increments it.
	/// </summary>
	public void chkAchieve(int _league,int _level) {
		int lNum=(_league*3)+_level;
		int aNum=14-lNum;
		int[] ach=gConfig.achieveArr;
		
		int val=ach[aNum];
		if(val==0){
			sceneController.sendAchive(aNum);
		}
		ach[aNum]++;
		gConfig.achieveArr=ach;
	}
	/// <summary>
	/// Returns the zero-based place of the team id, or -1 if the id is not in the player's league.
	/// </summary>
	public int getRank(int _id) {
		ArrayList rankArr=new ArrayList();
		rankArr=sortRank(rankArr);
		for(int i=0;i<rankArr.Count;i++) {
			if(((myObj)rankArr[i]).id==_id) return i;
		}
		return -1;
	}
	/// <summary>
	/// Shows the bracket before a postseason game. stage-1 indexes the matches text, so this needs
	/// stage 1 or higher, which waitandStart guarantees. cCount is the game about to be played: 1
	/// win and 1 loss gives game 3.
	/// </summary>
	public void makeMatchScreen(){
	
		int[] dTeamA=gConfig.div_teamA;
		int[] dTeamB=gConfig.div_teamB;
		
		int[] teamA=new int[2];
		int[] teamB=new int[2];	
		
		int[] levels=gConfig.leagueLevel;
		int myPostTeam=gConfig.seasonRank;
		if(levels[1]>-1) {
			// Places 0 and 3 share the first bracket half.
			if(myPostTeam==0 || myPostTeam==3) {
				teamA[0]=gConfig.curUniform;
				teamA[1]=gConfig.div_teamA[2];
			}
			else {
				teamA[0]=gConfig.div_teamA[0];
				teamA[1]=gConfig.curUniform;
			}
			
			teamB[0]=gConfig.curUniform;
			teamB[1]=gConfig.enemyID;
		}
		
		string[] tNames=new string[]{string.Empty,string.Empty,string.Empty,string.Empty};
		
		for(int i=0;i<4;i++){
			if(dTeamA[i]<8) {
				tNames[i]=gConfig.nationalName3[dTeamA[i]];
			}
			else{
				tNames[i]=gConfig.americanName3[dTeamA[i]%8];
			}
		}
		
		Canvas fObject=Instantiate(matchCanvas) as Canvas;
		
		CmatchCanvas match=fObject.GetComponent<CmatchCanvas>();
		
		int titleIdx=levels[1];
		
		int winGames=gConfig.missionNums[titleIdx];
		match.makeMatch(titleIdx,myPostTeam,tNames,dTeamA,teamA,teamB);
		
		int lang=gConfig.getLang();
		string gText=string.Empty;
		if(lang==2){
			// The languages need different word orders, so the whole phrase is built per language.
			gText=gConfig.gameNums[titleIdx].ToString()+" 전 "+winGames.ToString()+" 승제";
		}
		else if(lang==3){
			gText=winGames.ToString()+" ゲームに勝つください";
		}
		else if(lang==4){
			gText="贏了 "+winGames.ToString()+" 場";
		}
		else if(lang==5){
			gText="Gana "+ winGames.ToString()+" juegos";
		}
		else{
			gText="Win "+ winGames.ToString()+" games";
		}
		
		match.setGames(gText);
		
		
		int[] curArr=getWinLost();
		int cCount=curArr[0]+curArr[1]+1;
		match.dspMission("( "+curArr[0].ToString()+" / "+winGames.ToString()+" )");
		match.dspTitle(gConfig.gameLanguage.matches[titleIdx-1]+"("+cCount.ToString()+"/"+gConfig.gameNums[titleIdx].ToString()+")",gConfig.gameLanguage.matches[3]);
		match.onPopClick+=delegate(int id){
			match.closePop();
			playGame();
		};
	}
	/// <summary>
	/// Combines stats[3]/3, stats[2], stats[4], stats[1], stats[5] and the hitNum and BBNum
	/// counters into one score. It scales the score by curLeague+1, floors it at 0 and truncates it
	/// to three decimals.
	/// </summary>
	public float getCYP(){
		int[] temp=gConfig.stats;
		float rPoint=0.0f;
		
		//setting stats
		float ap=temp[3]/3.0f;
		float ih=1.0f*temp[2];
		float h=1.0f*temp[4];
		float tg=1.0f*temp[1];
		float er=1.0f*temp[5];
		rPoint=(5.0f*ap/9.0f-ih+h/6.0f+tg*6-er*2-(gConfig.hitNum+gConfig.BBNum)/6.0f);
		
		rPoint*=(gConfig.curLeague+1);
		if(rPoint<0.0f){
			rPoint=0.0f;
		}
		rPoint=Mathf.Floor(rPoint*1000.0f);
		rPoint/=1000.0f;
		return rPoint;
	}
	/// <summary>
	/// Creates the speed preview ball only once while shown, with its material set to the speed
	/// level. On hide it restores the material for curBall before destroying the ball.
	/// </summary>
	public void displayPball(bool res){
		if(res){
			if(pBall==null){
				
		
						pBall=Instantiate(pf_ball) as Transform;
						pBall.parent=transform;
						pBall.position=new Vector3(1.8f,2.7f,1.0f);
						pBall.localScale=new Vector3(5.4f,5.4f,5.4f);
		
						
						CsampleBall mFirst=pBall.GetComponent<CsampleBall>();
						mFirst.changeMat(gConfig.upSpeed);
		
		
						
				
			}
		}
		else{
			if(pBall!=null){
				CsampleBall mFirst=pBall.GetComponent<CsampleBall>();
				mFirst.changeMat(gConfig.curBall);
				Destroy(pBall.gameObject);
			}
		}
	}
	/// <summary>
	/// Adds two extra pitcher models only while the list is empty. They sit at x of -2.5 and 2.5,
	/// wear faces 13 and 14 from subiFaces and turn toward the camera's depth. Hiding destroys both
	/// and empties the list.
	/// </summary>
	public void displaySubi(bool res){
		if(res){
			
			if(subiArr.Count>0){
				
			}
			else{
				subiArr.Clear();
				
					for(int j=0;j<2;j++){
						Transform pitcher2=Instantiate(pf_subi) as Transform;
						pitcher2.parent=transform;
						Csubi p2=pitcher2.GetComponent<Csubi>();
						p2.transform.position=new Vector3(-2.5f+j*5.0f,0.0f,-0.9f);
				        p2.changeUniform(gConfig.curUniform);
						p2.changeFaceByMat(13+j,subiFaces[j]);
						p2.changeGlove(gConfig.curGlove);
						
						p2.transform.LookAt(new Vector3(0,0,Camera.main.transform.position.z));
					    p2.animation.wrapMode=WrapMode.Loop;
						p2.animation.Play("idle");
						subiArr.Add(p2);
					}
				
			}
		}	
		else{
			if(subiArr.Count>0){
				for(int i=0;i<2;i++){
					Csubi p=subiArr[i] as Csubi;
					Destroy(p.gameObject);
				}
				subiArr.Clear();
			}
		}
	}
	/// <summary>
	/// Spawns the batter preview once, dressed from gConfig, with its dust effect removed and
	/// turned 45 degrees.
	/// </summary>
	public void displayBat(bool res){
		if(res){
			if(pBat==null){
				pBat=Instantiate(pf_hitter) as Transform;
				pBat.parent=transform;
				pBat.position=new Vector3(0.0f,0.0f,0.0f);
			
				Cplayer pscript1=(Cplayer)pBat.GetComponent("Cplayer" );
				pscript1.state=1;
				pscript1.playAni2("idle0",0);
				pscript1.changeUniform(gConfig.curUniform);
				pscript1.changeFace(gConfig.curFace);
				Destroy(pscript1.dust.gameObject);
				
				pBat.Rotate(new Vector3(0.0f,-45.0f,0.0f));
			}
		}
		else{
			if(pBat!=null){
				Destroy(pBat.gameObject);
			}
		}
	}
	/// <summary>
	/// A price of 0 hides the button; any other price is shown with thousands separators.
	/// </summary>
	void dspGoldButton(int num){
		if(num==0){
			mShop.dspShopInfoPanelGoldBtn(false);
		}
		else{
			mShop.dspShopInfoPanelGoldBtn(true);
			mShop.dspShopInfoPanelGoldBtnText(string.Format("{0:#,###0}",num));
		}
	}
	void dspCashButton(int num){
		if(num==0){
			mShop.dspShopInfoPanelCashBtn(false);
		}
		else{
			mShop.dspShopInfoPanelCashBtn(true);
			mShop.dspShopInfoPanelCashBtnText(string.Format("{0:#,###0}",num));
		}
	}
	/// <summary>
	/// Builds up frame time so Update checks stamina about every 0.1 seconds.
	/// </summary>
	float spendTime;
	void Update () {
		if(!isPlayed){
			spendTime+=Time.deltaTime;
			if(spendTime>0.1f) {
				spendTime=0.0f;
				int nVal=gConfig.stamina;
				if(nVal<maxStamina){
					System.DateTime nowTime=System.DateTime.Now;
					// gVal counts the stamina points earned since oldTime. Past one interval, the
					// whole points are added and oldTime is set to now: with ballTime 60 and 61
					// seconds elapsed, 1 point is added. The gauge shows gVal.
					System.TimeSpan diff=nowTime.Subtract(gConfig.oldTime);
				    double difTime=diff.TotalSeconds;
					float gVal=(float)difTime/gConfig.ballTime;
					
					if(difTime>gConfig.ballTime){
						gConfig.oldTime=nowTime;
						changeStamina(Mathf.FloorToInt(gVal));
					}
					
					gameUI.dspStaminaIconGauge(gVal);
				}
				else{
				
				}
			}
		}
	}
	/// <summary>
	/// Catches up stamina earned while away. Infinite stamina and platform 2 are forced full, and
	/// over-full values are clamped. With ballTime 300 and 1000 seconds elapsed, 3 points are added
	/// and oldTime moves to 100 seconds ago, so partial progress carries over. Stamina already full
	/// leaves oldTime untouched.
	/// </summary>
	private void chkStaminaFill(){
		maxStamina=gConfig.maxStamina;
		if(gConfig.isInfinity==1 || gConfig.plaformNum==2){
			gConfig.stamina=maxStamina;
		}
		
		int temp=gConfig.stamina;
		if(temp>maxStamina){
			temp=maxStamina;
			gConfig.stamina=maxStamina;
		}
		if(temp<maxStamina){
			System.DateTime nowTime=System.DateTime.Now;
			System.TimeSpan diff=nowTime.Subtract(gConfig.oldTime);
		   
		    double difTime=diff.TotalSeconds;
			int timeVal=Mathf.FloorToInt((float)difTime/gConfig.ballTime);
			
			if(timeVal>0){
				temp+=timeVal;
				temp=Mathf.Min(maxStamina,temp);
				double leftSec=difTime%gConfig.ballTime;
				
				gConfig.oldTime=System.DateTime.Now.Subtract(System.TimeSpan.FromSeconds(leftSec));
				gConfig.stamina=temp;
			}
		}
		else{
			
			gameUI.dspStaminaIconGauge(1.0f);
		}
		float fval=(1.0f*temp)/maxStamina;
		gameUI.dspStamina(temp+" / "+maxStamina,fval);
	}
	/// <summary>
	/// Unsubscribes and destroys the lobby canvas and any open shop. During the first run it also
	/// removes the map and team-pick canvas.
	/// </summary>
	public void UIClear() {
		if(gameUI!=null) {
			gameUI.onBackBtnClick-=onBackBtnClick;
			gameUI.onPlusBtnClick-=onPlusBtnClick;
			gameUI.onSoftBtnClick-=onSoftBtnClick;
			gameUI.onPlayBtnClick-=onPlayBtnClick;
		
			Destroy(gameUI.gameObject);
			
			if(mShop!=null) {
				mShop.onTapUIBtnClick-=onTapUIBtnClick;
				mShop.onInfoPanelUIBtnClick-=onBuyBtnClick;
				
				Destroy(mShop.gameObject);
			}
			
		}
		if(gConfig.firstPlay==0) {
			if(map!=null) Destroy(map.gameObject);
			if(mTeam!=null) Destroy(mTeam.gameObject);
		}
		
	}
}
