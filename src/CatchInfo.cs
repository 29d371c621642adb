/*
 * Public-field record bundling an int, Csubi, position, bool flag and Cplayer.
 */
using UnityEngine;


public class CatchInfo {

	public int tBase;
	public Csubi tSubi;
	public Vector3 tPos;
	public bool res;
	public Cplayer targetMan;
	
}
