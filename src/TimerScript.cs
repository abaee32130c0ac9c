using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lives on the GameManager object. It counts only in the InGame state while canCountDown is set.
/// </summary>
public class TimerScript : MonoBehaviour {

	public float countDownSeconds;
	public bool canCountDown;
	public Text countDownText;
	// Use this for initialization
	void Awake(){
	}

	void FixedUpdate () {
		if ((gameObject.GetComponent<GameManager>().gameState == GameManager.GameState.InGame) && (canCountDown)) {

			countDownSeconds = countDownSeconds - Time.deltaTime;
			float minutes = Mathf.Floor (Mathf.RoundToInt (countDownSeconds) / 60f);
			// Seconds are rounded, so a remainder of 59.6 gives 60, which the check below shows as
			// "00" while the minutes above count it.
			float seconds = Mathf.RoundToInt(countDownSeconds % 60f);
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


			if(seconds==60){
				SS = "00";
			}
				
			countDownText.text = MM+":"+SS;

			// Failure fires while the display reads 00:01, about 0.5–1.5 s before zero.
			if(MM=="00" && SS == "01")
			{
				print("LEVEL FAILED");
				GetComponent<GameManager>().gameoverTextGM = "Time Over";
				GetComponent<GameManager>().LevelFailed();

			}
		}
	}
}
