/*
 * Handles bus collisions. Hitting a TrafficCar or DamageObject passes GameManager.ShowTrafficText
 * 0.01 times the impact speed (a speed of 20 gives 0.2), and touching waterPlane during play fails
 * the level.
 */
using UnityEngine;

public class TrafficCollision : MonoBehaviour {

	bool isTextActive;

	GameManager GM;
	float carHealth,damageConstant;
	// Use this for initialization
	void Start () {
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		damageConstant = 0.01f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag == "TrafficCar" || col.gameObject.tag == "DamageObject")
		{
			print ("Traffic Collision");

			if(!isTextActive)
			{
				GM.ShowTrafficText(damageConstant* col.relativeVelocity.magnitude);
				print(damageConstant* col.relativeVelocity.magnitude);
			}
		}
		else if(col.gameObject.name=="waterPlane" && GM.gameState == GameManager.GameState.InGame){
			print("CALL UNITY");
			// Making the plane a trigger stops it from holding the bus up.
			col.gameObject.GetComponent<BoxCollider> ().isTrigger = true;
			GM.gameoverTextGM = "Bus Crashed";
			GM.LevelFailed ();
		}


		
	}
}
