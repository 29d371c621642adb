using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using pumpkin.display;

/// <summary>
/// The game's data: the match in progress, the profile (currencies, experience, upgrades, faces,
/// team, stamina), the season, the records and the fixed tables. One instance, created on first
/// use and loaded then from PlayerPrefs. Each saved value is a property whose setter stores it, so
/// a change is kept at once; the arrays are stored by their setters, by the methods here that
/// change them and again at saveTime().
/// </summary>
public class CgameData {
	private static CgameData mInstance;

	public static CgameData instance {
		get {
			if(mInstance==null) {
				mInstance=new CgameData();
				mInstance.load();
			}
			return mInstance;
		}
	}

	// Raised by playBTSound; CsceneController plays the button sound from it.
	public event Action popClick;

	public CgameLanguage gameLanguage;

	//---------------------------------------------------------
	// Match in progress (not saved)
	//---------------------------------------------------------
	public int outCnt;
	public int strikeCnt;
	public int ballCnt;
	// [0] first, [1] second, [2] third, [3] home; 1 = runner.
	public int[] baseArr=new int[4];
	public int inning;
	public float curvePower;
	public float maxCurve=5f;
	public int maxSpeed=65;
	public Vector3 oriPos;
	public Vector3 tarPos;
	public int kkk;
	public int inningPlayer;
	public int totalPoint;
	public int perfectCnt;
	public bool isGameOver=false;
	public int gameMode;
	public bool chkRate=false;
	public bool isSaveServer;
	public int[] gift_items=new int[2];

	//---------------------------------------------------------
	// Rebuilt at each lobby visit (not saved)
	//---------------------------------------------------------
	public int[] gameNums=new int[]{5,3,5,7};
	public int[] missionNums=new int[]{5,2,3,4};
	public ArrayList myLeagueTeams=new ArrayList();
	public ArrayList eLeagueTeams=new ArrayList();
	public int myLeagueID;
	public int eLeagueID;

	//---------------------------------------------------------
	// Settings and fixed values
	//---------------------------------------------------------
	// 2 is the store-less build; this is the normal one.
	public int plaformNum=1;
	// Seconds for one stamina point to come back.
	public int ballTime=300;
	// Stamina the fire ball or power bat costs.
	public int fireStamina=5;
	public int curBall=0;

	//---------------------------------------------------------
	// Saved values
	//---------------------------------------------------------
	int _goldBall, _cash, _exp;
	int _upSpeed, _upDefense, _upAttack, _curGlove, _curBat, _curFace, _curUniform;
	int _stamina, _isInfinity;
	int _firstPlay, _isTutorial, _isAttTuto, _isRate, _isFacebook, _isTwitter, _soundEffect;
	int _seasonCnt, _seasonRank, _enemyID, _eLevel, _hitNum, _BBNum;
	int _trHighScore, _miniHighScore, _playCnt, _gameCnt, _miniHit, _miniTasu;
	DateTime _oldTime, _facebookTime, _twitterTime;
	int[] _item_face, _leagueLevel, _gameResult, _gameResArr, _teamStats, _div_teamA, _div_teamB;
	int[] _stats, _batStats, _statsAchieve, _achieveArr, _batHighs, _batOpens;
	// What was last stored under each key, so an unchanged value is not written again.
	Dictionary<string,string> savedVals=new Dictionary<string,string>();

	public int goldBall { get { return _goldBall; } set { _goldBall=value; saveInt("goldBall",value); } }
	public int cash { get { return _cash; } set { _cash=value; saveInt("cash",value); } }
	public int exp { get { return _exp; } set { _exp=value; saveInt("exp",value); } }
	public int upSpeed { get { return _upSpeed; } set { _upSpeed=value; saveInt("upSpeed",value); } }
	public int upDefense { get { return _upDefense; } set { _upDefense=value; saveInt("upDefense",value); } }
	public int upAttack { get { return _upAttack; } set { _upAttack=value; saveInt("upAttack",value); } }
	public int curGlove { get { return _curGlove; } set { _curGlove=value; saveInt("curGlove",value); } }
	public int curBat { get { return _curBat; } set { _curBat=value; saveInt("curBat",value); } }
	public int curFace { get { return _curFace; } set { _curFace=value; saveInt("curFace",value); } }
	public int curUniform { get { return _curUniform; } set { _curUniform=value; saveInt("curUniform",value); } }
	public int stamina { get { return _stamina; } set { _stamina=value; saveInt("stamina",value); } }
	public int isInfinity { get { return _isInfinity; } set { _isInfinity=value; saveInt("isInfinity",value); } }
	public int firstPlay { get { return _firstPlay; } set { _firstPlay=value; saveInt("firstPlay",value); } }
	public int isTutorial { get { return _isTutorial; } set { _isTutorial=value; saveInt("isTutorial",value); } }
	public int isAttTuto { get { return _isAttTuto; } set { _isAttTuto=value; saveInt("isAttTuto",value); } }
	public int isRate { get { return _isRate; } set { _isRate=value; saveInt("isRate",value); } }
	public int isFacebook { get { return _isFacebook; } set { _isFacebook=value; saveInt("isFacebook",value); } }
	public int isTwitter { get { return _isTwitter; } set { _isTwitter=value; saveInt("isTwitter",value); } }
	public int soundEffect { get { return _soundEffect; } set { _soundEffect=value; saveInt("soundEffect",value); } }
	public int seasonCnt { get { return _seasonCnt; } set { _seasonCnt=value; saveInt("seasonCnt",value); } }
	public int seasonRank { get { return _seasonRank; } set { _seasonRank=value; saveInt("seasonRank",value); } }
	public int enemyID { get { return _enemyID; } set { _enemyID=value; saveInt("enemyID",value); } }
	public int eLevel { get { return _eLevel; } set { _eLevel=value; saveInt("eLevel",value); } }
	public int hitNum { get { return _hitNum; } set { _hitNum=value; saveInt("hitNum",value); } }
	public int BBNum { get { return _BBNum; } set { _BBNum=value; saveInt("BBNum",value); } }
	public int trHighScore { get { return _trHighScore; } set { _trHighScore=value; saveInt("trHighScore",value); } }
	public int miniHighScore { get { return _miniHighScore; } set { _miniHighScore=value; saveInt("miniHighScore",value); } }
	public int playCnt { get { return _playCnt; } set { _playCnt=value; saveInt("playCnt",value); } }
	public int gameCnt { get { return _gameCnt; } set { _gameCnt=value; saveInt("gameCnt",value); } }
	public int miniHit { get { return _miniHit; } set { _miniHit=value; saveInt("miniHit",value); } }
	public int miniTasu { get { return _miniTasu; } set { _miniTasu=value; saveInt("miniTasu",value); } }

	public DateTime oldTime { get { return _oldTime; } set { _oldTime=value; saveTimeVal("oldTime",value); } }
	public DateTime facebookTime { get { return _facebookTime; } set { _facebookTime=value; saveTimeVal("facebookTime",value); } }
	public DateTime twitterTime { get { return _twitterTime; } set { _twitterTime=value; saveTimeVal("twitterTime",value); } }

	// Per face: 0 = owned.
	public int[] item_face { get { return _item_face; } set { _item_face=value; saveArr("item_face",value); } }
	// [0] league 0..4 (ROOKIE..MAJOR), [1] phase: 0 regular season, 1..3 playoff rounds. Each read
	// hands back a separate array: the lobby changes its copy and decides later what to store.
	public int[] leagueLevel {
		get { return new int[]{_leagueLevel[0],_leagueLevel[1]}; }
		set { _leagueLevel=value; saveArr("leagueLevel",value); }
	}
	// [0] 4 = match started and not finished, 1 won, 2 lost; [1] score.
	public int[] gameResult { get { return _gameResult; } set { _gameResult=value; saveArr("gameResult",value); } }
	// Results of the current phase in order: 1 won, 2 lost, 0 not played.
	public int[] gameResArr { get { return _gameResArr; } set { _gameResArr=value; saveArr("gameResArr",value); } }
	// Team i of league L at 24*L+3*i: wins, losses, score.
	public int[] teamStats { get { return _teamStats; } set { _teamStats=value; saveArr("teamStats",value); } }
	public int[] div_teamA { get { return _div_teamA; } set { _div_teamA=value; saveArr("div_teamA",value); } }
	public int[] div_teamB { get { return _div_teamB; } set { _div_teamB=value; saveArr("div_teamB",value); } }
	// Pitching: [1] wins, [2] runs allowed, [3] outs, [4] strike-outs, [5] losses.
	public int[] stats { get { return _stats; } set { _stats=value; saveArr("stats",value); } }
	// Batting: [0] home runs, [1] at-bats, [2] hits, [3] runs.
	public int[] batStats { get { return _batStats; } set { _batStats=value; saveArr("batStats",value); } }
	public int[] statsAchieve { get { return _statsAchieve; } set { _statsAchieve=value; saveArr("statsAchieve",value); } }
	public int[] achieveArr { get { return _achieveArr; } set { _achieveArr=value; saveArr("achieveArr",value); } }
	public int[] batHighs { get { return _batHighs; } set { _batHighs=value; saveArr("batHighs",value); } }
	public int[] batOpens { get { return _batOpens; } set { _batOpens=value; saveArr("batOpens",value); } }

	//---------------------------------------------------------
	// Derived values
	//---------------------------------------------------------
	public int curLeague { get { return _leagueLevel[0]; } }

	// Level 1 at the start; each level needs getNextExp(level) more experience.
	public int expLevel {
		get {
			int lv=1;
			while(_exp>=expToLevel(lv+1)) lv++;
			return lv;
		}
	}

	// 40 at level 1 and one more per level.
	public int levelStamina { get { return 39+expLevel; } }

	public int maxStamina { get { return levelStamina+price_face[_curFace,2]; } }

	// 1..4 pick the language frame of a clip (1 English, 2 Korean, 3 Japanese, 4 Chinese); the
	// other languages use the English frame.
	public int sysLang {
		get {
			int lang=getLang();
			if(lang>4) return 1;
			return lang;
		}
	}

	//---------------------------------------------------------
	// Tables
	//---------------------------------------------------------
	// [level, 0 gold / 1 cash]: the price of the next level; row 9 is the top, nothing to buy.
	public int[,] price_speed=new int[,]{
		{1000,5},{3000,15},{6000,30},{10000,50},{15000,75},
		{22000,110},{30000,150},{40000,200},{55000,280},{0,0}
	};
	public int[,] price_glove=new int[,]{
		{800,4},{2500,12},{5000,25},{8000,40},{12000,60},
		{18000,90},{25000,125},{35000,175},{50000,250},{0,0}
	};
	public int[,] price_bat=new int[,]{
		{1200,6},{3500,18},{7000,35},{12000,60},{18000,90},
		{26000,130},{35000,175},{46000,230},{60000,300},{0,0}
	};
	// [face, col]: 0 gold price, 1 cash price, 2 max stamina bonus, 3 EXP multiplier, 4 gold
	// multiplier (0 = none).
	public int[,] price_face=new int[,]{
		{0,0,0,0,0},
		{10000,50,5,0,0},
		{20000,100,10,0,0},
		{30000,150,5,2,0},
		{30000,150,5,0,2},
		{50000,250,10,2,0},
		{50000,250,10,0,2},
		{80000,400,15,2,2},
		{120000,600,20,3,2},
		{0,1000,20,3,3}
	};
	// Gold and cash in the four packs of the purchase screen.
	public int[] a_num=new int[]{10000,30000,70000,150000};
	public int[] b_num=new int[]{50,150,350,750};

	// Cash for each bracket title, at 14-(league*3+round): round 0 division series, 1 league
	// championship, 2 world series (the league title).
	public int[] achieveCash=new int[]{500,400,300,400,300,200,300,200,100,200,100,50,100,50,20};
	public string[] achie_id=new string[]{
		"_MAJOR_WORLD_CHAMPION","_MAJOR_LEAGUE_CHAMPION","_MAJOR_DIVISION_WINNER",
		"_AAA_WORLD_CHAMPION","_AAA_LEAGUE_CHAMPION","_AAA_DIVISION_WINNER",
		"_AA_WORLD_CHAMPION","_AA_LEAGUE_CHAMPION","_AA_DIVISION_WINNER",
		"_A_WORLD_CHAMPION","_A_LEAGUE_CHAMPION","_A_DIVISION_WINNER",
		"_ROOKIE_WORLD_CHAMPION","_ROOKIE_LEAGUE_CHAMPION","_ROOKIE_DIVISION_WINNER"
	};
	// Career missions: wins, strike-outs, home runs, hits; the targets and their cash rewards.
	public int[] statsMission=new int[]{10,50,10,30};
	public int[] statsPrice=new int[]{100,100,100,100};

	public string[] levelName=new string[]{"SEASON","DIVISION SERIES","LEAGUE CHAMPIONSHIP","WORLD SERIES"};
	// Teams 0..7 and 8..15 (uniform numbers), full and short names.
	public string[] nationalName=new string[]{
		"Bay City Sharks","Capital Eagles","Desert Falcons","Lakeside Otters",
		"Mountain Bears","North Wolves","Harbor Hawks","Prairie Storm"
	};
	public string[] americanName=new string[]{
		"Iron City Miners","Coast Dolphins","Metro Knights","Valley Foxes",
		"Red Rock Comets","Twin Lakes Loons","Sunset Lions","Old Town Bulls"
	};
	public string[] nationalName3=new string[]{"SHK","EAG","FAL","OTT","BEA","WOL","HAW","STM"};
	public string[] americanName3=new string[]{"MIN","DOL","KNI","FOX","COM","LOO","LIO","BUL"};

	// Round robin of the 8 teams of a league: 7 rounds of 4 pairs of league indices.
	public ArrayList leagueTable=new ArrayList{
		new ArrayList{new int[]{0,1},new int[]{2,7},new int[]{3,6},new int[]{4,5}},
		new ArrayList{new int[]{0,2},new int[]{3,1},new int[]{4,7},new int[]{5,6}},
		new ArrayList{new int[]{0,3},new int[]{4,2},new int[]{5,1},new int[]{6,7}},
		new ArrayList{new int[]{0,4},new int[]{5,3},new int[]{6,2},new int[]{7,1}},
		new ArrayList{new int[]{0,5},new int[]{6,4},new int[]{7,3},new int[]{1,2}},
		new ArrayList{new int[]{0,6},new int[]{7,5},new int[]{1,4},new int[]{2,3}},
		new ArrayList{new int[]{0,7},new int[]{1,6},new int[]{2,5},new int[]{3,4}}
	};

	public CgameData() {
		gameLanguage=new CgameLanguage();
		_soundEffect=1;
		setDefault();
	}

	/// <summary>
	/// The values of a new profile. The sound setting is not part of it.
	/// </summary>
	void setDefault() {
		_goldBall=5000;
		_cash=20;
		_exp=0;
		_upSpeed=0;
		_upDefense=0;
		_upAttack=0;
		_curGlove=0;
		_curBat=0;
		_curFace=0;
		_curUniform=0;
		_isInfinity=0;
		_firstPlay=0;
		_isTutorial=0;
		_isAttTuto=0;
		_isRate=0;
		_isFacebook=0;
		_isTwitter=0;
		_seasonCnt=1;
		_seasonRank=0;
		_enemyID=0;
		_eLevel=0;
		_hitNum=0;
		_BBNum=0;
		_trHighScore=0;
		_miniHighScore=0;
		_playCnt=0;
		_gameCnt=0;
		_miniHit=0;
		_miniTasu=0;
		_oldTime=DateTime.Now;
		_facebookTime=DateTime.MinValue;
		_twitterTime=DateTime.MinValue;
		_item_face=new int[]{0,1,1,1,1,1,1,1,1,1};
		_leagueLevel=new int[2];
		_gameResult=new int[2];
		_gameResArr=new int[14];
		_teamStats=new int[48];
		_div_teamA=new int[4];
		_div_teamB=new int[4];
		_stats=new int[6];
		_batStats=new int[4];
		_statsAchieve=new int[4];
		_achieveArr=new int[15];
		_batHighs=new int[3];
		_batOpens=new int[]{1,0,0};
		_stamina=maxStamina;
	}

	//---------------------------------------------------------
	// Saving
	//---------------------------------------------------------
	void load() {
		_goldBall=PlayerPrefs.GetInt("goldBall",_goldBall);
		_cash=PlayerPrefs.GetInt("cash",_cash);
		_exp=PlayerPrefs.GetInt("exp",_exp);
		_upSpeed=PlayerPrefs.GetInt("upSpeed",_upSpeed);
		_upDefense=PlayerPrefs.GetInt("upDefense",_upDefense);
		_upAttack=PlayerPrefs.GetInt("upAttack",_upAttack);
		_curGlove=PlayerPrefs.GetInt("curGlove",_curGlove);
		_curBat=PlayerPrefs.GetInt("curBat",_curBat);
		_curFace=PlayerPrefs.GetInt("curFace",_curFace);
		_curUniform=PlayerPrefs.GetInt("curUniform",_curUniform);
		_stamina=PlayerPrefs.GetInt("stamina",_stamina);
		_isInfinity=PlayerPrefs.GetInt("isInfinity",_isInfinity);
		_firstPlay=PlayerPrefs.GetInt("firstPlay",_firstPlay);
		_isTutorial=PlayerPrefs.GetInt("isTutorial",_isTutorial);
		_isAttTuto=PlayerPrefs.GetInt("isAttTuto",_isAttTuto);
		_isRate=PlayerPrefs.GetInt("isRate",_isRate);
		_isFacebook=PlayerPrefs.GetInt("isFacebook",_isFacebook);
		_isTwitter=PlayerPrefs.GetInt("isTwitter",_isTwitter);
		_soundEffect=PlayerPrefs.GetInt("soundEffect",_soundEffect);
		_seasonCnt=PlayerPrefs.GetInt("seasonCnt",_seasonCnt);
		_seasonRank=PlayerPrefs.GetInt("seasonRank",_seasonRank);
		_enemyID=PlayerPrefs.GetInt("enemyID",_enemyID);
		_eLevel=PlayerPrefs.GetInt("eLevel",_eLevel);
		_hitNum=PlayerPrefs.GetInt("hitNum",_hitNum);
		_BBNum=PlayerPrefs.GetInt("BBNum",_BBNum);
		_trHighScore=PlayerPrefs.GetInt("trHighScore",_trHighScore);
		_miniHighScore=PlayerPrefs.GetInt("miniHighScore",_miniHighScore);
		_playCnt=PlayerPrefs.GetInt("playCnt",_playCnt);
		_gameCnt=PlayerPrefs.GetInt("gameCnt",_gameCnt);
		_miniHit=PlayerPrefs.GetInt("miniHit",_miniHit);
		_miniTasu=PlayerPrefs.GetInt("miniTasu",_miniTasu);
		_oldTime=loadTimeVal("oldTime",_oldTime);
		_facebookTime=loadTimeVal("facebookTime",_facebookTime);
		_twitterTime=loadTimeVal("twitterTime",_twitterTime);
		_item_face=loadArr("item_face",_item_face);
		_leagueLevel=loadArr("leagueLevel",_leagueLevel);
		_gameResult=loadArr("gameResult",_gameResult);
		_gameResArr=loadArr("gameResArr",_gameResArr);
		_teamStats=loadArr("teamStats",_teamStats);
		_div_teamA=loadArr("div_teamA",_div_teamA);
		_div_teamB=loadArr("div_teamB",_div_teamB);
		_stats=loadArr("stats",_stats);
		_batStats=loadArr("batStats",_batStats);
		_statsAchieve=loadArr("statsAchieve",_statsAchieve);
		_achieveArr=loadArr("achieveArr",_achieveArr);
		_batHighs=loadArr("batHighs",_batHighs);
		_batOpens=loadArr("batOpens",_batOpens);
	}

	/// <summary>
	/// Stores every saved value (after dataReset).
	/// </summary>
	void saveAll() {
		goldBall=_goldBall;
		cash=_cash;
		exp=_exp;
		upSpeed=_upSpeed;
		upDefense=_upDefense;
		upAttack=_upAttack;
		curGlove=_curGlove;
		curBat=_curBat;
		curFace=_curFace;
		curUniform=_curUniform;
		stamina=_stamina;
		isInfinity=_isInfinity;
		firstPlay=_firstPlay;
		isTutorial=_isTutorial;
		isAttTuto=_isAttTuto;
		isRate=_isRate;
		isFacebook=_isFacebook;
		isTwitter=_isTwitter;
		soundEffect=_soundEffect;
		seasonCnt=_seasonCnt;
		seasonRank=_seasonRank;
		enemyID=_enemyID;
		eLevel=_eLevel;
		hitNum=_hitNum;
		BBNum=_BBNum;
		trHighScore=_trHighScore;
		miniHighScore=_miniHighScore;
		playCnt=_playCnt;
		gameCnt=_gameCnt;
		miniHit=_miniHit;
		miniTasu=_miniTasu;
		oldTime=_oldTime;
		facebookTime=_facebookTime;
		twitterTime=_twitterTime;
		saveArrays();
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Stores the arrays; only those that changed since they were last stored are written.
	/// </summary>
	void saveArrays() {
		saveArr("item_face",_item_face);
		saveArr("leagueLevel",_leagueLevel);
		saveArr("gameResult",_gameResult);
		saveArr("gameResArr",_gameResArr);
		saveArr("teamStats",_teamStats);
		saveArr("div_teamA",_div_teamA);
		saveArr("div_teamB",_div_teamB);
		saveArr("stats",_stats);
		saveArr("batStats",_batStats);
		saveArr("statsAchieve",_statsAchieve);
		saveArr("achieveArr",_achieveArr);
		saveArr("batHighs",_batHighs);
		saveArr("batOpens",_batOpens);
	}

	bool isChanged(string key,string val) {
		string old;
		if(savedVals.TryGetValue(key,out old) && old==val) return false;
		savedVals[key]=val;
		return true;
	}

	void saveInt(string key,int val) {
		if(isChanged(key,val.ToString(CultureInfo.InvariantCulture))) PlayerPrefs.SetInt(key,val);
	}

	void saveTimeVal(string key,DateTime val) {
		string str=val.Ticks.ToString(CultureInfo.InvariantCulture);
		if(isChanged(key,str)) PlayerPrefs.SetString(key,str);
	}

	DateTime loadTimeVal(string key,DateTime def) {
		if(!PlayerPrefs.HasKey(key)) return def;
		return new DateTime(long.Parse(PlayerPrefs.GetString(key),CultureInfo.InvariantCulture));
	}

	void saveArr(string key,int[] arr) {
		string[] strs=new string[arr.Length];
		for(int i=0;i<arr.Length;i++) {
			strs[i]=arr[i].ToString(CultureInfo.InvariantCulture);
		}
		string str=string.Join(",",strs);
		if(isChanged(key,str)) PlayerPrefs.SetString(key,str);
	}

	int[] loadArr(string key,int[] def) {
		if(!PlayerPrefs.HasKey(key)) return def;
		string str=PlayerPrefs.GetString(key);
		if(str==string.Empty) return new int[0];
		string[] strs=str.Split(',');
		int[] arr=new int[strs.Length];
		for(int i=0;i<strs.Length;i++) {
			arr[i]=int.Parse(strs[i],CultureInfo.InvariantCulture);
		}
		return arr;
	}

	/// <summary>
	/// Called at every pitch and when a match is left: the stamina clock starts again from now and
	/// the data is stored.
	/// </summary>
	public void saveTime() {
		oldTime=DateTime.Now;
		saveArrays();
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Deletes the profile: a new one is stored, and the next lobby visit starts at the team pick.
	/// The sound setting stays as it is, as the title that calls this does not refresh its music.
	/// </summary>
	public void dataReset() {
		setDefault();
		saveAll();
	}

	//---------------------------------------------------------
	// Sound and language
	//---------------------------------------------------------
	public void playBTSound() {
		if(popClick!=null) popClick();
	}

	/// <summary>
	/// The device language: 1 English, 2 Korean, 3 Japanese, 4 Chinese, 5 Spanish; any other
	/// language is 1.
	/// </summary>
	public int getLang() {
		SystemLanguage lang=Application.systemLanguage;
		if(lang==SystemLanguage.Korean) return 2;
		if(lang==SystemLanguage.Japanese) return 3;
		if(lang==SystemLanguage.Chinese) return 4;
		if(lang==SystemLanguage.Spanish) return 5;
		return 1;
	}

	/// <summary>
	/// Shows the language frame of a clip, the way the title shows its language clips.
	/// </summary>
	public void chgLanguageMC(MovieClip mc) {
		mc.gotoAndStop(sysLang);
	}

	public string getCommaStr(int num) {
		return string.Format("{0:#,###0}",num);
	}

	//---------------------------------------------------------
	// Experience
	//---------------------------------------------------------
	/// <summary>
	/// Experience needed to go from level lv to lv+1: 10,000 at level 1, 5,000 more each level.
	/// </summary>
	public int getNextExp(int lv) {
		return 5000*(lv+1);
	}

	// Total experience at which level lv starts (the sum of getNextExp below it).
	int expToLevel(int lv) {
		return 2500*(lv-1)*(lv+2);
	}

	/// <summary>
	/// Progress inside level lv with totalExp experience in all.
	/// </summary>
	public int getCurExp(int lv,int totalExp) {
		return totalExp-expToLevel(lv);
	}

	/// <summary>
	/// The score for the level leaderboard: all the experience gained.
	/// </summary>
	public int getRankExp() {
		return _exp;
	}

	//---------------------------------------------------------
	// Match and season
	//---------------------------------------------------------
	/// <summary>
	/// Reset at the start of each match.
	/// </summary>
	public void initData() {
		initInning();
		curvePower=0;
		perfectCnt=0;
		isGameOver=false;
	}

	/// <summary>
	/// Reset at the start of each half-inning; the inning itself is moved on by the match.
	/// </summary>
	public void initInning() {
		outCnt=0;
		strikeCnt=0;
		ballCnt=0;
		for(int i=0;i<baseArr.Length;i++) {
			baseArr[i]=0;
		}
	}

	/// <summary>
	/// Adds to the career pitching stats.
	/// </summary>
	public void setStats(int[] arr) {
		for(int i=0;i<arr.Length;i++) {
			_stats[i]+=arr[i];
		}
		saveArr("stats",_stats);
	}

	/// <summary>
	/// Adds home runs, at-bats, hits and runs to the career batting stats.
	/// </summary>
	public void setBatStats(int hr,int ab,int h,int r) {
		_batStats[0]+=hr;
		_batStats[1]+=ab;
		_batStats[2]+=h;
		_batStats[3]+=r;
		saveArr("batStats",_batStats);
	}

	/// <summary>
	/// Records a decided match (res 1 won, 2 lost) against the current opponent. In the regular
	/// season the standings get the result for both teams and for the other pairs of the same
	/// round, which are played out at random. The pitching stats get the win or loss, the
	/// strike-outs and the outs of the match.
	/// </summary>
	public void setResult(int res,int score) {
		if(_leagueLevel[1]==0) {
			int myLeague=_curUniform/8;
			int myID=_curUniform%8;
			ArrayList cTable=(ArrayList)leagueTable[getGameCnt()%7];
			for(int i=0;i<cTable.Count;i++) {
				int[] pair=(int[])cTable[i];
				if(pair[0]==myID || pair[1]==myID) continue;
				int margin=UnityEngine.Random.Range(1,6);
				if(UnityEngine.Random.value<0.5f) {
					addTeamResult(myLeague,pair[0],pair[1],margin);
				}
				else {
					addTeamResult(myLeague,pair[1],pair[0],margin);
				}
			}
			if(res==CgameConstant.GAME_RES_WINNING) {
				addTeamResult(myLeague,myID,eLeagueID,score);
			}
			else {
				addTeamResult(myLeague,eLeagueID,myID,score);
			}
			saveArr("teamStats",_teamStats);
		}

		for(int i=0;i<_gameResArr.Length;i++) {
			if(_gameResArr[i]==0) {
				_gameResArr[i]=res;
				break;
			}
		}
		saveArr("gameResArr",_gameResArr);

		if(res==CgameConstant.GAME_RES_WINNING) {
			_stats[1]++;
		}
		else {
			_stats[5]++;
		}
		_stats[3]+=inningPlayer;
		_stats[4]+=kkk;
		saveArr("stats",_stats);
	}

	// The score slot is the run difference: the winner gains the margin, the loser loses it.
	void addTeamResult(int league,int winID,int lostID,int margin) {
		int wNum=24*league+3*winID;
		int lNum=24*league+3*lostID;
		_teamStats[wNum]++;
		_teamStats[wNum+2]+=margin;
		_teamStats[lNum+1]++;
		_teamStats[lNum+2]-=margin;
	}

	/// <summary>
	/// Matches played in the current phase.
	/// </summary>
	public int getGameCnt() {
		int cnt=0;
		for(int i=0;i<_gameResArr.Length;i++) {
			if(_gameResArr[i]!=0) cnt++;
		}
		return cnt;
	}

	/// <summary>
	/// Matches played in the current phase of this league.
	/// </summary>
	public int getPlayedNum() {
		return getGameCnt();
	}

	/// <summary>
	/// Matches in the current phase.
	/// </summary>
	public int getGameMax() {
		return gameNums[_leagueLevel[1]];
	}
}
