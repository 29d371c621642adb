/*
 * Applies one of three texture tiers to locker, door and room materials, chosen from CgameData's
 * current league at Start.
 */
using UnityEngine;

public class Clocker : MonoBehaviour {

	public Transform inLocker;
	public Transform door;
	public Transform room;

	public Texture[] locker_Texture;
	public Texture[] door_Texture;
	public Texture[] room_Texture;
	 
	
	void Start () {
		CgameData gameData=CgameData.instance;

		changeLocker(gameData.curLeague);
	}

	public void changeLocker(int num)
	{
		// League 0 gives tier 0, leagues 1 to 3 give tier 1, and anything else gives tier 2.
		int lockerNum=0;
		if(num==0)
		{
			lockerNum=0;
		}
		else if(num>0 && num<4)
		{
			lockerNum=1;
		}
		else
		{
			lockerNum=2;
		}

		inLocker.renderer.sharedMaterial.mainTexture=locker_Texture[lockerNum];
		door.renderer.sharedMaterial.mainTexture=door_Texture[lockerNum];
		room.renderer.sharedMaterial.mainTexture=room_Texture[lockerNum];
	 }
}
