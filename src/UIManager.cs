/*
 * Drives the gameplay screens. Start logs the screen, removes banners, finds shared objects and
 * immediately begins the engine-start step. Buttons pause and resume by setting Time.timeScale and
 * tweening the pause panel's children; they also reload scenes and toggle the lifter, lights,
 * siren and horn. ShowLevelSuccess and ShowLevelFail brake the bus, tween in a result panel and
 * request a video ad. Stop scripts call DisableGamePlayUI and EnableGamePlayUI around their
 * cutscenes.
 */
using UnityEngine;
using System.Collections;
using GssAdSdk;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public GameObject Lifter;
	bool isLifterUp;
	GameManager GM;
	public GameObject liftupbtn;
	public Texture[] liftText;
	
	AudioSource btnTap;
	
	public GameObject engineBtn;
	public AudioSource hornSound;
	
	public GameObject GameplayUI,PausePanel,LevelSuccessPanel,LevelFailPanel;
	
	public Texture lightOn,lightOff;
	bool isLightOn;
	
	public Text gameoverText;
	public GameObject topBar,bottomBar,TextforStops;
	// Use this for initialization
	void Start () {
		MelrovikAds.logScreen("GamePlay");
		MelrovikAds.destroyBanners ();
		
		btnTap=GameObject.Find("BtnTap").GetComponent<AudioSource>();
		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		// The lifter animation is looked up in the bus's children.
		Lifter = GM.Bus;

		// From level 15 on, the success panel's first child is hidden and its second child is
		// moved to the centre.
		if(GM.CurrentLevelNum >= 15){
			LevelSuccessPanel.transform.GetChild(0).gameObject.SetActive(false);
			LevelSuccessPanel.transform.GetChild (1).transform.localPosition = Vector3.zero;
		}

		StartBtnPressed();
	}

    // Update is called once per frame
    void Update()
    {

    }

    // UI BUTTONS

    public void LiftUpBtnPressed()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }
        Animation anim = Lifter.GetComponentInChildren<Animation>();

        // Presses while the animation is still playing are ignored, so each accepted press either
        // raises or lowers the lifter once.
        if (!anim.isPlaying && isLifterUp == false)
        {
            // A speed of 0.1 plays the clip at a tenth of its normal rate.
            anim["Liftup"].speed = 0.1f;
            anim.Play("Liftup");
            isLifterUp = true;
			liftupbtn.GetComponent<RawImage>().texture = liftText[0];
        }
        else if (!anim.isPlaying && isLifterUp == true)
        {
            isLifterUp = false;
            // A negative speed, with the time set to the clip length, plays the clip backward from
            // its end and lowers the lifter.
            anim["Liftup"].speed = -0.1f;
            anim["Liftup"].time = anim["Liftup"].length;
            anim.Play("Liftup");
			liftupbtn.GetComponent<RawImage>().texture = liftText[1];
        }
    }

    public void PauseBtnPressed()         
	{
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			btnTap.Play();
		}
        // A time scale of 0 freezes physics and scaled timers until resume or a scene load.
        Time.timeScale = 0;
        PausePanel.SetActive(true);
		PausePanel.transform.GetChild(1).GetComponent<TweenPosition>().PlayForward();
		PausePanel.transform.GetChild(2).GetComponent<TweenPosition>().PlayForward();
		PausePanel.transform.GetChild(3).GetComponent<TweenPosition>().PlayForward();
		GameplayUI.SetActive(false);
		AlternateAdCall.CallInterstitialAd("Pause");
    }

    public void ResumeBtnPressed()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }
		PausePanel.transform.GetChild(1).GetComponent<TweenPosition>().PlayReverse();
		PausePanel.transform.GetChild(2).GetComponent<TweenPosition>().PlayReverse();
		PausePanel.transform.GetChild(3).GetComponent<TweenPosition>().PlayReverse();
			
		// Restored before the coroutine starts, because its WaitForSeconds uses scaled time and
		// would not advance at a time scale of 0.
		Time.timeScale = 1;
		StartCoroutine(PlayPauseReverse());
	}

	IEnumerator PlayPauseReverse()
	{
		yield return new WaitForSeconds(1f);
		PausePanel.SetActive(false);
		
		GameplayUI.SetActive(true);
	}

    public void RestartBtnPressed()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            btnTap.Play();
        }
        // Time.timeScale persists across scene loads, so it is reset here in case the game is
        // paused.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);          
    }

    public void NextBtnPressed()         
	{  
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			btnTap.Play();
		}
		Time.timeScale = 1;
		Application.LoadLevel(1);                
	}

	public void HomeBtnPressed()         
	{  
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			btnTap.Play();
		}
		Time.timeScale = 1;
		Application.LoadLevel(0);                
	}

	public void EnableGamePlayUI()         
	{
		GameplayUI.SetActive(true);
        GM.Map.SetActive(true);
	}
	
	public void DisableGamePlayUI()         
	{
		GameplayUI.SetActive(false);
        GM.Map.SetActive(false);
    }

    public void ShowLevelSuccess()
    {
        GameplayUI.SetActive(false);
        GameObject.Find("UIController").GetComponent<UIController>().isBrake(true);
		GM.RadarC.SetActive(false);
        LevelSuccessPanel.SetActive(true);
        LevelSuccessPanel.transform.GetChild(1).GetComponent<TweenPosition>().PlayForward();
        LevelSuccessPanel.transform.GetChild(2).GetComponent<TweenPosition>().PlayForward();

        // Both star coroutines start together, so stars 0 and 1 appear at the same moment, one
        // second later.
        for (int i = 0; i < 2; i++)
        {			
			StartCoroutine (EnableStars (i));
        }
		print ("Coins Updated"+Currency.GetCoinAmount());
		Currency.UpdateCoins (400, false);
		// Every success stores two stars for this level, overwriting whatever was saved before.
		PlayerPrefs.SetInt("LevelStars"+GM.CurrentLevelNum,2);

		StartCoroutine("ShowADSuccess");
    }

	IEnumerator EnableStars(int i)
	{
		yield return new WaitForSeconds (1f);
		LevelSuccessPanel.transform.FindChild ("StarsParent").GetChild (i).gameObject.SetActive (true);
	}

	public void ShowLevelFail()
	{
		GameplayUI.SetActive(false);
		GM.RadarC.SetActive(false);
		GameObject.Find("UIController").GetComponent<UIController>().isBrake(true);
		gameoverText.text = GM.gameoverTextGM;
		LevelFailPanel.SetActive(true);
		LevelFailPanel.transform.GetChild(1).GetComponent<TweenPosition>().PlayForward();
		LevelFailPanel.transform.GetChild(2).GetComponent<TweenPosition>().PlayForward();
		StartCoroutine("ShowADFail");

	}

	IEnumerator ShowADSuccess()
	{
		// Both ad coroutines send a message to an object found by name. If no object has that
		// name, the call throws.
		yield return new WaitForSeconds(0);
		GameObject.Find ("UnityAds").SendMessage ("ShowUnityVideo");
	}

	IEnumerator ShowADFail()
	{
		yield return new WaitForSeconds(0);
		GameObject.Find ("UnityAds").SendMessage ("ShowUnityVideo");
	}

	public void StartBtnPressed()
	{
		GM.StartGamePressed();
        engineBtn.SetActive(true);
	}

	public void EngineStart(GameObject sender)         
	{
		print ("ENGINNEEEEE");
		GM.EngineStarted();

        sender.GetComponent<TweenScale>().enabled = false;
        sender.transform.localScale = Vector3.one;
		StartCoroutine("DisableEngineBtn");
	}

    IEnumerator DisableEngineBtn()
    {
		// After two seconds the engine button hides and the top and bottom bars tween into view.
		yield return new WaitForSeconds(2f);
		engineBtn.SetActive(false);
		topBar.GetComponent<TweenPosition>().PlayForward();
		bottomBar.GetComponent<TweenPosition>().PlayForward();
    }

	public void LightsToggle(GameObject sender)
	{
		GM.lightActions();
		// The texture follows isLightOn before it is flipped, so the first press shows lightOff
		// and the next shows lightOn.
		if(isLightOn){
			sender.GetComponent<RawImage>().texture = lightOn;
		}else{
			sender.GetComponent<RawImage>().texture = lightOff;
		}
		isLightOn = !isLightOn;
	}
	
	public void SirenToggle()         
	{
		if(GM.SirenSound.isPlaying)
		{
			GM.SirenSound.Stop();
		}
		else
		{
			GM.SirenSound.Play();
		}
	}
	
	public void hornSoundPlay()         
	{
		// Presses while the horn is playing do not restart it.
		if(!hornSound.isPlaying)
		{
			hornSound.Play();
			
		}
	}
	
	public void hornSoundStop()         
	{
		hornSound.Stop();
	}
}
