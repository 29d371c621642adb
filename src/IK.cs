/*
 * Poses a humanoid Animator toward a target on every IK pass. With ikActive, OnAnimatorIK reads
 * tarPos from shared game data and derives goals for the body, right hand and feet. It eases the
 * helper transforms toward those goals and passes them to the Animator. The head looks at main's
 * bulletObj. With ikActive off, all weights drop to 0 and FixedUpdate copies the animated pose
 * back onto the helpers, so turning IK on again starts from the current body.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class IK : MonoBehaviour {
	/// <summary>
	/// Set in Start; OnAnimatorIK does nothing while it is null.
	/// </summary>
	protected Animator avatar;
	
	public bool ikActive = true;
	public Transform bodyObj = null;
	public Transform leftFootObj = null;
	public Transform rightFootObj = null;
	public Transform leftHandObj = null;
	public Transform rightHandObj = null;
	public Transform lookAtObj = null;
	public Transform leftFoot;
	public Transform rightFoot;

	public Transform myGlove;

	private CgameData gConfig;
	public Cmain main;


	/// <summary>
	/// Each weight runs from 0 to 1 and blends its IK goal over the animation; 1 lets the goal
	/// fully override.
	/// </summary>
	public float leftFootWeightPosition = 1;
	public float leftFootWeightRotation = 1;
	public float rightFootWeightPosition = 1;
	public float rightFootWeightRotation = 1;
	public float leftHandWeightPosition = 1;
	public float leftHandWeightRotation = 1;
	public float rightHandWeightPosition = 1;
	public float rightHandWeightRotation = 1;
	public float lookAtWeight = 1;

	// Use this for initialization
	void Start () {
		gConfig = CgameData.instance;
		// Set up the references
		avatar = GetComponent<Animator>();
		ikActive = true;
	}
	
	void OnGUI () {
	}

	// Callback for setting up animation IK (inverse kinematics)
	void OnAnimatorIK(int layerIndex) {
		if(avatar) {
			//if the IK is active, set the position and rotation directly to the goal. 
			if(ikActive) {
				avatar.SetIKPositionWeight(AvatarIKGoal.LeftFoot, leftFootWeightPosition);
				avatar.SetIKRotationWeight(AvatarIKGoal.LeftFoot, leftFootWeightRotation);
				avatar.SetIKPositionWeight(AvatarIKGoal.RightFoot, rightFootWeightPosition);
				avatar.SetIKRotationWeight(AvatarIKGoal.RightFoot, rightFootWeightRotation);
				avatar.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftHandWeightPosition);
				avatar.SetIKRotationWeight(AvatarIKGoal.LeftHand, leftHandWeightRotation);
				avatar.SetIKPositionWeight(AvatarIKGoal.RightHand, rightHandWeightPosition);
				avatar.SetIKRotationWeight(AvatarIKGoal.RightHand, rightHandWeightRotation);
				// Sets the overall look weight with body 0.3, head 0.6, eyes 1 and clamp 0.5.
				avatar.SetLookAtWeight(lookAtWeight, 0.3f, 0.6f, 1f, 0.5f);

				//calc the destination of body part.
				Vector3 tPos = gConfig.tarPos;
				Vector3 bPos = bodyObj.position;
				Vector3 hPos = rightHandObj.position;
				Vector3 rPos = rightFootObj.position;
				Vector3 lPos = leftFootObj.position;
				// Targets below this height tilt the body forward; targets above it raise the
				// body.
				float tY = 2.53f;//y start
				float bY = 18;//body Y rot

				// Target x is clamped to ±3.8. The body follows two thirds of a negative x but
				// only a third of a positive x, so target -3 gives body -2 and target 3 gives body
				// 1.
				tPos.x = Mathf.Clamp(tPos.x, -3.8f, 3.8f);
				if (tPos.x < 0) {
					bPos.x = tPos.x / 1.5f;
				} else {
					bPos.x = tPos.x / 3.0f;
				}
				// Each foot stays at least 0.9 from centre and moves out to 1.2 times body x only
				// when the body passes that side. Body -2 puts the right foot at -2.4 and the left
				// foot at 0.9.
				if (bPos.x < -0.9f) {
					rPos.x = bPos.x * 1.2f;
				} else {
					rPos.x = -0.9f;
				}
				if (bPos.x > 0.9f) {
					lPos.x = bPos.x * 1.2f;
				} else {
					lPos.x = 0.9f;
				}
				// A target 0.5 below tY tilts the body to 18 + 15 = 33 degrees. Above tY the body
				// rises by half the excess, capped at 6.04, so target 4.53 lifts the body to
				// 2.619.
				if (tPos.y < tY) {
					bY = 18 + (tY - tPos.y)*30;
					bPos.y =  1.619f;
				} else {
					if(tPos.y<6.04f) {//max height
						bPos.y = 1.619f + (tPos.y - tY)/2.0f;
						hPos.y = 1.3f + (tPos.y - tY)/2.0f;
					} else {
						bPos.y = 1.619f + (6.04f - tY)/2.0f;
					}
				}
				// The right hand always ends 0.7 to the left of and 0.5 below the body goal.
				hPos.x = bPos.x - 0.7f;
				hPos.y = bPos.y - 0.5f;

				//interpolate the body
				Quaternion tRot = Quaternion.Euler(new Vector3(bY, 180f, tPos.x*10));
				// Each frame closes 5 × deltaTime of the gap, about 8% at 60 fps, so the helpers
				// converge smoothly instead of snapping.
				float ease = Time.deltaTime*5;
				bodyObj.position = Vector3.Lerp(bodyObj.position, bPos, ease);
				bodyObj.rotation = Quaternion.Lerp(bodyObj.rotation, tRot, ease);
				leftHandObj.position = Vector3.Lerp(leftHandObj.position, tPos, ease);
				rightHandObj.position = Vector3.Lerp(rightHandObj.position, hPos, ease);
				rightFootObj.position = Vector3.Lerp(rightFootObj.position, rPos, ease);
				leftFootObj.position = Vector3.Lerp(leftFootObj.position, lPos, ease);

				//apply it
				avatar.bodyPosition = bodyObj.position;
				avatar.bodyRotation = bodyObj.rotation;
				avatar.SetIKPosition(AvatarIKGoal.LeftFoot, leftFootObj.position);
				avatar.SetIKPosition(AvatarIKGoal.RightFoot, rightFootObj.position);
				avatar.SetIKPosition(AvatarIKGoal.LeftHand, leftHandObj.position);
				avatar.SetIKRotation(AvatarIKGoal.LeftHand, leftHandObj.rotation);
				avatar.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
				avatar.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);

				avatar.SetIKPosition (AvatarIKGoal.RightFoot,rPos );
				avatar.SetIKPosition (AvatarIKGoal.LeftFoot,lPos );

				// The head follows main's bulletObj while it exists and otherwise falls back to a
				// fixed point.
				if (main.bulletObj != null) {
					avatar.SetLookAtPosition (main.bulletObj.position);
				} else {
					avatar.SetLookAtPosition (new Vector3(0,2.3f,0));
				}
			} else {
				//if the IK is not active, set the position and rotation of the hand and body objects to the current state
				avatar.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 0);
				avatar.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 0);
				avatar.SetIKPositionWeight(AvatarIKGoal.RightFoot, 0);
				avatar.SetIKRotationWeight(AvatarIKGoal.RightFoot, 0);
				avatar.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
				avatar.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
				avatar.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
				avatar.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
				avatar.SetLookAtWeight(0);
			}
		}
	}    

	void FixedUpdate()  {
		// Runs only while IK is off; each helper is optional and is skipped when null.
		if(avatar && !ikActive) {
			if(bodyObj != null) {
				bodyObj.position = avatar.bodyPosition;
				bodyObj.rotation = avatar.bodyRotation;
			}
			if(leftFootObj != null) {
				leftFootObj.position = avatar.GetIKPosition(AvatarIKGoal.LeftFoot);
				leftFootObj.rotation = avatar.GetIKRotation(AvatarIKGoal.LeftFoot);
			}
			if(rightFootObj != null) {
				rightFootObj.position = avatar.GetIKPosition(AvatarIKGoal.RightFoot);
				rightFootObj.rotation = avatar.GetIKRotation(AvatarIKGoal.RightFoot);
			}
			if(leftHandObj != null) {
				leftHandObj.position = avatar.GetIKPosition(AvatarIKGoal.LeftHand);
				leftHandObj.rotation = avatar.GetIKRotation(AvatarIKGoal.LeftHand);
			}
			if(rightHandObj != null) {
				rightHandObj.position = avatar.GetIKPosition(AvatarIKGoal.RightHand);
				rightHandObj.rotation = avatar.GetIKRotation(AvatarIKGoal.RightHand);
			}
			if(lookAtObj != null) {
				// Places the look target 1 unit ahead of and 0.5 above the body, in the body's own
				// frame.
				lookAtObj.position = avatar.bodyPosition + (avatar.bodyRotation * new Vector3(0, 0.5f, 1));
			}
		}        
	}
}
