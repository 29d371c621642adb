/*
 * Plays sound effects through the AudioSource on this GameObject, each gated by the shared
 * CgameData soundEffect setting. One-shot clips can overlap. A single looping clip occupies the
 * source's clip slot. playBall and playStrike take a count and pick the clip themselves.
 */
using UnityEngine;

public class CsndManager : MonoBehaviour {
	public AudioClip s_main;
	
	public AudioClip s_catch;
	public AudioClip s_catch2;
	public AudioClip s_hit;
	public AudioClip s_ball;
	public AudioClip s_faul;
	public AudioClip s_playball;
	public AudioClip s_throw;
	public AudioClip s_swing;
	public AudioClip s_hited;
	public AudioClip s_wow;
	public AudioClip s_wow2;
	public AudioClip s_dead;
	public AudioClip s_deadAudi;
	public AudioClip s_gameOver;
	
	public AudioClip s_player;
	public AudioClip s_player2;
	public AudioClip s_player3;
	public AudioClip s_clear;
	public AudioClip s_whistle;
	public AudioClip s_ring;
	public AudioClip s_tada;
	public AudioClip s_pipi;
	public AudioClip s_button2;
	public AudioClip s_score;
	public AudioClip s_s_1_1;
	public AudioClip s_s_1_2;
	public AudioClip s_s_1_3;
	public AudioClip s_s_2_1;
	public AudioClip s_s_3_1;
	public AudioClip s_s_3_2;
	public AudioClip s_s_3_3;
	public AudioClip s_b_1;
	public AudioClip s_b_2;
	public AudioClip s_b_3;
	public AudioClip s_b_4;
	public AudioClip s_safe;
	public AudioClip s_out;
	public AudioClip s_homerun;
	public AudioClip s_double;
	public AudioClip s_life;
	public AudioClip s_fire;
	public AudioClip s_humm;
	public AudioClip s_elect;	
	public AudioClip s_explo;
	public AudioClip s_item;
	public AudioClip s_fly;
	public AudioClip s_tick;
	public AudioClip s_slugger;
	public AudioClip s_tropi;
	public AudioClip s_yes;
	
	public AudioClip s_wow3;
	public AudioClip s_type;
	public AudioClip s_yap;
	public AudioClip s_sigh;
	public AudioClip s_ohno;
	public AudioClip s_fanfare;
	public AudioClip s_bang;
	public AudioSource t_sound;
	public CgameData gConfig;
	// Use this for initialization
	void Start () {
		gConfig = CgameData.instance;
	}
	
	/// <summary>
	/// Fetches the same singleton as Start, so a caller can set up gConfig before Start has run;
	/// every play method reads gConfig.soundEffect and needs it set.
	/// </summary>
	public void init (){
		gConfig = CgameData.instance;
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	public void playSnd(AudioClip sName){
		if(gConfig.soundEffect == 1){
			// PlayOneShot leaves audio.clip alone, so an effect can sound over a loop started by
			// playLoop.
			audio.PlayOneShot(sName);
		}
	}
	
	public void playLoop(AudioClip sName){
		if(gConfig.soundEffect == 1){
			// Replaces whatever clip is on the source, so only one loop can run at a time.
			audio.loop = true;
			audio.clip = sName;
			audio.Play();
		}
	}
	
	public void stopLoop(){
		audio.Stop();
	}
	
	public void stopSnd(){
		audio.Stop();
	}
	
	
	
	public void playBall(int num){
		if(gConfig.soundEffect == 1){
			// Counts 1 to 3 get their own clip; any other value, including 0 or negatives, falls
			// through to s_b_4.
			if(num == 1){
				playSnd(s_b_1);
			}else if(num == 2){
				playSnd(s_b_2);
			}else if(num == 3){
				playSnd(s_b_3);
			}else{
				playSnd(s_b_4);
			}
		}
	}
	
	public void playStrike(int num){
		if(gConfig.soundEffect == 1){
			if(num == 1){
				// The int overload of Random.Range excludes its upper bound, so rNum is 0 or 1
				// here and 0 to 2 in the branch below.
				int rNum = Random.Range(0,2);
				if(rNum == 0){
					playSnd(s_s_1_2);
				}else if(rNum == 1){
					playSnd(s_s_1_3);
				}
				
			}else if(num ==2){
				playSnd(s_s_1_1);
			}else{
				int rNum = Random.Range(0,3);
				//강조경음
				playSnd(s_life);
				if(rNum == 0){
					playSnd(s_s_3_1);
				}else if(rNum == 1){
					playSnd(s_s_3_2);
				}else if(rNum == 2){
					playSnd(s_s_3_3);
				}
			}
		}

	}
	
}
