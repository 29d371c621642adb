/*
 * Plays a looping "wow" animation with an alternate texture for 3.5 seconds, then freezes the clip
 * at its start and restores the first texture.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using System.Collections;
using System.Collections.Generic;

//Caudi

public class Caudi : MonoBehaviour {
	
	public Material myMat;
	public GameObject[] audi;
	
	public Texture[] myTxt;
	
	private void Start() {
		myMat.SetTexture("_MainTex", myTxt[0]);
		animation["wow"].time = 0;
	}
	
	private void Update() {
		
	}

	public void startWow () {
		animation.Play("wow");
		animation["wow"].speed = 1;
		animation.wrapMode = WrapMode.Loop;
		myMat.SetTexture("_MainTex", myTxt[1]);
		
		StartCoroutine("stopWow", 3.5f);
	}
	
	IEnumerator stopWow(float wTime){
		
		yield return new WaitForSeconds(wTime);
		
		// Time 0 with speed 0 holds the clip on its first frame instead of stopping it.
		animation["wow"].time = 0;
		animation["wow"].speed = 0;
		
		animation.Play();
		
		myMat.SetTexture("_MainTex", myTxt[0]);
	}
}
