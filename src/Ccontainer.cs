/*
 * Holds inspector-assigned prefabs, scene objects, materials and canvases for other scripts to
 * read. There is no logic here, and the empty constructor does no setup.
 */
using UnityEngine;

public class Ccontainer : MonoBehaviour {

	public Transform pfReferee;
	public Transform hitter_pf;
	public Transform zuza_pf;
	public Transform catcher;
	public Transform ikCatcher;
	public Transform referee;
	public Transform greenBox_pf;
	public Transform myBall;
	public Transform glove;
	public Transform pf_redBox;
	public Transform effect_0;
	public Transform effect_1;
	public Transform effect_2;
	public Transform effect_s;
	public Transform effect_dead;
	public Transform trail;
	public Transform aniCatcher;
	public Transform gameView;
	public Transform fence;
	public Transform pf_ball;
	/// <summary>
	/// Uniform and face materials, presumably indexed by team or player number.
	/// </summary>
	public Material[] myUniform;
	public Material[] myFace;

	
	public Transform pfSubi;
	public Transform pfSubi2;
	
	/// <summary>
	/// Scene objects kept as an array so they can be reached by index.
	/// </summary>
	public Transform[] subis;
	public Transform locker;
	
	public Transform pfFire;
	public Transform shadowPF;
	public Transform myMiniGame;
	
	public Canvas missionCanvas;
	public Canvas pauseCanvas;
	public Canvas resCanvas;
	public Canvas scoreCanvas;
	public Ccontainer() {
	}
}
