/*
 * Sets up and runs a driving level. Awake reads the level and vehicle numbers from PlayerPrefs,
 * picks the vehicle and level object, fades background sound and sets objective text. It then
 * scans the level's children for the start point, end points, a timer and "Stop" objects. StopDone
 * counts stops down and opens the end point at zero. EndPointCollision then calls CheckLevelEnd,
 * or ChangeTargetCar in level 7. Damage reported through ShowTrafficText can fail the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {


#region GAMESTATE
	/// <summary>
	/// EndPointCollision only counts parking progress in InGame.
	/// </summary>
	public enum GameState
	{
		None,
		InGame,
		LevelSuccess,
		LevelFail
	}
	#endregion
	public int StopsCount;
	public GameObject[] ForkLifters,Cars;
	public GameObject Truck,Bus;
	public GameObject[] Levels;
	public GameObject StartPoint;
	public GameObject EndPoint;
	public int CurrentLevelNum;
	public int CurrentForkLifterNum;
	GameObject CurrentLevelObject;
	public bool isLifterFull;
	public bool PickupLevel;
	List<GameObject> objectsList;
	bool pointToCar;
	bool noFind;
	public Text CarCountText;
	public GameObject briefingPanel;
	public Texture[] BriefingPopups;
	public GameObject CameraMain;
	bool MoveToEnd;

	public GameObject TrafficText;

	UIController UI_Controller;

	public GameObject SideCam;
	public GameObject parkingImage;
	public GameObject CamPos;
	public GameObject currentCamTarget;
	public Animation BusDoor;
	public AudioSource EngineSound;
	public string gameoverTextGM;
	public GameState gameState  = GameState.None;
	public Light Directional;
	public GameObject busLights;
	public Slider damageSlider;
	public GameObject mapCity1,mapCity2,Map,RadarC;
	public AudioSource dooropen,doorclose;
	GameObject BGSound;
	public Material skybox1,skybox2;
	public GameObject ItsManager,ItsSpawner;
	public GameObject AnimatedCam;
	public GameObject[] LvlAnimationObjects;
	public GameObject timeBar;
    public AudioSource SirenSound;
	public int carIndex;
	List<GameObject> endpointsList;
	public AudioSource ObjectiveSound;
	public AudioClip[] objSounds;
	public Text ObjText;
	int index;
	/// <summary>
	/// Sentinel distance, so a stop 1000 units or farther from the vehicle is never picked as
	/// nearest.
	/// </summary>
	float currentMin = 1000; // 1000 is just for initialization
	// Use this for initialization
	void Awake () {
		// When a background sound object exists, it fades from 1 to 0.1 over 1.5 seconds and is
		// moved to the camera.
		BGSound = GameObject.Find ("BGsound");
		if (BGSound) {
			BGSound.AddComponent<TweenVolume> ();
			BGSound.GetComponent<TweenVolume> ().from = 1f;
			BGSound.GetComponent<TweenVolume> ().to = 0.1f;
			BGSound.GetComponent<TweenVolume> ().duration = 1.5f;
			BGSound.GetComponent<TweenVolume> ().PlayForward ();
			StartCoroutine(RemoveTweenVol());
			BGSound.transform.position = CameraMain.transform.position;
		}
		UI_Controller = GameObject.Find ("UIController").GetComponent<UIController> ();
		CurrentLevelNum = PlayerPrefs.GetInt ("CurrentLevel",1);
		CurrentForkLifterNum = PlayerPrefs.GetInt ("CurrentLifter",1);
		// Levels above 4 shift the vehicle choice by two: lifter 1 in level 5 becomes 3 and picks
		// Cars[2].
		if(CurrentLevelNum > 4)
		{
			CurrentForkLifterNum += 2;
		}
		// Saved numbers start at 1, so Cars and Levels are indexed by the number minus one.
		Bus = Cars [CurrentForkLifterNum-1];
		Invoke ("PlayObjSound", 2f);
		objectsList = new List<GameObject> ();
		endpointsList = new List<GameObject> ();
		CurrentLevelObject = Levels [CurrentLevelNum-1];
		QualitySettings.pixelLightCount = 0;
		switch (CurrentLevelNum) {
		case 1:
			ObjText.text = "Drive the Truck to the 3 Fruit Stands and Pick the Fruits";
			break;
		case 2:
			ObjText.text = "Drive the Truck to Port";
			break;
		case 3:
			ObjText.text = "Drive the Truck to Port";
			break;
		case 4:
			ObjText.text = "Drive the Truck and Deliver the Fruits in the City";
			break;
		case 5:
			ObjText.text = "Drive the Truck to the 3 Animal Barns";
			break;
		case 6:
			ObjText.text = "Drive the Truck to Airport";
			break;
		case 7:
			ObjText.text = "Drive the Truck to Airport";
			break;
		case 8:
			ObjText.text = "Drive the Truck and Deliver the Animals in the City";
			break;
		}


			Bus.SetActive (true);
		Bus.GetComponent<CarStatus> ().isEnabled = true;



		// The animated camera is taken by child position 8, so the vehicle's child order matters,
		// as it does for children 3, 4 and 6 below.
		AnimatedCam = Bus.transform.GetChild (8).gameObject;

		Bus.GetComponent<RadarDrive> ().trackedObjects = new List<GameObject> ();

		foreach(Transform child in CurrentLevelObject.transform)
		{
			if(child.gameObject.name == "START")
			{
				StartPoint = child.gameObject;
			}


			if(child.gameObject.name.Contains("EndPoint"))
			{
				Bus.GetComponent<RadarDrive> ().trackedObjects.Add (child.gameObject);
				endpointsList.Add (child.gameObject);
				// EndPoint is reset to the first end point found each time another is added.
				EndPoint = endpointsList [0];

				// Levels 2 and 6 keep end points visible from the start; other levels hide them
				// until StopDone reaches zero.
				if(CurrentLevelNum != 2 && CurrentLevelNum != 6)
				EndPoint.SetActive (false);
			}

			if(child.gameObject.tag == "time")
			{
				timeBar.SetActive (true);
				GetComponent<TimerScript> ().canCountDown = true;
				// The timer child's name must be a whole number of seconds, or int.Parse throws.
				GetComponent<TimerScript> ().countDownSeconds = int.Parse (child.gameObject.name);
			}

			if(child.gameObject.name == "PickupLevel")
			{
				PickupLevel = true;
			}
			else
				PickupLevel =false;

			print ("PICK UP LEVEL: " + PickupLevel);
			if(child.gameObject.name == "Stop")
			{
				Bus.GetComponent<RadarDrive> ().trackedObjects.Add (child.gameObject);
				StopsCount += 1;
				objectsList.Add (child.gameObject);
			}
		}

		// PickupLevel ends true whatever the loop set.
		PickupLevel = true;

		GetClosestStop ();
		
	
		print ("Lift Object Count: " + StopsCount);

		// Level 7 leaves the vehicle where the scene placed it.
		if(CurrentLevelNum != 7)
		{
			Bus.transform.position = StartPoint.transform.position;
			Bus.transform.rotation = StartPoint.transform.rotation;
		}
		CamPos = Bus.transform.GetChild (3).gameObject;
		BusDoor = Bus.transform.GetChild (4).GetComponent<Animation> ();
		currentCamTarget = Bus.transform.FindChild ("initialPos").gameObject;
		busLights = Bus.transform.GetChild (6).gameObject;


		StartGamePressed ();

		CurrentLevelObject.SetActive (true);
	}

	void PlayObjSound()
	{
	}

	IEnumerator RemoveTweenVol()
	{
		yield return new WaitForSeconds(1f);
		Destroy(BGSound.GetComponent<TweenVolume>());
	}

	/// <summary>
	/// Linear scan for the nearest stop; ties keep the earlier index, and an empty list leaves
	/// index unchanged.
	/// </summary>
	void GetClosestStop()
	{
		currentMin = 1000; // 1000 is just for initialization
		for (int i = 0; i < objectsList.Count; i++) {
			float dis = Vector3.Distance (Bus.transform.position, objectsList[i].transform.position);
			if (dis < currentMin) {
				currentMin = dis;
				index = i;
			}
		}

	}

	public void StartAnimationDone(){

		LvlAnimationObjects [CurrentLevelNum - 1].SetActive (false);
		briefingPanel.SetActive (true);
		CurrentLevelObject.SetActive (true);
	}

	/// <summary>
	/// Waits 3 seconds, slides the briefing panel away and enters InGame; StartGamePressed enters
	/// InGame at once.
	/// </summary>
	public IEnumerator StartGame()
	{
		yield return new WaitForSeconds (3f);
		briefingPanel.GetComponent<TweenPosition> ().PlayForward ();
		gameState = GameState.InGame;
	}

	public void StartGamePressed()
	{
			gameState = GameState.InGame;
	}

	public void EngineStarted()
	{
		EngineSound.Play ();
		StartCoroutine (StartActions ());
	}


	/// <summary>
	/// After 2 seconds the camera follows the vehicle, idle engine sound starts, and gameplay UI,
	/// map and radar appear.
	/// </summary>
	IEnumerator StartActions()
	{
		yield return new WaitForSeconds (2f);

		gameState = GameState.InGame;
		currentCamTarget = Bus;
		foreach(Transform child in Bus.transform)
		{
			if(child.gameObject.name == "engineidle" )
			{
				child.gameObject.SetActive (true);
			}
		}
		GameObject.Find ("UIManager").GetComponent<UIManager> ().EnableGamePlayUI ();
		Map.SetActive (true);
		RadarC.SetActive (true);
	}


	public void lightActions()
	{
		// Toggles between 0.5 and 0; any other intensity becomes 0.5.
		Directional.intensity = Directional.intensity == 0.5f ? 0 : 0.5f;
		busLights.SetActive (!busLights.activeSelf);
	}

	void Start () {
	}

	public void CheckLevelEnd()
	{
		print ("==========CHECK LEVEL END==============");
		if(StopsCount <= 0)
		{
			UI_Controller.isBrake (true);
			Map.SetActive (false);
			RadarC.SetActive (false);
			LevelSuccess ();

		}
		
	}

	/// <summary>
	/// With three stops, the first call leaves 2 and removes the stop nearest the vehicle, taken as
	/// the one just served. The next nearest is then found among the rest. At zero the end point is
	/// shown.
	/// </summary>
	public void StopDone()
	{
		StopsCount -= 1;

		if(StopsCount > 0)
		{
			// remove instantiated objet from objects list..
			GetClosestStop ();
			objectsList.RemoveAt (index);
			currentMin = 1000;
			GetClosestStop ();
		}
		else{
			EndPoint.SetActive (true);
		}
	}

	public void StopReverseSound()
	{
		foreach (Transform child in Bus.transform) {
			if (child.gameObject.name == "reversebeep") {
				child.gameObject.GetComponent<AudioSource> ().volume = 0f;
			}
		}
	}

	public void PlayReverseSound()
	{
		foreach (Transform child in Bus.transform) {
			if (child.gameObject.name == "reversebeep") {
				child.gameObject.GetComponent<AudioSource> ().volume = 1f;
			}
		}
	}
		
	public void LevelSuccess()
	{
		print ("=============LEVEL SUCCESS=============");
		gameState = GameState.LevelSuccess;
		// The unlock is only ever raised, never lowered.
		if (CurrentLevelNum + 1 > PlayerPrefs.GetInt("UnlockedLevel")) {
			PlayerPrefs.SetInt ("UnlockedLevel", CurrentLevelNum + 1);
		}

		foreach (Transform child in Bus.transform) {
			if (child.gameObject.name == "reversebeep") {
				child.gameObject.SetActive (false);
			}
		}
		SirenSound.Stop ();
		GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelSuccess();
	}

	public void LevelFailed()
	{
		print ("=============LEVEL FAILED=============");
		gameState = GameState.LevelFail;
		Map.SetActive (false);
		foreach (Transform child in Bus.transform) {
			if (child.gameObject.name == "reversebeep") {
				child.gameObject.SetActive (false);
			}
		}
		SirenSound.Stop ();
		GameObject.Find("UIManager").GetComponent<UIManager>().ShowLevelFail();
	}

	public void ShowTrafficText(float damage)
	{
		damageSlider.value -= damage;
		TrafficText.SetActive (true);
		StartCoroutine (HideTrafficText ());
		print ("DAMAGE HIT");

		// A hit that leaves the slider at or below zero fails the level as a crash.
		if(damageSlider.value <= 0)
		{
			gameoverTextGM = "Bus Crashed";
			LevelFailed ();
		}
	}

	IEnumerator HideTrafficText()
	{
		yield return new WaitForSeconds (2f);
		TrafficText.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		
	}


	/// <summary>
	/// Alternates between CamPos and the vehicle; any other target, such as the initial position,
	/// switches to CamPos.
	/// </summary>
	public void ChangeCamTarget()
	{
		if(currentCamTarget == CamPos)
		{
			currentCamTarget = Bus;
		}
		else
			currentCamTarget = CamPos;
	}

	/// <summary>
	/// Hides the current car and advances carIndex, pairing Cars[carIndex+1] with the end point at
	/// the same index. For example, from 0 it activates Cars[1] and the second end point. The new
	/// car's camera is found by the name "SideCam".
	/// </summary>
	public void ChangeTargetCar()
	{
		Bus.GetComponent<CarStatus> ().isEnabled = false;
		Bus.SetActive(false);

		Bus = Cars [carIndex+1];
		EndPoint = endpointsList [carIndex + 1];
		carIndex += 1;
		EndPoint.SetActive (true);
	
		AnimatedCam = Bus.transform.FindChild ("SideCam").gameObject;
		Bus.SetActive (true);
		currentCamTarget = Bus;
		Bus.GetComponent<CarStatus> ().isEnabled = true;
		Bus.transform.FindChild ("engineidle").gameObject.SetActive (true);
	}

}
