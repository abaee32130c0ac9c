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
			float seconds1 = Mathf.Floor (Mathf.RoundToInt (countDownSeconds) / 60f);
			// Seconds are rounded, so a remainder of 59.6 gives 60, which the check below shows as
			// "00" while the minutes above count it.
			float seconds2 = Mathf.RoundToInt(countDownSeconds % 60f);
			string m1 = string.Empty;
			string s1 = string.Empty;
			if (seconds1 < 10) {
				m1 = "0" + seconds1.ToString ();
			} else {
				m1 = seconds1.ToString ();
			}
			if (seconds2 < 10) {
				s1 = "0" + Mathf.RoundToInt (seconds2).ToString ();
			} else {
				s1 = seconds2.ToString ();
			}


			if(seconds2==60){
				s1 = "00";
			}
				
			countDownText.text = m1+":"+s1;

			// Failure fires while the display reads 00:01, about 0.5–1.5 s before zero.
			if(m1=="00" && s1 == "01")
			{
				print("LEVEL FAILED");
				((GameManager)GetComponent<GameManager>()).gameoverTextGM = "Time Over";
				((GameManager)GetComponent<GameManager>()).LevelFailed();

			}
		}
	}
}
