/*
 * Sets up the opening animation of this object's direct children based on
 * GameManager.CurrentLevelNum. On level 2 the child named Police runs at Speed 3. After two
 * seconds it stops and draws its gun, and the Thief turns to a yaw of -90 with its hands up. On
 * levels 3, 4, 6 and 7 the Police, Thief and Gangster children get Speed 1. Other levels leave the
 * animators as they are.
 */
using UnityEngine;
using System.Collections;

public class StartAnimationScript : MonoBehaviour {

	GameManager GM;
	GameObject Thief;
	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		if (GM.CurrentLevelNum == 2) {
			foreach (Transform child in transform) {
				if (child.gameObject.name == "Police") {
					child.gameObject.GetComponent<Animator> ().SetFloat ("Speed", 3);
					StartCoroutine (StopPoliceMan (child.gameObject));
						
				}
				if (child.gameObject.name == "Thief") {
					// Thief is only assigned in this loop. The two-second wait in StopPoliceMan
					// lets the loop finish first, so the order of the children does not matter.
					Thief = child.gameObject;
				}
			}
		} else if (GM.CurrentLevelNum == 3 || GM.CurrentLevelNum == 4 || GM.CurrentLevelNum == 6|| GM.CurrentLevelNum == 7) {
			
			foreach (Transform child in transform) {
				if (child.gameObject.name == "Police" || child.gameObject.name == "Thief" ||child.gameObject.name == "Gangster") {
					child.gameObject.GetComponent<Animator> ().SetFloat ("Speed", 1);
									
				}
			}
		}
	}
	IEnumerator StopPoliceMan(GameObject policeman){
		yield return new WaitForSeconds (2f);
		policeman.GetComponent<Animator> ().SetFloat ("Speed", 0);
		policeman.GetComponent<Animator> ().SetBool ("GunDraw", true);
		Thief.transform.eulerAngles = new Vector3 (Thief.transform.eulerAngles.x, -90, Thief.transform.eulerAngles.z);
		Thief.GetComponent<Animator> ().SetBool ("handsup", true);

	}
	// Update is called once per frame
	void Update () {
	
	}
}
