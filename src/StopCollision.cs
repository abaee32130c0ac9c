/*
 * Turns this object into a bus stop that the player must stay inside for just over a second, with
 * the fill of parkingImage showing progress. When that completes, it snaps the bus to this
 * object's pose, brakes it and hides the gameplay UI. After a one-second message it plays the
 * passenger scene: on pickup levels it drives the animators in its children, otherwise it spawns
 * man prefabs at a bus door and moves the side camera to the "Campos" child. ChangeCam then
 * restores the bus heading, UI, camera index and sound, and deactivates this object. GameManager,
 * UIManager and UIController are looked up by name in Start and shared with those scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StopCollision : MonoBehaviour {
	/// <summary>
	/// Set once the stop completes. Both trigger handlers ignore the player after that, so each
	/// stop runs only once.
	/// </summary>
	public bool isDone;
	GameManager GM;
	/// <summary>
	/// isRight picks the bus door where spawned men appear: bus child 1 when true, child 2 when
	/// false.
	/// </summary>
	bool CanMove , MoveManOut1, MoveManOut2, isRight;
	UIManager UI_Manager;
	UIController UI_Controller;
	GameObject SideCam;

	GameObject MainCamera;
	bool CanLookat;
	public bool isOnRight;

	/// <summary>
	/// Holds the UIController.CamPos value saved at completion, so ChangeCam can restore it after
	/// the view is forced to 0.
	/// </summary>
	int LastCamPos;
	public GameObject parkingImage;          
	float curr_time ;

	Quaternion originalBusRotation;
	GameObject AnimatedCam;

	bool canMoveFruitMan;
	GameObject MAN;
	Vector3 FruitManPos;
	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager>();
		UI_Manager = GameObject.Find ("UIManager").GetComponent<UIManager> ();
		UI_Controller = GameObject.Find ("UIController").GetComponent<UIController> ();
		SideCam = GM.SideCam;
		parkingImage = GM.parkingImage;
		AnimatedCam = GM.AnimatedCam;
	}
	
	// Update is called once per frame
	void Update () {
		// On levels 1 to 3 the bus's FruitMan child walks forward 0.04 local units per frame while
		// the stop plays.
		if (canMoveFruitMan) {
			GM.Bus.transform.FindChild("FruitMan").transform.Translate(0, 0,0.04f, Space.Self);
		}

		if(CanMove)
		{
			foreach(Transform child in transform)
			{
			}
		}

		if(CanLookat && SideCam)
		{
			SideCam.transform.LookAt(MAN.transform.position);
		}
	}

	void PlayStudentAnimation()
	{
		if(GM.PickupLevel)
		{
			Animator[] animators = gameObject.GetComponentsInChildren<Animator>();
			foreach (Animator animator in animators) {
					
					animator.SetFloat("Speed",0.6f);
			}
			foreach(Transform child in transform)
			{
				if(child.name == "Campos")
				{

					SideCam.transform.position = child.transform.position;
					SideCam.transform.rotation = child.transform.rotation; 
					SideCam.GetComponent<Camera>().depth = 1;
					UI_Controller.isBrake(true);
					GM.Bus.GetComponent<Rigidbody>().velocity = Vector3.zero;
					StartCoroutine("ChangeCam");
				}
			}
			CanMove = true;
		}
		else
		{
		
			if(gameObject.tag=="StopPoint"){
				print ("STOP POINTTTT");
				MakeMan1 ();
				// A regular stop spawns a second man 1.7 s after the first, while a home point
				// spawns only one.
				Invoke ("MakeMan1", 1.7f);
			}
			else{
				print ("HOME POINTTTT");
				MakeMan1 ();
			}
			
			foreach(Transform child in transform)
			{
				if(child.name == "Campos")
				{
					
					SideCam.transform.position = child.transform.position;
					SideCam.transform.rotation = child.transform.rotation;
					SideCam.GetComponent<Camera>().depth = 1;
					UI_Manager.DisableGamePlayUI();
					UI_Controller.isBrake(true);
					GM.Bus.GetComponent<Rigidbody>().velocity = Vector3.zero;
					StartCoroutine("ChangeCam");
				}
			}
		}
		// Hides this stop's marker and reports the completed stop to GameManager.
		gameObject.GetComponent<Renderer>().enabled = false;
		GM.StopDone ();
	}

	void MakeMan1 ()
	{
		// Integer Random.Range excludes its upper bound, so i is 1, 2 or 3 and one of "Man1" to
		// "Man3" is loaded from Resources.
		int i = Random.Range (1,4);

		MAN = Instantiate(Resources.Load("Man"+i)) as GameObject;
		if (isRight) {
			MAN.transform.position = GM.Bus.transform.GetChild (1).position;
			MAN.transform.rotation = GM.Bus.transform.GetChild (1).rotation;
		} else {
			MAN.transform.position = GM.Bus.transform.GetChild (2).position;
			MAN.transform.rotation = GM.Bus.transform.GetChild (2).rotation;
		}

		if (MAN.GetComponent<Rigidbody> ().constraints != RigidbodyConstraints.FreezeRotation) {
			MAN.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
		}

		MAN.GetComponent<Animator>().SetFloat("Speed",0.5f);

		MoveManOut1 = true;
		// Each spawned man is destroyed four seconds after it appears.
		Destroy(MAN,4f);
	}

	void OnTriggerEnter(Collider ColObj)          
	{
		if( ColObj.tag == "Player" && isDone == false)            
		{
			curr_time = 0;
			parkingImage.GetComponent<Image>().fillAmount = 0;
			parkingImage.SetActive (true);
		}
	}


	void OnTriggerStay(Collider ColObj)          
	{
		if( ColObj.tag == "Player" && isDone == false)            
		{
			print("STOP DONE");

			// Compares the direction from the player to the stop with the stop's forward. Below
			// 90° isOnRight is kept as the door side, and above 90° (the bus facing the other way)
			// it is flipped. At exactly 90° isRight is left unchanged.
			Vector3 dir = transform.position - ColObj.transform.position;
			Vector3 forward = transform.forward;
			float angle = Vector3.Angle(dir,forward);
			if(angle<90){
				if(isOnRight){
					isRight=true;
				}
				else{
					isRight = false;
				}

			}
			else if(angle>90){
				if(isOnRight){
					isRight=false;
				}
				else{
					isRight=true;
				}

			}
			// Adds Time.deltaTime on each stay callback, so the fill rises from 0 to 1 over about
			// a second; for example, after 0.5 s the fill is 0.5.
			if(curr_time<= 1)       
			{
				curr_time += Time.deltaTime;       
				parkingImage.GetComponent<Image>().fillAmount = curr_time/1f;       
			}
			else        
			{
				LastCamPos = UI_Controller.CamPos;
				curr_time = 1;
				parkingImage.GetComponent<Image>().fillAmount = curr_time/1f;       
				parkingImage.SetActive(false);
				isDone = true;
				print("STOPPED "+GM.Bus.transform.position);
				
				// Stores the rotation before the snap so ChangeCam can return the bus to its
				// heading. The position is not restored.
				originalBusRotation = GM.Bus.transform.rotation;
				GM.Bus.transform.position = gameObject.transform.position;
				GM.Bus.transform.rotation = gameObject.transform.rotation;
				// BrakeBus brakes again and zeroes the velocity 0.2 s later, after the snap.
				StartCoroutine("BrakeBus");
				UI_Controller.CamPos = 0;
				UI_Manager.DisableGamePlayUI();

				AnimatedCam.SetActive(true);

				if(GM.CurrentLevelNum == 1 || GM.CurrentLevelNum == 2 || GM.CurrentLevelNum == 3)
				{
					canMoveFruitMan = true;
					FruitManPos = GM.Bus.transform.FindChild("FruitMan").transform.localPosition;
					GM.Bus.transform.FindChild("FruitMan").gameObject.SetActive(true);
				}
				GM.StopReverseSound();

				StartCoroutine("StartAnimations");
			
			}
		}
	}

	/// <summary>
	/// The timeline from here is 1 s of text, then PlayStudentAnimation, then ChangeCam's 2.5 s and
	/// 0.5 s waits.
	/// </summary>
	IEnumerator StartAnimations()         
	{
		UI_Manager.TextforStops.GetComponent<Text>().text = "Nice Job!!!";
		UI_Manager.TextforStops.SetActive(true);
		yield return new WaitForSeconds(1);
		PlayStudentAnimation();
	}

	IEnumerator StartPoliceAnimation()         
	{
		yield return new WaitForSeconds(1f);
	}

	IEnumerator ChangeCam()         
	{
		// Releases the brake after 2.5 s, restores the UI, camera and bus heading 0.5 s later,
		// then deactivates this stop.
		yield return new WaitForSeconds(2.5f);
		CanLookat = false;
		UI_Controller.isBrake(false);
		yield return new WaitForSeconds(0.5f);
		UI_Manager.TextforStops.SetActive(false);
		UI_Manager.EnableGamePlayUI();
		GM.Bus.transform.rotation = originalBusRotation;
		AnimatedCam.SetActive(false);

		if(GM.CurrentLevelNum == 1 || GM.CurrentLevelNum == 2 || GM.CurrentLevelNum == 3)
		{
			GM.Bus.transform.FindChild("FruitMan").gameObject.SetActive(false);
			GM.Bus.transform.FindChild("FruitMan").transform.localPosition = FruitManPos;
			canMoveFruitMan = false;
		}
		GM.PlayReverseSound();
		
		UI_Controller.CamPos = LastCamPos;
		gameObject.SetActive(false);
	}

	IEnumerator BrakeBus()         
	{
		yield return new WaitForSeconds(0.2f);
		UI_Controller.isBrake(true);
		GM.Bus.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

}
