/*
 * Runs a boat level's countdown, pause menu, result panels and scene changes. Start waits two
 * seconds, then hides Ocean and turns on the countdown. Update ticks the countdown only while the
 * loaded scene is BoatScene2, and the level fails when the display reads 00:01. ShipReached calls
 * BoatReached when the boat enters its trigger and calls ShowLevelSuccess afterwards. Pausing and
 * failing set Time.timeScale to 0, so every handler that resumes or loads a scene sets it back to
 * 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShipGameManager : MonoBehaviour {

	public GameObject Ocean,briefingPopup,inGameUI,pausePanel,LevelSuccessPanel,LevelFailPanel;
	AudioSource btnTap;
	public AudioSource objSound;
	public bool canCountDown;
	public Text countDownText;
	public float countDownSeconds;
	public GameObject Boat;
	public GameObject RadarCam;
	void Start ()
	{
		btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource> ();
		StartCoroutine("DisableOcean");
	}
	IEnumerator DisableOcean(){
		yield return new WaitForSeconds (2);
		canCountDown = true;
		if (Ocean)
		{
			Ocean.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.loadedLevelName == "BoatScene2") {
			TimerMethod ();
		}
	}
	/// <summary>
	/// The display uses rounded whole seconds. For 125.4, minutes is floor(125 / 60) = 2 and
	/// seconds is round(5.4) = 5, so the text shows 02:05.
	/// </summary>
	void TimerMethod(){
		if (canCountDown == true) {
			countDownSeconds -= Time.deltaTime;

			float minutes = Mathf.Floor (Mathf.RoundToInt (countDownSeconds) / 60f);
			float seconds = Mathf.RoundToInt (countDownSeconds % 60);
			string MM = string.Empty;
			string SS = string.Empty;
			if (minutes < 10) {
				MM = "0" + minutes.ToString ();	
			} else {
				MM = minutes.ToString ();
			}
			if (seconds < 10) {
				SS = "0" + Mathf.RoundToInt (seconds).ToString ();
			} else {
				SS = seconds.ToString ();
			}
			// For 59.6 both parts round up: minutes becomes 1 and seconds becomes 60. This line
			// turns that into 01:00 instead of 01:60.
			if (seconds == 60) {
				SS = "00";
			}
			countDownText.text = MM + ":" + SS;
			// This fires while roughly 0.5 to 1.5 seconds remain, because that is when the rounded
			// display reads 00:01. Clearing canCountDown stops further ticks, so ShowLevelFail
			// runs only once.
			if (MM == "00" && SS == "01") {
				print("LEVEL FAILED");
				ShowLevelFail ();
				canCountDown = false;
			}
		}
		
	}
	public void StartBtnPressed(){
		briefingPopup.GetComponent<TweenPosition> ().PlayForward ();
		inGameUI.SetActive (true);
	}
	public void PauseBtnPressed(){
		inGameUI.SetActive (false);
		AlternateAdCall.CallInterstitialAd ("Pause");
		// Scaled time is frozen from here until Resume or one of the scene-loading handlers sets
		// timeScale back to 1.
		Time.timeScale = 0;
		pausePanel.SetActive (true);
		pausePanel.transform.GetChild (1).GetComponent<TweenPosition> ().PlayForward ();
		pausePanel.transform.GetChild (2).GetComponent<TweenPosition> ().PlayForward ();
		pausePanel.transform.GetChild (3).GetComponent<TweenPosition> ().PlayForward ();
	}
	public void ResumeBtnPressed(){
		pausePanel.transform.GetChild (1).GetComponent<TweenPosition> ().PlayReverse ();
		pausePanel.transform.GetChild (2).GetComponent<TweenPosition> ().PlayReverse ();
		pausePanel.transform.GetChild (3).GetComponent<TweenPosition> ().PlayReverse ();
		// This has to run before PlayPauseReverse starts, because that coroutine's WaitForSeconds
		// counts scaled time and would never finish at timeScale 0.
		Time.timeScale = 1;
		StartCoroutine(PlayPauseReverse());
	}
	IEnumerator PlayPauseReverse(){
		yield return new WaitForSeconds (1f);
		pausePanel.SetActive (false);
		inGameUI.SetActive (true);
	}
	public void RestartBtnPressed()
	{
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		// Time.timeScale carries over into the next scene, so it is reset here in case the game
		// was paused or had failed.
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}
	public void NextBtnPressed()
	{
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		Time.timeScale = 1;
		Application.LoadLevel (1);
	}
	public void HomeBtnPressed()
	{
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}
	public void ShowLevelSuccess()
	{
		inGameUI.SetActive (false);
		RadarCam.SetActive (false);
		LevelSuccessPanel.SetActive (true);
		LevelSuccessPanel.transform.GetChild (1).GetComponent<TweenPosition> ().PlayForward ();
		LevelSuccessPanel.transform.GetChild (2).GetComponent<TweenPosition> ().PlayForward ();

		// The level number and the rating are fixed values: every success stores 2 stars under
		// LevelStars3 and adds 400 coins.
		int curLvlNum = 3;
		// Both coroutines wait the same one second, so stars 0 and 1 under StarsParent appear at
		// the same moment.
		for (int i = 0; i < 2; i++) {
			StartCoroutine (EnableStars (i));
		}
		print("Coins Updated"+Currency.GetCoinAmount());
		Currency.UpdateCoins (400,false);

		PlayerPrefs.SetInt ("LevelStars" + curLvlNum, 2); //set Stars according to Player Performance Any variable Btw 0 - 3.


		StartCoroutine ("ShowADSuccess");


	}
	public void ShowLevelFail()
	{
		inGameUI.SetActive (false);
		RadarCam.SetActive (false);
		LevelFailPanel.SetActive (true);
		LevelFailPanel.transform.GetChild (1).GetComponent<TweenPosition> ().PlayForward ();
		LevelFailPanel.transform.GetChild (2).GetComponent<TweenPosition> ().PlayForward ();
		// Time is frozen after a fail. For that reason ShowADFail waits with
		// WaitForSecondsRealtime, while ShowADSuccess can use scaled time.
		Time.timeScale = 0;
		StartCoroutine ("ShowADFail");

	}
	IEnumerator EnableStars(int i){
		yield return new WaitForSeconds (1f);
		LevelSuccessPanel.transform.FindChild ("StarsParent").GetChild (i).gameObject.SetActive (true);
	}
	IEnumerator ShowADSuccess()
	{
		yield return new WaitForSeconds (0.1f);
		GssAdSdk.MelrovikAds.showUnityVideo ();
	}
	IEnumerator ShowADFail()
	{
		yield return new WaitForSecondsRealtime (0.1f);
		GssAdSdk.MelrovikAds.showUnityVideo ();
	}
	public void BoatReached()
	{
		int curLvlNum = 3;

		// UnlockedLevel is raised to 4 only when it is lower, so replaying this level never
		// reduces progress.
		if ((curLvlNum + 1) > PlayerPrefs.GetInt ("UnlockedLevel")) {
			PlayerPrefs.SetInt ("UnlockedLevel", (curLvlNum + 1));
		}
		// The camera is found through the scene object named Boat, not through the Boat field.
		GameObject.Find ("Boat").transform.FindChild ("Camera").gameObject.SetActive (true);
	}
}
