/*
 * Menu of three buttons: setButtons marks each as open or locked from an int array, and meneClick
 * plays the button sound before raising menuClick with the pressed number.
 */
using UnityEngine;
using UnityEngine.UI;

public class CbatMain : MonoBehaviour {
	public	Button[]	bts;
	public Sprite[] 	locks;
	public	Image[]		arrows;

	public	event	DLG_popClick	menuClick;

	// Use this for initialization
	void Start () {
	
	}

	public	void	setButtons( int[] arr){
		Color on_clr=new Color(1.0f, 1.0f, 1.0f, 1.0f);
		Color	off_clr = new Color(0.61960785f, 0.61960785f, 0.61960785f, 1.0f);

		// Only the first three entries are read, so arr, bts and arrows each need at least three
		// elements, and locks needs two.
		for (int i=0; i<3; i++) {
			// A value of 1 means open; any other value shows the button greyed with a black
			// locks[1] icon.
			if(arr[i]==1){
				bts[i].image.color = on_clr;
				arrows[i].sprite = locks[0];
				arrows[i].color = on_clr;
			}else{
				bts[i].image.color = off_clr;
				arrows[i].sprite = locks[1];
				arrows[i].color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
			}
		}
	}

	public	void	meneClick(int num){
		CgameData.instance.playBTSound ();
		menuClick (num);
	}
}
