/*
 * Screen-space swipe hit test. getSize measures, in pixels, how wide a world offset looks at a
 * fixed point in the field and stores it as wid. It must run before chkHit, which divides by wid.
 * Given swipe start AA, swipe end BB and ball DD, chkHit records speed, direction, accuracy and
 * angle. It returns a hit if the swipe ends within wid of the ball. It also returns a hit if the
 * ball's perpendicular foot on the swipe line lies ahead of AA, within the swipe length, and less
 * than wid away.
 */
using UnityEngine;

public class Ccolusion {
	public float wid;
	public float ballDis;
	public float speed;
	public Vector3 mDir;
	public int hitType;
	public float accuracy;
	public float mAng;
	public float dpi=0f;
	
	public Ccolusion(){
	
	}
	
	public void getSize( float _dpi ){
		dpi = _dpi;
		// Example: upAttack 4 gives an offset of 0.4 + 4/20 = 0.6 world units.
		float addWid = 0.4f + CgameData.instance.upAttack / 20f;
		Vector3 backPos = new Vector3(0f, 3.2f,45f);
		
		Vector3 backWorldPos = Camera.main.WorldToScreenPoint( backPos );
		backPos.x += addWid;
		
		Vector3 backWorldPos2 = Camera.main.WorldToScreenPoint( backPos );
		
		// Zeroing depth makes the measured distance a purely 2D pixel width.
		backWorldPos.z = backWorldPos2.z = 0f;
		float dis = Vector3.Distance( backWorldPos, backWorldPos2);
		wid = dis;
	}
	
	public float calAng(  Vector3 AA, Vector3 BB, Vector3 DD){
		Vector2 p1 = new Vector2( BB.x, BB.y ) - new Vector2( AA.x, AA.y);
		Vector2 p2 = new Vector2( DD.x, DD.y ) - new Vector2( AA.x, AA.y );
				
		// Vector2.Angle is unsigned (0 to 180), so this difference ignores whether a point lies
		// above or below the horizontal.
		float ang = Vector2.Angle( p2, Vector2.right) - Vector2.Angle( p1, Vector2.right);
		return ang;
	}
	
	public bool chkHit( Vector3 AA, Vector3 BB, Vector3 CC, Vector3 DD ){
		float moveDis = Vector3.Distance(AA, BB);
		float myDis = Vector3.Distance( BB, DD ) ;
			
		// Without a dpi value, speed is normalised by the measured width instead: moveDis / wid /
		// 3.
		if( dpi == 0f){
			speed = moveDis / wid / 3f;
		}else{
			speed = moveDis / dpi;
		}
		
		mDir = BB - AA;
		
		Vector3 bubPoint = getBubPoint(AA,BB,DD);
		float midDis = Vector3.Distance( DD, bubPoint);
		
		// 0 means the swipe line passes through the ball centre; 1 means it passes one wid away.
		accuracy = midDis / wid;
		
		mAng = calAng(AA,BB,DD);
		
		if( myDis< wid){
			return true;
		}
		float bubBalDis = Vector3.Distance(AA,bubPoint);
		// A positive dot product means the foot point lies forward of AA along the swipe, not
		// behind it.
		float bub = Vector3.Dot(BB - AA, bubPoint - AA );
		if( bub > 0f &&
		    bubBalDis < moveDis && 
		    midDis < wid
		    ){
			return true;
		}else{
			return false;
		}
				
	}
	
	void drawLint(Vector3 AP, Vector3 BP, Color co ){
		Vector3 DD = BP - AP;
		Debug.DrawRay(AP, DD,co);
	}
	
	/// <summary>
	/// Returns the perpendicular foot of CP on the line through AP and BP; if AP equals BP, the
	/// normalised direction is zero and AP is returned.
	/// </summary>
	Vector3 getBubPoint(Vector3 AP, Vector3 BP, Vector3 CP){
		Vector3 uv = BP - AP;
		Vector3 lineDir = uv;
		lineDir.Normalize();
		float vec =  Vector3.Dot(CP-AP, lineDir );
		Vector3 target = AP + lineDir * vec;  
		return target;
	}
	void drawBub(Vector3 AP, Vector3 BP, Vector3 CP){
	}
	
	float getDis(Vector3 AP, Vector3 BP, Vector3 CP){
		Vector3 tmpDir = BP - AP;
		float disX = chkDistance(tmpDir, AP, CP);
		return disX;
	}
	float chkDistance(Vector3 direction, Vector3 startingPoint, Vector3 point){
		Ray ray = new Ray(startingPoint, direction);
		// With the ray's unit direction, the cross product's magnitude equals the perpendicular
		// distance from point to line.
		float distance = Vector3.Cross(ray.direction, point - ray.origin).magnitude;
		return distance;
	}
}
