/*
 * Moves a crane from held keys or from on-screen buttons. Each FixedUpdate step can rotate the arm
 * 0.5 degrees about its up axis, slide the base and both stop colliders 0.3 units along world z,
 * or move the claw 0.15 units. Each move happens only while its flag or key is held and its limit
 * allows it. The button methods only set or clear the flags read here. The claw's collision script
 * clears canMoveLeft/canMoveRight when the arm hits a stop, and turning the other way sets that
 * flag again.
 */
using UnityEngine;

public class CraneMovement : MonoBehaviour {

	public GameObject CraneParent,LongArm,Clawobject,RightCollider,LeftCollider,moveRightButtn,moveLeftButtn,turnRightBtn,turnLeftBtn,ClawupBtn,clawDownbtn;
	[HideInInspector]public bool moveRight,moveLeft,turnRight,turnLeft,clawup,clawdown;

	public bool canMoveRight = true;
	public bool canMoveLeft = true;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// The step sizes apply per physics tick rather than per rendered frame.
	/// </summary>
	void FixedUpdate () {

		if(Input.GetKey(KeyCode.A) || turnLeft){
			canMoveRight = true;
			turnRightBtn.SetActive (true);
			if (canMoveLeft == true) {
				
				LongArm.transform.Rotate (LongArm.transform.up, -0.5f, Space.World);

			}
		}

		if(Input.GetKey(KeyCode.D) || turnRight){
			canMoveLeft = true;
			turnLeftBtn.SetActive (true);
			if (canMoveRight == true) {
				LongArm.transform.Rotate (LongArm.transform.up, 0.5f, Space.World);

			}
		}

		if(Input.GetKey(KeyCode.I) || moveRight){
			moveLeftButtn.SetActive (true);
			// Base travel is bounded to local z between 70 and 130; at a bound that direction's
			// flag and button are cleared, while moving the other way shows the button again.
			if (CraneParent.transform.localPosition.z < 130f) {
					CraneParent.transform.Translate (new Vector3 (0f, 0f, 0.3f), Space.World);
					// The stop colliders get the same offset as the base, so the turn limits keep
					// their position relative to the crane.
					RightCollider.transform.Translate (new Vector3 (0f, 0f, 0.3f), Space.World);
					LeftCollider.transform.Translate (new Vector3 (0f, 0f, 0.3f), Space.World);
			} else {
				moveRight = false;
				moveRightButtn.SetActive (false); //hides the button after it has reached the destination..
			}
		}

		if(Input.GetKey(KeyCode.Y) || moveLeft){
			moveRightButtn.SetActive (true);
			if (CraneParent.transform.localPosition.z > 70f)
			{

					CraneParent.transform.Translate (new Vector3 (0f, 0f, -0.3f), Space.World);
					RightCollider.transform.Translate (new Vector3 (0f, 0f, -0.3f), Space.World);
					LeftCollider.transform.Translate (new Vector3 (0f, 0f, -0.3f), Space.World);
			} else {
				moveLeft = false; //hides the button after it has reached the destination..
				moveLeftButtn.SetActive (false);
			}
		}

		if(Input.GetKey(KeyCode.W) || clawup){
			clawDownbtn.SetActive (true);
			// The claw moves between two local y bounds; reaching either one hides that
			// direction's button and clears its flag, and moving the opposite way shows it again.
			if(Clawobject.transform.localPosition.y < 0.01227645f)
			{
					Clawobject.transform.Translate (new Vector3 (0f, 0f, 0.15f), Space.World);
			}
			else{
				ClawupBtn.SetActive (false);
				clawup = false;
			}
		}

		if(Input.GetKey(KeyCode.S) || clawdown){
			ClawupBtn.SetActive (true);

			if(Clawobject.transform.localPosition.y > -0.03004426f)
			{

					Clawobject.transform.Translate (new Vector3 (0f, 0f, -0.15f), Space.World);
			}
			else{
				clawDownbtn.SetActive (false);
				clawdown = false;
			}
		}
	}

	#region ButtonFunctions
	/// <summary>
	/// Each pair of methods sets and clears one flag that FixedUpdate polls, so the action repeats
	/// every tick between the two calls.
	/// </summary>
	public void MoveRight(){
		moveRight = true;
	}

	public void MoveLeft(){
		moveLeft = true;
	}

	public void TurnRight(){
		turnRight = true;
	}

	public void TurnLeft(){
		turnLeft = true;
	}

	public void Clawup(){
		clawup = true;
	}

	public void Clawdown(){
		clawdown = true;
	}

	public void StopMoveRight(){
		moveRight = false;
	}

	public void StopMoveLeft(){
		moveLeft = false;
	}

	public void StopTurnRight(){
		turnRight = false;
	}

	public void StopTurnLeft(){
		turnLeft = false;
	}

	public void StopClawup(){
		clawup = false;
	}

	public void StopClawDown(){
		clawdown = false;
	}

	#endregion
}
