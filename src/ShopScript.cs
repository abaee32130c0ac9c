/*
 * Runs the shop for three kinds of item: costumes, weapons and melee. Ownership is stored in
 * PlayerPrefs under the kind plus a 1-based item number, and coins come from Currency. Start marks
 * item 1 of each kind as owned, shows the coin count and opens a tab depending on CurrentLevel.
 * Each tab handler hides the buy button on owned items and equips item 1. A purchase checks the
 * cost, charges it, marks the item owned and equips it. Watching a video ad grants 200 coins
 * through incentivizeUsers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScript : MonoBehaviour,GssAdSdk.IuserInIcentivizedCallback {

	AudioSource btnTap;
	public Text coinTextMain;
	public GameObject ShopMain,CostumeMain,WeaponMain,MeleeMain;
	public GameObject[] CostumeButtons;
	public int[] CostumeCosts;
	public GameObject[] WeaponButtons;
	public int[] WeaponCosts;
	public GameObject[] MeleeButtons;
	public int[] MeleeCosts;
	public GameObject loading;

	enum Screens{Main,Costume,Weapon,Melee};
	Screens CurrentScreen;
	void Start ()
	{
		GssAdSdk.MelrovikAds.destroyBanners ();
		btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource> ();
		// Item 1 of each kind is marked owned on every start, so the Select calls for item 1 made
		// by the tab handlers always pass their ownership check.
		PlayerPrefs.SetInt ("Costume1", 1);
		PlayerPrefs.SetInt ("Weapon1", 1);
		PlayerPrefs.SetInt ("Melee1", 1);
		UpdateCoinsText ();
		print (Currency.GetCoinAmount ());
		// CurrentLevel defaults to 1 when it is unset, so a new player lands on the costume tab.
		// At levels above 4 the weapon tab opens instead.
		if(PlayerPrefs.GetInt("CurrentLevel",1) <= 4)CostumesBtnPressed ();
		else WeaponsBtnPressed();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void SetDefaults()
	{
		
	}
	void GetDefaults()
	{
		
	}
	public void UpdateCoinsText(){
		coinTextMain.text = Currency.GetCoinAmount ().ToString ();
	}
	public void BuyCostume(int costumeNum){
		// Item numbers are 1-based, so costumeNum 2 checks and charges CostumeCosts[1]. With too
		// few coins nothing changes and nothing is shown. Purchases here pass true to UpdateCoins,
		// while rewards pass false.
		if (Currency.GetCoinAmount () >= CostumeCosts [costumeNum - 1]) {
			Currency.UpdateCoins (CostumeCosts [costumeNum - 1], true);
			UpdateCoinsText ();
			CostumeButtons [costumeNum - 1].transform.FindChild ("buy").gameObject.SetActive (false);
			PlayerPrefs.SetInt ("Costume" + costumeNum, 1);
			SelectCostume (costumeNum);
		}
	}
	public void BuyWeapon(int weaponNum){
		if (Currency.GetCoinAmount () >= WeaponCosts [weaponNum - 1]) {
			Currency.UpdateCoins (WeaponCosts [weaponNum - 1], true);
			UpdateCoinsText ();
			WeaponButtons [weaponNum - 1].transform.FindChild ("buy").gameObject.SetActive (false);
			PlayerPrefs.SetInt ("Weapon" + weaponNum, 1);
			SelectWeapon (weaponNum);
		}
	}
	public void BuyMelee(int meleeNum){
		if (Currency.GetCoinAmount () >= MeleeCosts [meleeNum - 1]) {
			Currency.UpdateCoins (MeleeCosts [meleeNum - 1], true);
			UpdateCoinsText ();
			MeleeButtons [meleeNum - 1].transform.FindChild ("buy").gameObject.SetActive (false);
			PlayerPrefs.SetInt ("Melee" + meleeNum, 1);
			SelectMelee (meleeNum);
		}
	}
	public void SelectCostume (int costumeNum)
	{
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		if (PlayerPrefs.GetInt ("Costume" + costumeNum, 0) == 1) {
			PlayerPrefs.SetInt ("CurrentLifter", costumeNum);

			// Only the first two buttons have their equip markers cleared, so CostumeButtons needs
			// at least two entries and costumeNum must be a valid 1-based index into it.
			CostumeButtons [0].transform.Find ("equip").gameObject.SetActive (false);
			CostumeButtons [1].transform.Find ("equip").gameObject.SetActive (false);
			CostumeButtons [costumeNum - 1].transform.Find ("equip").gameObject.SetActive (true);
		}
	}
	public void SelectWeapon (int weaponNum)
	{
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		if (PlayerPrefs.GetInt ("Weapon" + weaponNum, 0) == 1) {
			// The weapon number is stored under the CurrentLifter key.
			PlayerPrefs.SetInt ("CurrentLifter", weaponNum);

			// Three buttons are cleared here, so WeaponButtons needs at least three entries. The
			// melee version below has the same requirement.
			WeaponButtons [0].transform.Find ("equip").gameObject.SetActive (false);
			WeaponButtons [1].transform.Find ("equip").gameObject.SetActive (false);
			WeaponButtons [2].transform.Find ("equip").gameObject.SetActive (false);
			WeaponButtons [weaponNum - 1].transform.Find ("equip").gameObject.SetActive (true);
		}
	}
	public void SelectMelee (int meleeNum)
	{
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		if (PlayerPrefs.GetInt ("Melee" + meleeNum, 0) == 1) {
			PlayerPrefs.SetInt ("SelectedMelee", meleeNum);
			
			MeleeButtons [0].transform.Find ("equip").gameObject.SetActive (false);
			MeleeButtons [1].transform.Find ("equip").gameObject.SetActive (false);
			MeleeButtons [2].transform.Find ("equip").gameObject.SetActive (false);
			MeleeButtons [meleeNum - 1].transform.Find ("equip").gameObject.SetActive (true);
		}
	}
	public void CostumesBtnPressed(){
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		CurrentScreen = Screens.Costume;
		ShopMain.SetActive (false);
		CostumeMain.SetActive (true);

		//--------------- Costume Screen Updates-------------------
		//Locking and Unlocking Adjustments
		for(int i = 2; i <= 2; i++){
			// The loop starts at 2 because Start already owns item 1. For costumes only item 2 is
			// checked, while the weapon and melee tabs check items 2 and 3.
			if (PlayerPrefs.GetInt ("Costume" + i, 0) == 1) {
				CostumeButtons [i - 1].transform.Find ("buy").gameObject.SetActive (false);
			}
		}
		// Each time the tab opens, the stored choice and the equip marker go back to item 1. With
		// sound on, the tap plays twice, once here and once in SelectCostume.
		SelectCostume (1);

	}
	public void WeaponsBtnPressed(){
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		CurrentScreen = Screens.Weapon;
		ShopMain.SetActive (false);
		WeaponMain.SetActive (true);
		
		//Locking and Unlocking Adjustments
		for(int i = 2; i <= 3; i++){
			// An owned weapon only has its buy button hidden here; buttons for unowned items are
			// left as they are.
			if (PlayerPrefs.GetInt ("Weapon" + i, 0) == 1) {
				WeaponButtons [i - 1].transform.Find ("buy").gameObject.SetActive (false);
			}
		}
		SelectWeapon (1);
	}
	public void MeleesBtnPressed(){
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		CurrentScreen = Screens.Melee;
		ShopMain.SetActive (false);
		MeleeMain.SetActive (true);
		
		//Locking and Unlocking Adjustments
		for(int i = 2; i <= 3; i++){
			if (PlayerPrefs.GetInt ("Melee" + i, 0) == 1) {
				MeleeButtons [i - 1].transform.Find ("buy").gameObject.SetActive (false);
			}
		}
		SelectMelee (1);
	}

	public void BackBtnPressed(){
		if(PlayerPrefs.GetInt("Sound") == 1){
			btnTap.Play();
		}
		Application.LoadLevel (1);
	}
	public void ShowVdo(){
		GssAdSdk.MelrovikAds.showVideoAd (this);
	}
	public void incentivizeUsers()
	{
		// This is the callback method of the interface this class implements; ShowVdo passes this
		// object to the ad call. It adds 200 coins and then refreshes the label the same way
		// UpdateCoinsText does.
		Currency.UpdateCoins (200, false);
		coinTextMain.text = Currency.GetCoinAmount().ToString();

	}
	public void NextBtnPressed(){
		GssAdSdk.MelrovikAds.destroyBanners ();
		loading.SetActive (true);
		// The scene is loaded by name, whereas BackBtnPressed loads build index 1.
		Application.LoadLevel ("GamePlaySceneNew");
	}
}
