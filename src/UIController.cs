/*
 * Holds the driving input that UI buttons write and other scripts read: steering of ±0.67, gearNo
 * and isReverse from the gas and reverse buttons, isAccelerate and the handle position from the
 * gear selector, isBraking, and a camera index toggled between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIController : MonoBehaviour {

	public GameManager GM;
	public float isAccelerate;
	public bool isBraking;
	public int CamPos;
	public GameObject UI_LevelObjective, UI_MilkSlider,UI_GearHandle;
	public float SteerValue;
	public GameObject HUDImage;
	public float gearNo;
	public bool isReverse;


	// Use this for initialization
	void Start () {
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		isAccelerate = 0;
		// The bus starts braked. Only HitGasDown, ReverseBtnPressed or isBrake(false) clear the
		// brake.
		isBraking = true;
	}

	
	// Update is called once per frame
	void Update () {

	}

	public void SteerRight()
	{
		print("STEER RIGHT");
		SteerValue = 0.67f;
	}

	public void SteerLeft()
	{
		SteerValue = -0.67f;
	}

	public void SteerIdle()
	{
		print("STEER IDLE");
		SteerValue = 0f;
	}

	public void HitGasDown()
	{
		gearNo = 1f;
		isBraking = false;
	}

	public void HitGasUp()
	{
		isReverse = false;
		gearNo = 0f;
	}

	public void Gear_Drive()
	{
		isAccelerate = 1;
		UI_GearHandle.GetComponent<RectTransform>().localPosition = new Vector3(24.8f,48.7f,0);
	}
	public void Gear_N()
	{
		isAccelerate = 0;
		UI_GearHandle.GetComponent<RectTransform>().localPosition = new Vector3(24.8f,-7.5f,0);
	}
	public void Gear_Reverse()
	{
		isAccelerate = -1;
		UI_GearHandle.GetComponent<RectTransform>().localPosition = new Vector3(24.8f,-64.3f,0);
	}

	public void ReverseBtnPressed()         
	{
		isReverse = true;
		isBraking = false;
		gearNo = -1f;
	}

	public void ReverseCam()         
	{
		// Swaps the camera target between the bus and its eighth child.
		GM.currentCamTarget = GM.currentCamTarget == GM.Bus ? GM.Bus.transform.GetChild (7).gameObject : GM.Bus;
	}
	
	/// <summary>
	/// Every brake change also drops gearNo to 0.
	/// </summary>
	public void isBrake(bool brake){
		isBraking = brake;
		gearNo = 0;
	}

	public void ChangeCamera()         
	{
		CamPos = CamPos == 0 ? 1 : 0;
	}
}
