/*
 * Holds one tutorial text field, whose content is set through dspTutoDescriptionText.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;
using UnityEngine.UI;

//CtutoCanvas

public class CtutoCanvas : MonoBehaviour {
	
	public Text tutoDescriptionText;

	// Part Init
	private void Start() {
		
	}


	
	public void dspTutoDescriptionText (string tstr) {
		tutoDescriptionText.text = tstr;
	}
}
