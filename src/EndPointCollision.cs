/*
 * Marks a level's end point as a trigger. A "Player" entering resets and shows a fill image, and
 * leaving hides and resets it. While the player stays during InGame with no stops left, the fill
 * grows over 2 seconds. When it is full, the vehicle snaps to this point, brakes, and gameplay UI
 * hides. After a chain of waits, the brake releases and level 7 either switches to the next car or
 * asks GameManager to check the level end. Other levels always check the level end, and this
 * object then deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EndPointCollision : MonoBehaviour {


	GameManager GM;
	UIManager UI_Manager;
	UIController UI_Controller;

	public GameObject parkingImage;
	bool isDone;
	float curr_time;
	int LastCamPos;
	int lstManNum;
	GameObject AnimatedCam;
	GameObject MAN;
	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		parkingImage = GM.parkingImage;
		UI_Manager = GameObject.Find ("UIManager").GetComponent<UIManager> ();
		UI_Controller = GameObject.Find ("UIController").GetComponent<UIController> ();
		AnimatedCam = GM.AnimatedCam;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider ColObj){
		
		if(ColObj.tag == "Player")
		{
			parkingImage.GetComponent<Image> ().fillAmount = 0f;
			parkingImage.SetActive (true);


		}
		
	}
	void OnTriggerStay(Collider ColObj){
		
		// isDone makes completion run once, and StopsCount <= 0 requires every stop to be served
		// first.
		if(ColObj.tag == "Player" && GM.gameState == GameManager.GameState.InGame && GM.StopsCount <= 0 && isDone == false)
		{

			print ("LEVELSUCESSSCHECKKK");

			if(curr_time <= 2)
			{
				curr_time +=  Time.deltaTime;
				// The fill tracks elapsed time over 2 seconds, e.g. 1 second inside gives 0.5.
				parkingImage.GetComponent<Image> ().fillAmount = curr_time / 2f;

			}
			else{

				LastCamPos = UI_Controller.CamPos;
				curr_time = 2f;
				parkingImage.GetComponent<Image> ().fillAmount = curr_time / 2f;
				parkingImage.SetActive (false);
				isDone = true;

				//--- finish level actions start..... 
				GM.Bus.transform.position = gameObject.transform.position;
				GM.Bus.transform.rotation = gameObject.transform.rotation;
				UI_Controller.CamPos = 0;
				UI_Manager.DisableGamePlayUI ();
				UI_Controller.isBrake (true);
				// Level 8 skips the animated camera.
				if(GM.CurrentLevelNum != 8)
					AnimatedCam.SetActive (true);


				StartCoroutine (StartAnimations ());


			}



		}
	}

	void OnTriggerExit(Collider colobj){
		if(colobj.tag == "Player")
		{
			curr_time = 0f;
			parkingImage.GetComponent<Image> ().fillAmount = 0f;
			parkingImage.SetActive (false);

		}
	}

	/// <summary>
	/// Spawns a named Resources prefab after the delay at the vehicle's second child, sets it
	/// walking, and destroys it 4 seconds later.
	/// </summary>
	IEnumerator MakeMan1(string manObject, float time)
	{
		yield return new WaitForSeconds(time);


		MAN = Instantiate (Resources.Load (manObject)) as GameObject;

		MAN.transform.position = GM.Bus.transform.GetChild (1).position;
		MAN.transform.rotation = GM.Bus.transform.GetChild (1).rotation;

		if(MAN.GetComponent<Rigidbody>().constraints !=  RigidbodyConstraints.FreezeRotation)
			MAN.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		MAN.GetComponent<Animator> ().SetFloat ("Speed", 1f);
		Destroy (MAN, 4f);
	}

	IEnumerator StartAnimations(){
		yield return new WaitForSeconds(4f);

		StartCoroutine (ChangeCam ());
	}

	/// <summary>
	/// Runs 5 seconds after completion (4 + 1), releases the brake, then acts a second later. In
	/// level 7 with carIndex starting at 0, it switches cars at 0 and at 1 and checks the level end
	/// at 2.
	/// </summary>
	IEnumerator ChangeCam(){
		yield return new WaitForSeconds (1f);
		UI_Controller.isBrake (false);
		yield return new WaitForSeconds (1f);
		UI_Controller.CamPos = 0;
		if(GM.CurrentLevelNum == 7)
		{
			if(GM.carIndex <= 1)
			{
				print ("Change Target Car");
				UI_Manager.EnableGamePlayUI ();
				GM.ChangeTargetCar ();
			}
			else{
				GM.CheckLevelEnd ();
			}

		}
		else
		{
			GM.CheckLevelEnd ();

		}

		gameObject.SetActive (false);
	}

	IEnumerator BrakeBus()
	{
		yield return new WaitForSeconds (0.2f);
		UI_Controller.isBrake (true);
	}
}
