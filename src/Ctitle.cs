/*
 * A Unity component with no behaviour; its Start is empty.
 */
using UnityEngine;

public class Ctitle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}


}
