/*
 * Drives the game's top-level screens: it builds and destroys the title, minigame, info and
 * game-mode prefabs, records which one is active in state, switches music and lighting, and routes
 * the Escape key to the active screen. Moving between screens usually destroys the current root
 * object and starts initGameScene or nextFrameRun, which wait one frame before instantiating the
 * next prefab and enabling the mode component that matches gData.gameMode. It also signs in to
 * Google Play Games before sending scores, achievements and leaderboard views, forwards purchases
 * to InappManager behind a timed loading canvas, and shows result popups.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class CsceneController : MonoBehaviour {
	public Transform pf_title;
	public Transform pf_gameScene;
	public Transform pf_shop;
	public Transform pf_rank;
	public Transform pf_selectScene;

	public Transform pf_mini;
	public Transform pf_tapjoy;
	public Transform pf_infoScene;
	public Canvas pf_loading;
	public Canvas pf_resCanvas;
	private Canvas loadCanvas;

	Transform myTitle;
	Transform myShop;
	Transform gameScene;
	Transform myRank;
	Transform mini;
	Transform infoScene;

	public AudioClip s_main;
	public AudioClip s_button2;
	public AudioClip s_audi;
	public AudioClip s_intro;
	public AudioClip s_mini;
	
	/// <summary>
	/// State codes: 1 title, 2 info, 3 spin minigame, 4 mode 4, 5 mode 2, 6 mode 1, 7 mode 6.
	/// </summary>
	public int state = 1;
	
	Cmain gMain;
	CtitleView titleUI;
	CgameData gData;
	public Transform mainLight;
	public Transform myStadium;
	public Transform myBanner;

	private productInfo myProduct;
	/// <summary>
	/// Leaderboard IDs indexed by the score type passed to PGP_sendScore.
	/// </summary>
	private string[] boardID = {
		"LEADERBOARD_ID_0","LEADERBOARD_ID_1","LEADERBOARD_ID_2","","","LEADERBOARD_ID_5","LEADERBOARD_ID_6","LEADERBOARD_ID_7"
	};
	public Canvas[] popCanvas;
	public string myValue;
	public InappManager inapp;

	void plaformStart(){
		PlayGamesPlatform.Activate();
		// Sign-in is attempted once at start; later score and leaderboard calls retry it if the
		// user is still not authenticated.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("You've successfully logged in");
			} else {
				Debug.Log("Login failed for some reason");
			}
		});
	}
	
	public void ProcessAuthentication (bool res) {
	}
	
	/// <summary>
	/// Reports the score.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="userScore">User score.</param>
	public void PGP_sendScore(int type, int userScore){
		// Sends at once when signed in; otherwise signs in first and sends only on success, so a
		// failed login drops the score.
		if( Social.localUser.authenticated ){
			sendScore(type, userScore);
		}else{
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					Debug.Log("You've successfully logged in");
					sendScore(type, userScore);
				} else {
					Debug.Log("Login failed for some reason");
				}
			});
		}
	}
	
	/// <summary>
	/// Sends the achive.
	/// </summary>
	/// <param name="num">Number.</param>
	public void sendAchive(int num){
		if (Social.localUser.authenticated) {
			int[] arr = gData.achieveArr;
			// Reports only achievements whose achieveArr entry is 0; progress 100 unlocks the
			// achievement on the platform.
			if( arr[num] == 0 ){				
				((PlayGamesPlatform) Social.Active).ReportProgress("ACHIEVEMENT_ID_PREFIX" + gData.achie_id[num], 100, (bool success) => {
				});
			}
		}
	}
	
	/// <summary>
	/// P_s gs_ show leaderboard.
	/// </summary>
	public void PGP_ShowLeaderboard() {
		if (Social.localUser.authenticated) {
			((PlayGamesPlatform) Social.Active).ShowLeaderboardUI();
		}else{
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					((PlayGamesPlatform) Social.Active).ShowLeaderboardUI();
				} else {
				}
			});
		}
	}

	/// <summary>
	/// 점수 전송
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="userScore">User score.</param>
	private void sendScore(int type, int userScore){
		string bID = boardID[type];
		Debug.Log("bID:"+bID);
		Debug.Log("type:"+type);
		// On success the leaderboard UI opens on the same board the score was sent to.
		Social.ReportScore(userScore, bID, (bool success) => {
			if (success) {
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(bID);
			} else {
			}
		});
	}
	
	public void requestInapp(int type, int id){

		// Type 1 buys SKU row id, any other type buys row id + 4, so type 2 with id 1 requests row
		// 5; the loading canvas then covers the wait for the store's reply.
		if (type == 1) {
			inapp.purchaseRequest(InappManager.PRODUCT_SKU[id,0]);
		} else {
			inapp.purchaseRequest(InappManager.PRODUCT_SKU[(id+4),0]);
		}

		makeLoading();
	}
	
	public void buyAndUp(int num, int kind){
		// With an info screen open, Cinfo applies the change so its display follows; otherwise
		// kind 1 adds to goldBall and any other kind to cash directly.
		GameObject tInfo = GameObject.FindGameObjectWithTag("info");
		if (tInfo != null) {
			Cinfo iUI = tInfo.GetComponent<Cinfo>();
			iUI.chgGoldBall(num, kind);
		} else {
			if(kind == 1){
				gData.goldBall += num;
			}else{
				gData.cash += num;
			}
		}

		IAPsuccess(kind, num);
	}

	void Start () {
		
		// targetFrameRate only takes effect with vSync off, hence both settings.
		Application.targetFrameRate = 50;
		QualitySettings.vSyncCount = 0;
		
		gData = CgameData.instance;
		
		// Every popup click raised through gData plays the button sound.
		gData.popClick 			+= playBT;

		// The title is built with res 0 so the logo shows first, before sign-in starts.
		makeTitle(0);
		plaformStart();

		setWebviewCallback();
	}

	public void setWebviewCallback() {
		Singleton<WebviewManager>.GetInstance.setRewardGoldCallback (OnSetCrossRewardResult);
		Singleton<WebviewManager>.GetInstance.setWebviewCloseCallback (OnSetWebviewCloseResult);
	}

	public void OnSetCrossRewardResult(int crossGoldReword) {
		// Webview rewards are added straight to the shared goldBall.
		CgameData.instance.goldBall += crossGoldReword;
	}

	public void OnSetWebviewCloseResult() {
		// When the webview closes, UI input comes back by enabling the EventSystem, looked up by
		// name each time.
		EventSystem eventSystem = GameObject.Find ("EventSystem").GetComponent<EventSystem> ();
		eventSystem.enabled = true;
	}

	//구장 변경
	public void changeStadium(int num){
		Cstadium CstadiumScript = myStadium.GetComponent<Cstadium>();
		// Maps num to a stadium kind: 1 to 3 give 1, 4 gives 2, anything else 0; makeTitle passes
		// 4.
		int kind = 0;
		if (num > 0 && num < 4) {
			kind = 1;
		}else if(num == 4){
			kind = 2;
		}
		CstadiumScript.changeStadium(kind);
	}
	
	public void stadiumLight(bool res){
		Cstadium CstadiumScript = myStadium.GetComponent<Cstadium>();
		CstadiumScript.stadiumLight(res);
	}
	
	public void purchaseRequest(){
	}
	
	/// <summary>
	/// clearCanvas
	/// </summary>
	public void clearCanvas(){
		// Destroys every object tagged pop, closing all open popups before a screen change or a
		// new result popup.
		GameObject[] tPops = GameObject.FindGameObjectsWithTag("pop");
		for( int n = 0; n < tPops.Length; n++){
			Destroy(tPops[n]);
		}
	}
	/// <summary>
	/// Makes the title.
	/// </summary>
	/// <param name="res">Res.</param>
	void makeTitle(int res){
		clearCanvas();
		
		changeStadium(4);
		state = 1;
		
		myTitle = Instantiate(pf_title) as Transform;
		titleUI = (CtitleView)myTitle.GetComponent("CtitleView");
		titleUI.main = this;
		// Res 0 comes only from Start and shows the logo; returns to the title pass 1 and show the
		// title UI directly.
		if( res == 0 ){
			titleUI.initLogo();
		}else{
			titleUI.initUI();
		}

		if (gData.soundEffect == 1) {
			audio.Stop();	
			audio.clip = s_main;
			audio.loop = true;
			audio.Play();
		}

		setlight(0.4f);
	}

	public void gotoTitleFromMini(){
		audio.Stop();
		// The minigame root is destroyed and the main camera reset to step 0 with its tCam01
		// animation before the title is rebuilt.
		Destroy(mini.gameObject);
		cameraLook _cameraLook = (cameraLook)Camera.main.GetComponent("cameraLook");
		_cameraLook.step = 0;
		_cameraLook.transform.animation.Play("tCam01");



		makeTitle(1);
	}

	public void startMini(){
		state = 3;
		audio.Stop();
		if (gData.soundEffect == 1) {
			audio.clip = s_mini;
			audio.loop = true;
			audio.Play();
		}

		// The title camera animation is stopped so it does not keep moving the camera under the
		// minigame.
		Camera.main.animation.Stop ();

		Destroy(myTitle.gameObject);
		mini = Instantiate(pf_mini) as Transform;
		CspinMode mInfo = mini.GetComponent<CspinMode>();
		mInfo.mScenenCnr = this;
	}

	/// <summary>
	/// startGame:  타이틀에서 게임시작 (GameScene Call)
	/// </summary>
	public void startGame(){
		// Destroy takes effect at the end of the frame, so initGameScene waits one frame before
		// creating the next scene.
		Destroy(myTitle.gameObject);

		StartCoroutine("initGameScene");
	}

	private IEnumerator initGameScene() {
		yield return null;
		// Each mode sets the state Update uses for Escape: mode 1 gives 6, mode 2 gives 5,
		// MODE_COUNTER gives 2 with the info screen instead of a game scene, mode 6 gives 7; any
		// other mode creates nothing.
		int mod = gData.gameMode;
		Debug.Log ("mod --------------: "+mod);
		if( mod == 1){
			state = 6;
			gameScene = Instantiate(pf_gameScene) as Transform;
			audio.Stop();
			playLoop(s_intro);
			gameScene.GetComponent<Cmode_1>().enabled = true;

		}else if( mod == 2 ){
			state = 5;
			gameScene = Instantiate(pf_gameScene) as Transform;
			audio.Stop();
			playLoop(s_intro);
			gData.gameMode = 2;
			gameScene.GetComponent<Cmode_2>().enabled = true;

		}else if( mod == CgameConstant.MODE_COUNTER){
			state = 2;
			Debug.Log("gData.firstPlay : "+gData.firstPlay);
			// Intro music starts here only when firstPlay is 0.
			if(gData.firstPlay == 0){
				audio.Stop();
				playLoop(s_intro);
			}
			infoScene = Instantiate(pf_infoScene) as Transform;

		}else if( mod == 6 ){
			state = 7;
			gameScene = Instantiate(pf_gameScene) as Transform;
			audio.Stop();
			playLoop(s_intro);
			gameScene.GetComponent<Cmode_6>().enabled = true;
		}
	}


	/// <summary>
	/// Creates the game scene for the current gameMode and enables only its matching mode
	/// component; callers set state beforehand, and only mode 1 changes music here.
	/// </summary>
	private IEnumerator nextFrameRun()
	{
		yield return null;
		gameScene = Instantiate(pf_gameScene) as Transform;
		
		if( gData.gameMode == 1){
			audio.Stop();
			playLoop(s_intro);
			gameScene.GetComponent<Cmode_1>().enabled = true;
		}else if( gData.gameMode == 2 ){
			gameScene.GetComponent<Cmode_2>().enabled = true;
		}else if( gData.gameMode == CgameConstant.MODE_COUNTER ){
			gameScene.GetComponent<Cmode_4>().enabled = true;
		}else if( gData.gameMode == (int)eGameMode.GM_PROGRESS ){
			gameScene.GetComponent<Cmode_5>().enabled = true;
		}


	}

	public void teamSelect(){
		Destroy(gameScene.gameObject);

		// State 4 sends Escape to Cmode_4.onCancel once nextFrameRun has enabled it.
		state = 4;
		gData.gameMode = CgameConstant.MODE_COUNTER;
		StartCoroutine("nextFrameRun");
		audio.Stop();
		playLoop(s_main);
	}
	
	/// <summary>
	/// Plays the game.
	/// </summary>
	public void playGame(){
		Destroy(infoScene.gameObject);
		
		// isTutorial 0 starts mode 1 in state 6; otherwise MODE_COUNTER in state 4, which
		// nextFrameRun builds as a game scene rather than the info screen.
		if( gData.isTutorial == 0){
			state = 6;
			gData.gameMode = 1;
		}else{
			state = 4;
			gData.gameMode = CgameConstant.MODE_COUNTER;
		}
		StartCoroutine("nextFrameRun");
		audio.Stop();
	
	}

	/// <summary>
	/// Gotos the title.
	/// </summary>
	public void gotoTitle(){
		// States 5 and 7 hold gameScene and state 2 holds infoScene; the info screen clears its UI
		// before being destroyed.
		if (state == 5 || state == 7) {
			Destroy(gameScene.gameObject);
		} else if (state == 2) {
			Cinfo infO = infoScene.GetComponent<Cinfo>();
			infO.UIClear();
			Destroy (infoScene.gameObject);
		}

		clearCanvas();
		// gameMode 0 matches none of the mode branches in initGameScene or nextFrameRun.
		gData.gameMode = 0;
		
		cameraLook _cameraLook = (cameraLook)Camera.main.GetComponent("cameraLook");
		_cameraLook.step = 0;
		_cameraLook.transform.animation.Play("tCam01");
		
		makeTitle(1);
	}
	


	
	/// <summary>
	/// playTutorial
	/// </summary>

	public void playTuto(){
		Destroy(gameScene.gameObject);
		gData.gameMode = 1;
		// Through initGameScene, mode 1 sets state 6 and enables Cmode_1.
		StartCoroutine("initGameScene");
	}
	
	/// <summary>
	/// gotoNextMode
	/// 튜토리얼에서 시작
	/// </summary>
	/// 
	public void endTuto(){
		audio.Stop();
		Destroy(gameScene.gameObject);

		// Rebuilds with whatever gData.gameMode holds at this point.
		StartCoroutine("nextFrameRun");
	}
	
	public void replay(){
		Debug.Log ("cscenecontroller replay call.....");
		audio.Stop();

		// s_main starts now, but for modes 1, 2 and 6 initGameScene replaces it with s_intro one
		// frame later.
		if (gData.soundEffect == 1) {
			audio.clip = s_main;
			audio.loop = true;
			audio.Play();
		}
		Destroy(gameScene.gameObject);
		StartCoroutine("initGameScene");


		// The interstitial ad is requested after the rebuild has been scheduled.
		Singleton<GoogleAdMob>.GetInstance.ShowInterstitial ();
	}
	
	public void playLoop(AudioClip clip){
		if( gData.soundEffect == 1){
			// Stopping first means the new clip replaces the old one; while sound is off nothing
			// changes.
			audio.Stop();
			audio.clip = clip;
			audio.loop = true;
			audio.Play();
		}
	}
	
	public void resumeSound() {
		if (gData.soundEffect == 1) {
			audio.Play();
		}
	}
	
	/// <summary>
	/// pauseSound
	/// </summary>
	public void pauseSound() {
		audio.Pause();
	}
	
	public void stopSound() {
		audio.Stop ();
	}
	
	public void playAudi(){
		if( gData.soundEffect == 1){
			
			// Mode 2 loops s_intro here; every other mode loops s_audi.
			if( gData.gameMode == 2){
				audio.clip = s_intro;
			}else{
				audio.clip = s_audi;
			}

			audio.loop = true;
			audio.Play();

		}
	}
	
	public void stopLoading() {
		removeLoading ();
	}
	
	void OnGUI () {
	}
	


	/// <summary>
	/// iap Success
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="pGold">P gold.</param>
	public void IAPsuccess(int type, int pGold){
		// Popup type 5 shows image type - 1, so kind 1 shows image 0; the amount gets thousands
		// separators, so 1234567 becomes +1,234,567 and 0 becomes +0.
		clearCanvas();
		CpopCanvas mPop = makePop(5);
		mPop.setTitle("SUCCESS");
		mPop.changeImage( (type-1) );
		mPop.setText(new string[]{gData.gameLanguage.gift[3], "+"+string.Format("{0:#,###0}", pGold)});
		mPop.setBTText(new string[]{"OK"});
		
		mPop.onPopClick += delegate(int Type, int id) {
			mPop.closePop();
		};
	}
	
	/// <summary>
	/// 인앱 구매 실패
	/// </summary>
	/// <param name="_res">Res.</param>
	public void IAPfail(string _res){
		clearCanvas();
		// Popup type 0 shows the store's message followed by a help line; OK just closes it.
		CpopCanvas mPop = makePop(0);
		mPop.setTitle("FAILED");
		mPop.setText(new string[]{_res+"\n\nHELP : support@help.example"});
		mPop.setBTText(new string[]{"OK"});
		
		mPop.onPopClick += delegate(int Type, int id) {
			mPop.closePop ();
		};
	}
	public void playSnd( AudioClip sName){
		if( gData.soundEffect == 1){
			// PlayOneShot plays over the looping music without replacing audio.clip.
			audio.PlayOneShot(sName);
		}
	}
	
	public void playBT(){
		if( gData.soundEffect == 1){
			audio.PlayOneShot(s_button2);
		}
	}
	
	/// <summary>
	/// lightRotate
	/// </summary>
	/// <param name="y">The y coordinate.</param>
	public void lightRotate(float y){
		// Only the yaw varies; pitch 36 and roll 336 stay fixed.
		Quaternion rot = Quaternion.Euler(new Vector3( 36, y, 336) );
		mainLight.rotation = rot;
	}
	
	/// <summary>
	/// setlight
	/// </summary>
	/// <param name="num">Number.</param>
	public void setlight( float num){
		mainLight.light.intensity = num;
	}


	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		// Escape is dispatched by state: the title quits the app, the info screen returns to the
		// title, and the minigame and each game mode hand the press to their own back handler,
		// with open popups cleared first in state 6.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(state == 1){
				Application.Quit();
			}else if(state == 2){
				Debug.Log("cancel info");
				gotoTitle();
			}else if(state == 3){
				CspinMode mInfo = mini.GetComponent<CspinMode>();
				mInfo.backBtPress();
			}else if(state == 4){
				Cmode_4 _CgameScript = gameScene.GetComponent<Cmode_4>();
				_CgameScript.onCancel();
			}else if(state == 5){
				Cmode_2 _CgameScript = gameScene.GetComponent<Cmode_2>();
				_CgameScript.onCancel();
			}else if(state == 6){
				clearCanvas();
				Cmode_1 _CgameScript = gameScene.GetComponent<Cmode_1>();
				_CgameScript.onCancel();
			}else if(state == 7){
				Cmode_6 _CgameScript = gameScene.GetComponent<Cmode_6>();
				_CgameScript.onCancel();
			}
		}
	}
	
	public void showBanner(int num){
	}
	
	public void hideBanner(){
	}
	
	/// <summary>
	/// Makes the loading.
	/// </summary>
	public void makeLoading(){
		loadCanvas = Instantiate(pf_loading) as Canvas;
		// The overlay destroys itself after 30 seconds, so it goes away even if removeLoading is
		// never called.
		Destroy (loadCanvas.gameObject, 30f);
	}
	
	/// <summary>
	/// Removes the loading.
	/// </summary>
	public void removeLoading(){
		// A Unity object that was already destroyed compares equal to null, so an overlay that
		// timed out is skipped.
		if (loadCanvas != null) {
			Destroy (loadCanvas.gameObject);
		}
	}
	
	public CpopCanvas makePop(int _type){
		// The index into popCanvas is also stored as the popup's mType.
		Canvas pop = Instantiate (popCanvas[_type]) as Canvas;
		CpopCanvas cScript = pop.GetComponent<CpopCanvas>();
		cScript.mType = _type;
		return cScript;
	}
	
}
