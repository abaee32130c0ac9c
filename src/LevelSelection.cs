/*
 * Builds the level-select screen. The first eight buttons become clickable up to the saved
 * unlocked level, each showing its earned stars, and the chosen level is saved before its scene
 * loads.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public GameObject LevelBtnParent;
	GameObject[] LevelButtons;
	int UnlockedLevel;
	AudioSource btnTap;
	public GameObject loadingimage;
	public GameObject MainCamera;
	GameObject BGSound;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;

		GssAdSdk.MelrovikAds.logScreen ("Level Selection");
		BGSound = GameObject.Find ("BGsound");
		if (BGSound) {
			BGSound.transform.position = MainCamera.transform.position;
		}


		btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource>();
		UnlockedLevel = PlayerPrefs.GetInt ("UnlockedLevel",1);

		// The array has 15 slots, but only the first eight children are read.
		LevelButtons = new GameObject[15];
		for (int i = 0; i < 8; i++) {
			LevelButtons [i] = LevelBtnParent.transform.GetChild (i).gameObject;
			// With no saved unlock, the default of 1 leaves only level 1 clickable.
			if (i + 1 <= UnlockedLevel) {
				LevelBtnParent.transform.GetChild (i).gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = true;
				// Stars are children 1 to n of a button, where n is its saved "LevelStars" value,
				// so 2 stars shows children 1 and 2.
				for (int j = 1; j <= PlayerPrefs.GetInt ("LevelStars" + (i + 1).ToString (), 0); j++) {
					LevelBtnParent.transform.GetChild (i).transform.GetChild (j).gameObject.SetActive (true);
				}
			} else {
				LevelBtnParent.transform.GetChild (i).gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = false;
			}
		}

		AlternateAdCall.CallInterstitialAd ("LevelSelection");

		GssAdSdk.MelrovikAds.getBanner ("LevelSelection", 1, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void LevelSelectBtnPressed(int levelno)
	{
		// The tap sound plays only when "Sound" is exactly 1; a missing key reads as 0.
		if (PlayerPrefs.GetInt ("Sound") == 1) {

			btnTap.Play ();
		}

		GssAdSdk.MelrovikAds.destroyBanners ();

		// GameManager.Awake reads this value when the level starts.
		PlayerPrefs.SetInt ("CurrentLevel", levelno);

		loadingimage.SetActive (true);
		// Levels 3 and 7 load their own scenes; all others go through vehicle selection first.
		if (levelno == 3) {

			Application.LoadLevel ("ShipSceneNew");
		} else if (levelno == 7) {

			Application.LoadLevel ("PlaneSceneNew");
		} else {

			Application.LoadLevel ("TruckSelection");
		}
	}

	public void BackBtnPressed(){
		if (PlayerPrefs.GetInt ("Sound") == 1) {

			btnTap.Play ();
		}
		GssAdSdk.MelrovikAds.destroyBanners ();
		// Returns to the scene at build index 0.
		Application.LoadLevel (0);
	}
}
