/*
 * Moves this object toward a point where it can meet a ball that is moving horizontally. Each
 * frame, Update asks chkSubi3 for an intercept point, using the ball's flattened velocity and this
 * object's position. While step is 8, which Start sets, it then steps toward that point at speed.
 * When the ball is under half a second from the point, it draws one debug ray at the ball's
 * predicted height.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.geom;

//Cai

public class Cai : MonoBehaviour {
	
	public Vector3 tarPos;
	public int step;
	public Transform myBall;
	
	public float speed = 20f;

	bool motionChk = true;
	
	private void Start() {
		step = 8;
	}
	
	/// <summary>
	/// Gives the projectile height half a second ahead as y + vy*t - 4.9*t*t; y 1 and vy 3 give 1 +
	/// 1.5 - 1.225 = 1.275.
	/// </summary>
	float getAfterHight(Transform _ball) {
		float predictTime = 0.5f;
		
		Vector3 curPos = _ball.position;
		Vector3 chkVelocity = _ball.rigidbody.velocity;
		
		float val1 = chkVelocity.y*predictTime;
		float val2 = 0.5f * 9.8f *predictTime * predictTime;

		float finalY = curPos.y + (val1-val2);
		return finalY;
	}
	
	private void Update () {
		tarPos = chkSubi3(myBall, transform.position, speed);

		
		Vector3 chkVelocity = myBall.rigidbody.velocity;
		chkVelocity.y = 0;
		
		float predictTime = Vector3.Distance(myBall.position, tarPos)/chkVelocity.magnitude;

		// Because motionChk is cleared here, the height ray is drawn only once per component
		// lifetime.
		if(motionChk) {
			if (predictTime < 0.5f) {
				motionChk = false;
				
				float afterHight = getAfterHight(myBall);
				Vector3 afterHightV3 = new Vector3(0f, afterHight, transform.position.z);
				Debug.DrawRay(afterHightV3, Vector3.back, Color.green, 10f);
			}
		}
		
		if(step == 8) {
			Vector3 dVector = tarPos - this.transform.position;
			dVector.Normalize();
			this.transform.position += dVector*speed*Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Solves for the distance s along the ball's path at which ball and chaser arrive together:
	/// s²(V2²/v² - 1) + 2·d·s - (h² + d²) = 0. Here h is the chaser's distance from the path and d
	/// is the distance from the ball to the path's nearest point. With v 10, V2 20, h 3 and d 4
	/// this gives 3s² + 8s - 25 = 0, so s ≈ 1.85.
	/// </summary>
	public Vector3 chkSubi3(Transform _myBall, Vector3 suPos, float V2) {
		Vector3 chkVelocity = myBall.rigidbody.velocity;
		chkVelocity.y = 0;

		Vector3 moveDirection = chkVelocity;
		moveDirection.y = 0;
		moveDirection.Normalize();
		
		Vector3 AP = _myBall.position;
		Vector3 bubPoint = getBubPoint2(AP, moveDirection, suPos);
		float chkDis = chkDistance(moveDirection, AP, suPos);
		float disAP_BP = Vector3.Distance(AP, bubPoint);

		float cValX = Mathf.Pow(V2,2f)/Mathf.Pow(chkVelocity.magnitude, 2f) -1;
		float cValY = 2*disAP_BP;
		float cValZ = (-1)*(Mathf.Pow(chkDis, 2f) + Mathf.Pow(disAP_BP, 2f));
		
		float finalFindTime = Mathf.Sqrt(Mathf.Pow(cValY, 2f) - 4*cValX*cValZ);
		float time1 = ((-1)*cValY + finalFindTime)/(2*cValX);
		float time2 = ((-1)*cValY - finalFindTime)/(2*cValX);
		
		// The first positive root wins. A negative discriminant makes both roots NaN, both tests
		// fail, and the nearest point on the path is returned.
		if(time1 > 0) {
			Vector3 retVector3=AP + moveDirection*time1;
			return retVector3;
		}else if(time2 > 0) {
			Vector3 retVector3=AP + moveDirection*time2;
			return retVector3;
		}
		
		return bubPoint;
	}
	
	private Vector3 getBubPoint2(Vector3 AP, Vector3 dir, Vector3 CP){
		float val2 = Vector3.Dot(CP-AP, dir) / dir.magnitude;

		Vector3 moveVec = AP + dir*val2;

		return moveVec;
	}

	private Vector3 getBubPoint(Vector3 AP, Vector3 BP, Vector3 CP) {
		Vector3 moveDirection = BP-AP;
		Vector3 moveDirection3 = moveDirection;
		moveDirection3.Normalize();
		
		float val2 = Vector3.Dot(CP-AP, moveDirection3) / moveDirection3.magnitude;
		
		Vector3 moveVec = AP + moveDirection3*val2;
		
		return moveVec;

	}
	
	float chkDistance(Vector3 direction, Vector3 startingPoint, Vector3 point) {
		Ray ray = new Ray(startingPoint, direction);
		float chkVal = Vector3.Cross(ray.direction, point - ray.origin).magnitude;

		return chkVal;
	}
}
