/*
 * Launches the referee's head rigidbody at twice the given velocity.
 */
using UnityEngine;

public class CdieReferee : MonoBehaviour {
	public Transform myHead;
	
	void Start () {}
	
	public void hitHead(Vector3 hSpeed){
		myHead.rigidbody.velocity = hSpeed * 2f;
	}
}
