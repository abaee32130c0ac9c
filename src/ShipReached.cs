/*
 * Trigger on the goal. isDone lets only the first collider named Boat call BoatReached.
 * OnCameraAnimationComplete forwards to ShowLevelSuccess.
 */
using UnityEngine;

public class ShipReached : MonoBehaviour {

	bool isDone;
	ShipGameManager GM;
	void Start ()
	{
		GM = GameObject.Find ("GameManager").GetComponent<ShipGameManager> ();
	}
	
	void Update ()
	{
	
	}
	void OnTriggerEnter(Collider colObj){
		if ((colObj.name == "Boat") && !isDone) {
			isDone = true;
			print ("Boat Reached");
			GM.BoatReached ();
		}
	}
	public void OnCameraAnimationComplete(){
		GM.ShowLevelSuccess ();
	}
}
