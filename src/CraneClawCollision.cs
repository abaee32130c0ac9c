/*
 * Drives a two-container loading sequence from the claw's physics contacts. Hitting the "Right" or
 * "Left" stop blocks further turning that way on the owning CraneMovement. Touching a "Container"
 * while empty attaches it to the claw, and touching "ContainerPositionObj" while loaded drops it
 * at a fixed world spot. The first drop uses one spot; any later drop uses a second spot, clears
 * every crane input flag and starts the success coroutine.
 */
using UnityEngine;
using System.Collections;

public class CraneClawCollision : MonoBehaviour {

	CraneMovement Parent;

	bool isLoaded;
	int count = 0;
	GameObject container; // single variable to store single container objecxt when loaded onn the crane..

	// Use this for initialization
	void Start () {
		// The CraneMovement must sit two levels up the hierarchy, or this lookup throws.
		Parent = gameObject.transform.parent.parent.GetComponent <CraneMovement> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision ColObj){
		print (ColObj.gameObject.name);

		if (ColObj.gameObject.name == "Right") {
			Parent.canMoveRight = false;
			Parent.canMoveLeft = true;
			Parent.turnRightBtn.SetActive (false);
			Parent.turnRight = false;
		}

		if (ColObj.gameObject.name == "Left") {
			Parent.canMoveLeft = false;
			Parent.canMoveRight = true;
			Parent.turnLeftBtn.SetActive (false);
			Parent.turnLeft = false;
		}

		// isLoaded stops a second container from being grabbed while one is held, and count counts
		// grabs, so count == 1 at a drop means the first delivery.
		if (ColObj.gameObject.name == "Container" && isLoaded == false) {
			
			isLoaded = true;
			count++;
			container = ColObj.gameObject;
			ColObj.transform.parent = this.gameObject.transform;
			ColObj.transform.localPosition = new Vector3 (0f, 0f, -92.7f);
			container.transform.localEulerAngles = new Vector3(0f, 0f, -90f);

		}

		if (ColObj.gameObject.name == "ContainerPositionObj" && isLoaded) {
			
			container.transform.parent = null;
			if (count == 1) {
				container.transform.position = new Vector3(-1873.5f, 5.1f, 22.4f);
				container.transform.eulerAngles = new Vector3 (-90f, -89.1601f, 0f);
			}
			else{
				container.transform.position = new Vector3(-1881.64f, 5.1f, 22.4f);
				container.transform.eulerAngles = new Vector3 (-90f, -89.1601f, 0f);
				Parent.moveRight = false;
				Parent.moveLeft = false;
				Parent.turnLeft = false;
				Parent.turnRight = false;
				Parent.clawup = false;
				Parent.clawdown = false;
				StartCoroutine (CallLevelSuccess ());
			}
			isLoaded = false;
		}
	}

	/// <summary>
	/// Raises the saved unlock to at least 6, then waits 2 seconds before showing the success
	/// screen.
	/// </summary>
	IEnumerator CallLevelSuccess(){
		if (PlayerPrefs.GetInt ("UnlockedLevel") < 6) {
			PlayerPrefs.SetInt ("UnlockedLevel", 6);
		}
		yield return new WaitForSeconds (2f);
		GameObject.Find ("GameManager").GetComponent<ShipGameManager> ().ShowLevelSuccess();

	}

}
