/*
 * Plays a clip on the attached audio source, either looped or as a one-shot, but only while the
 * shared sound setting equals 1.
 */
using UnityEngine;

public class CminiSnd : MonoBehaviour
{	
	public AudioClip s_score;
	public AudioClip s_end;
	public CgameData gConfig;

	// Use this for initialization
	void Start ()
	{
		gConfig = CgameData.instance;
	}
	
	public void playLoop(AudioClip sName){
		if(gConfig.soundEffect == 1){
			audio.loop = true;
			audio.clip = sName;
			audio.Play ();
		}
		
	}

	public void playSnd(AudioClip sName){
		// Any clip already playing is stopped even when sound is off.
		audio.Stop();
		if(gConfig.soundEffect == 1){
			audio.PlayOneShot(sName);
		}	
	}
	
}
