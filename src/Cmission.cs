/*
 * Holds per-game mission counters and a mission number drawn at random from 0 to 9, and checks
 * whether that mission is met. It is owned by a Cmain, and the check reads the main object's mode,
 * state, hit count, pitch count and combo count. reset zeroes the counters, and setMission draws
 * the number.
 */
using UnityEngine;

public class Cmission 
{
	Cmain main;
	//미션 데이터들
	public int m_deadball;	//번트로 출루
	public int m_bb;			//볼넷으로 출루
	public int m_sluggerSO;	//슬러거 타이핏 삼진잡기
	public int m_double;		//투타라운드 투타 더블 잡기
	public int m_homerun;		//타이핏 홈런치기
	public int m_exellent;	//벤치스컬핏 엑설런트 두번 이상
	public int m_fullSO;		//벤치스컬핏 풀카운트삼진
	public bool isMission;
	public int m_missionNum;

	

	public Cmission(Cmain _main){
		main = _main;
		reset();
	}

	/// <summary>
	/// m_missionNum is not cleared here; setMission draws it.
	/// </summary>
	public void reset(){
		m_deadball = 0;
		m_bb = 0;		
		m_sluggerSO = 0;	
		m_double = 0;		
		m_homerun = 0;		
		m_exellent = 0;	
		m_fullSO = 0;
		isMission = false;
	}

	public void setMission(){
		// Random.Range with int bounds excludes 10, so the result is 0 to 9, one value for each
		// branch in chkMission.
		m_missionNum = Random.Range(0, 10);
	}

	public bool chkMission(){

		if(main.gConfig.gameMode == CgameConstant.MODE_COUNTER || main.gConfig.gameMode == (int)eGameMode.GM_PROGRESS ){
			// When the main state is 150, only mission 0 can succeed; every other number returns
			// false.
			if(main.mainStats == 150 && m_missionNum != 0)return false;

			if(m_missionNum == 0){
				if(m_homerun > 0)return true;
			}else if(m_missionNum == 1){	
				if(m_bb == 0 && main.hitNum == 0 && m_deadball == 0)return true;
			}else if(m_missionNum == 2){
				if(m_sluggerSO > 0)return true;
			}else if(m_missionNum == 3){
				if(main.hitNum == 0)return true;
			}else if(m_missionNum == 4){	
				if(main.gConfig.kkk >= 3)return true;
			}else if(m_missionNum == 5){
				if(m_exellent >= 2)return true;
			}else if(m_missionNum == 6){
				if(m_double > 0)return true;
			}else if(m_missionNum == 7){
				if(m_fullSO > 0)return true;
			}else if(m_missionNum == 8){
				if(main.totalPitch <= 15)return true;			
			}else if(m_missionNum == 9){			
				if(main.comboCnt >= 5)return true;			
			}
		}
		return false;
	}

}
