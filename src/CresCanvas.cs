/*
 * Drives the end-of-game results screen. makeGameOver reads the player's level and experience from
 * CgameData, credits mission experience, hides the trophy slots and starts onTropi after half a
 * second. onTropi reveals the five mission slots one at a time by restarting itself, adding gold
 * and experience points, and then calls startScoreAni. scoreAni counts the points up in small
 * ticks, raising the level and granting gold and stamina on each level-up, and then opens a popup.
 * dspLastScore fills the scoreboard, and closePop clears listeners and destroys the screen.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;
//-------------------------------------------------------------------
// CresCanvas 게임 종료 
//-------------------------------------------------------------------
public class CresCanvas : MonoBehaviour {
	private CgameData gConfig;
	public event DLG_popClick onPopClick;
	public Image[] marks;
	public Text[] scores;
	public Text[] names;
	public Text innTxt;
	public Image half;
	public Text totalTxt;
	public Text expTxt;
	public Text gaugeTxt;
	public Text goldTxt;
	public Text levTxt;
	public Image gauge;
	public Image[] trophys;
	public RectTransform[] rewardGolds;
	public Text[] rewardTxt;
	public Sprite[] trophySpr;
	public Text gGopTxt;
	public Button rankBT;

	private int startExp;
	private int curPoint;
	private int curExp;
	private int fullExp;
	private int dScore;
	private int totalLev;
	private int oldLevel;
	private int hScore;
	private int expLevel;	

	public Cmain main;
	public AudioClip s_exp;
	void Start()
	{
	}
	private int earnGold;//획득골드
	public Text title;
	public Text rewardTitle;
	private int tropiCnt;
	public void setTitel(string str)
	{
		title.text = str;
	}
	public void setRewardText(string str)
	{
		rewardTitle.text = str;
		
	}

	public void makeGameOver()
	{
		gConfig = CgameData.instance;

		expLevel = gConfig.expLevel;
		startExp = gConfig.exp;
		curPoint = 0;
		// curExp is the progress within the current level and fullExp is the amount the level
		// needs, which dspLevelGauge draws as a fraction.
		curExp = gConfig.getCurExp(expLevel, startExp);
		fullExp = gConfig.getNextExp(expLevel); 

		totalTxt.text = string.Format("{0:#,###0}", startExp);
		goldTxt.text = "0";
		levTxt.text = expLevel.ToString();
		expTxt.text = string.Format("{0:#,###0}", gConfig.totalPoint);
		gConfig.exp += gConfig.totalPoint;
		//출전 수당
		for(int i = 0; i < 5; i++)
		{
			// Each mission above zero adds 1000 × expBonus × (curLeague + 1) to the stored
			// experience; for example, expBonus 1 in league 2 gives 3000 per mission.
			if(main.missionArr[i] > 0)
			{
				int temp = 1000*main.expBonus*(gConfig.curLeague + 1);
				gConfig.exp +=temp;
			}

		}
		int tGop = main.gop;
		// A multiplier below 2 shows nothing, so gop 3 shows "X 3".
		if(tGop < 2) gGopTxt.text = string.Empty;
		else gGopTxt.text = "X " + tGop.ToString();
		for(int i = 0; i < 5; i++)
		{
			rewardGolds[i].gameObject.SetActive(false);
			trophys[i].enabled = false;
		}
		dspLevelGauge();
		tropiCnt = 0;
		StartCoroutine("onTropi",0.5f);
		earnGold = 0;
		if(gConfig.plaformNum == 2) rankBT.gameObject.SetActive(false);
	}

	//---------------------------------------------------------
	// 보상 
	//---------------------------------------------------------
	public void startScoreAni()
	{		
		// The step splits the points into about 30 ticks of 0.05 s; for example, 1000 points gives
		// a step of 34, so 29 full ticks and a final one of 14.
		dScore = Mathf.CeilToInt(gConfig.totalPoint/30f);
		StartCoroutine("scoreAni");
		if(gConfig.soundEffect == 1)
		{
			audio.loop = true;
			audio.clip = s_exp;
			audio.Play();
		}
	}
	IEnumerator scoreAni()
	{		
		int levelUp = 0;
		int total = gConfig.totalPoint;
		int levPlusGold = 0;
		while (curPoint < total)
		{
			int temp = curPoint + dScore;
			// The last tick adds only the remainder, so curPoint lands exactly on total.
			if(temp > total){
				int dis = total - curPoint;
				curPoint = total;
			    curExp += dis;
			}
			else {
				curPoint += dScore;
				curExp += dScore;
			}
			if(curExp >= fullExp){
				expLevel ++;
				// Progress is recomputed from all experience gained so far, not carried over by
				// hand; each tick can raise the level only once.
				curExp = gConfig.getCurExp(expLevel, startExp+ curPoint);
				fullExp = gConfig.getNextExp(expLevel); 
				levTxt.text = expLevel.ToString();
				levelUp ++;
				// The gold is 1000 × the new level below level 50 (level 12 gives 12000) and 50000
				// from then on; the popup shows only the last amount.
				if(expLevel < 50){
					levPlusGold = 1000 * expLevel;
				}
				else { 	levPlusGold = 50000;}
				gConfig.goldBall += levPlusGold;
				gConfig.stamina = gConfig.maxStamina;
			}
			dspLevelGauge();
			totalTxt.text = string.Format("{0:#,###0}", startExp + curPoint);
			yield return new WaitForSeconds(0.05f);
		}
		audio.Stop();
		if(levelUp > 0){
			main.mSndManager.playSnd(main.mSndManager.s_fanfare);	
			CpopCanvas mPop = main.sceneController.makePop(1);
			mPop.setTitle("LEVEL UP");
			mPop.setText(new String[]{expLevel+ " (+" + levelUp.ToString() + ")",gConfig.maxStamina+ " (+" + levelUp.ToString()+ ")", "+ "+ string.Format("{0:#,###0}", levPlusGold)});
			mPop.setBTText(new String[]{"OK"});
			mPop.onPopClick +=(Type,id) =>{mPop.closePop();};
		}
	}

	//--------------------------------------------------------
	// 트로피 
	//--------------------------------------------------------
	IEnumerator onTropi(float wTime)
	{		
		yield return new WaitForSeconds(wTime);
		float jumpTime = 0.1f;
		// Empty slots stay hidden and move on after 0.1 s, while revealed trophies wait 0.4 s.
		if(main.missionArr[tropiCnt] > 0){
			trophys[tropiCnt].enabled = true;
			trophys[tropiCnt].sprite = trophySpr[tropiCnt];
			trophys[tropiCnt].animation.Play();
			// The gold is the mission value × gop, for example 500 × 2 = 1000.
			int tGold =  main.missionArr[tropiCnt] *main.gop;
			earnGold += tGold;
			rewardTxt[tropiCnt].text = tGold.ToString();
			rewardGolds[tropiCnt].gameObject.SetActive(true);
			goldTxt.text = string.Format("{0:#,###0}", earnGold);
			main.mSndManager.playSnd(main.mSndManager.s_tropi);
			// The same per-mission amount credited in makeGameOver is added to totalPoint here, so
			// the count-up animates it.
			gConfig.totalPoint += (1000 * main.expBonus*(gConfig.curLeague + 1));
			expTxt.text = string.Format("{0:#,###0}", gConfig.totalPoint);
			jumpTime =0.4f;
		}

		tropiCnt ++;
		// Each call schedules the next slot, and after slot index 4 the experience count-up
		// starts.
		if(tropiCnt < 5)StartCoroutine("onTropi",jumpTime);
		else  {
			StopCoroutine("onTropi");
			startScoreAni();
		}
		
	}
	//---------------------------------------------------------
	// 경험치 
	//---------------------------------------------------------
	private void dspLevelGauge()
	{
		gaugeTxt.text = string.Format("{0:#,###0}", curExp)+ " / " + string.Format("{0:#,###0}", fullExp);
		// Zero progress empties the gauge; otherwise the fill is curExp / fullExp, so 250 / 1000
		// gives 0.25.
		if(curExp == 0) gauge.fillAmount = 0;
		else {
			float amt = (1.0f * curExp) / fullExp;
			gauge.fillAmount = amt;
		}
	}

	//---------------------------------------------------------
	// 점수 
	//---------------------------------------------------------
	public void dspLastScore(int inns, int _half, int[] sco, string[] myNames, int[] teams)
	{
		// Index 0 and index 1 are the two teams, and each mark sprite is loaded by team number.
		for(int i = 0; i < 2; i++)
		{
			scores[i].text = sco[i].ToString();
			marks[i].sprite = Resources.Load<Sprite>("Texture/info_img/t" + teams[i]);
			names[i].text = myNames[i];
		}
		innTxt.text = inns.ToString() + " th";	
		// Only half 1 swaps the sprite; any other value keeps the current one.
		if(_half == 1)
		half.sprite = Resources.Load<Sprite>("Texture/res_img/turn_1");
	}
	public void mPopClick(int num)
	{				
		onPopClick(num);//이벤트 콜
		CgameData.instance.playBTSound();
	}
	
	public void closePop()
	{
		// Subscribers are dropped before the object is destroyed.
		onPopClick = null;	
		Destroy(this.gameObject);
	}
}
