// Unity's part: the build list, and each scene built in code with only the objects, names, tags,
// child order and inspector fields that the scripts look up (no art; textures are blank).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Build indices follow this order; LoadLevel(n) and the load command both index it.
	/// </summary>
	public static readonly string[] Names = { "MainMenu", "LevelSelection", "TruckSelection", "GamePlaySceneNew", "ShipSceneNew", "PlaneSceneNew", "BoatScene2" };

	public static void Install()
	{
		// Engine reads these names for loadedLevelName and LoadLevel(string), and calls Build
		// whenever a pending load reaches a frame.
		Engine.sceneNames = Names;
		Engine.buildScene = Build;
	}

	static void Build(int index)
	{
		Debug.Log("scene " + Names[index]);
		// Every scene gets a "BtnTap" audio source, made before the scene's own objects.
		Obj("BtnTap").AddComponent<AudioSource>();
		// Indices 3 and 5 have no case of their own, so both build the driving scene.
		switch (index)
		{
			case 0: MainMenu(); break;
			case 1: LevelSelect(); break;
			case 2: Shop(); break;
			case 4: Crane(); break;
			case 6: Boat(); break;
			default: Drive(); break;
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so z is measured from the parent; x and y are always
	/// 0.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, float z = 0f)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0, 0, z);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// The collider's trigger flag decides what Engine.Touch does with a contact: the enter, stay
	/// and exit messages for a trigger, or only OnCollisionEnter otherwise.
	/// </summary>
	static T Solid<T>(GameObject go, bool trigger = false, string tag = "Untagged") where T : Component
	{
		go.tag = tag;
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go.AddComponent<T>();
	}

	// Slides in from below to its place.
	static GameObject Sliding(string name, GameObject parent = null, bool active = true)
	{
		TweenPosition tween = Add<TweenPosition>(name, parent, active);
		// Both the tween's start and the object's current position are y -800; the tween's to is
		// left at the zero vector, so playing it forward brings the object up to its local origin.
		tween.from = tween.transform.localPosition = new Vector3(0, -800, 0);
		return tween.gameObject;
	}

	// A panel whose children 1 to slides slide in.
	static GameObject Panel(string name, int slides)
	{
		// The panel starts inactive, with Background as its first child and the slides following
		// in order 1 to slides.
		GameObject panel = Obj(name, null, false);
		Obj("Background", panel);
		for (int i = 1; i <= slides; i++) Sliding(name + "Slide" + i, panel);
		return panel;
	}

	static GameObject SuccessPanel()
	{
		GameObject panel = Panel("LevelSuccessPanel", 2);
		GameObject stars = Obj("StarsParent", panel);
		// All three stars start hidden.
		for (int i = 1; i <= 3; i++) Obj("Star" + i, stars, false);
		return panel;
	}

	static void MainMenu()
	{
		// The header row gives English, Deutsch and Español; English comes first, so it is the
		// language until one is chosen.
		Localization.LoadCSV("KEY,English,Deutsch,Español\nPlay,Play,Spielen,Jugar\n");
		UIPopupList popup = Add<UIPopupList>("LanguagePopup");
		// The popup offers only English, so the select command refuses any other language here.
		popup.items.Add("English");
		popup.gameObject.AddComponent<LanguageSelection>();
	}

	static void LevelSelect()
	{
		LevelSelection selection = Add<LevelSelection>("LevelButtons");
		// The level buttons are children of the selection's own object.
		selection.LevelBtnParent = selection.gameObject;
		// Eight buttons, Level1 to Level8, each get a visible Lock and three hidden stars.
		for (int i = 1; i <= 8; i++)
		{
			GameObject button = Obj("Level" + i, selection.gameObject);
			button.AddComponent<Button>();
			Obj("Lock", button);
			for (int s = 1; s <= 3; s++) Obj("Star" + s, button, false);
		}
		selection.loadingimage = Obj("Loading", null, false);
		selection.MainCamera = Obj("MainCamera");
		Obj("BGsound").AddComponent<AudioSource>();
	}

	static GameObject[] Items(GameObject tab, string name, int count)
	{
		return Enumerable.Range(1, count).Select(i =>
		{
			GameObject item = Obj(name + i, tab);
			// Only the first item starts without its buy child (i > 1 is false for 1), and every
			// equip child starts hidden.
			Obj("buy", item, i > 1);
			Obj("equip", item, false);
			return item;
		}).ToArray();
	}

	static void Shop()
	{
		ShopScript shop = Add<ShopScript>("Shop");
		GameObject go = shop.gameObject;
		shop.coinTextMain = Add<Text>("CoinText", go);
		shop.ShopMain = Obj("ShopMain", go);
		shop.CostumeMain = Obj("CostumeMain", go, false);
		shop.WeaponMain = Obj("WeaponMain", go, false);
		shop.MeleeMain = Obj("MeleeMain", go, false);
		// Each cost array lines up with its buttons by index, so the first item of each tab costs
		// 0.
		shop.CostumeButtons = Items(shop.CostumeMain, "Truck", 2);
		shop.CostumeCosts = new[] { 0, 1500 };
		shop.WeaponButtons = Items(shop.WeaponMain, "Weapon", 3);
		shop.WeaponCosts = new[] { 0, 2000, 3000 };
		shop.MeleeButtons = Items(shop.MeleeMain, "Melee", 3);
		shop.MeleeCosts = new[] { 0, 500, 1000 };
		shop.loading = Obj("Loading", null, false);
	}

	/// <summary>
	/// The children are made in this order, so their sibling order follows the array.
	/// </summary>
	static readonly string[] TruckChildren = { "initialPos", "Door1", "Door2", "CamPos", "Door", "FruitMan", "Lights", "ReverseCam", "SideCam", "engineidle", "reversebeep" };

	static GameObject Truck(int n)
	{
		GameObject truck = Obj("Truck" + n, null, false);
		Solid<Rigidbody>(truck, false, "Player");
		truck.AddComponent<CarStatus>();
		truck.AddComponent<RadarDrive>();
		truck.AddComponent<TrafficCollision>();
		Animation lift = truck.AddComponent<Animation>();
		lift.playAutomatically = false;
		// The lift clip is 1 s long under the name "Liftup".
		lift.AddClip(new AnimationClip { length = 1f }, "Liftup");
		// FruitMan, Lights, SideCam and engineidle start inactive; the other children start
		// active.
		foreach (string name in TruckChildren) Obj(name, truck, !new[] { "FruitMan", "Lights", "SideCam", "engineidle" }.Contains(name));
		// The Door's Animation has no clips.
		truck.transform.Find("Door").gameObject.AddComponent<Animation>();
		truck.transform.Find("reversebeep").gameObject.AddComponent<AudioSource>();
		return truck;
	}

	// One level object: START, its stops (each with "Campos"), its end points, and the timer child
	// of the timed level.
	static GameObject Level(int n)
	{
		GameObject level = Obj("Level" + n, null, false);
		// Levels sit 1000 apart along x, so Level3 is at x 3000.
		level.transform.position = new Vector3(1000f * n, 0, 0);
		Obj("START", level);
		// Levels 1, 4, 5 and 8 get three stops and the others get one; the stops sit at local z
		// 60, 120 and 180.
		for (int i = 1; i <= (n == 1 || n == 4 || n == 5 || n == 8 ? 3 : 1); i++)
		{
			// Every stop in every level is named "Stop", so Find numbers them all together, active
			// ones first.
			GameObject stop = Obj("Stop", level, true, 60f * i);
			Solid<StopCollision>(stop, true);
			stop.AddComponent<Renderer>();
			Obj("Campos", stop);
		}
		for (int i = 1; i <= (n == 7 ? 3 : 1); i++)
			Solid<EndPointCollision>(Obj(n == 7 ? "EndPoint" + i : "EndPoint", level, i == 1, 300f + 60f * i), true);
		// Only level 4 gets the child "90" tagged "time".
		if (n == 4) Obj("90", level).tag = "time";
		return level;
	}

	static void Drive()
	{
		Obj("BGsound").AddComponent<AudioSource>();
		Obj("UnityAds").AddComponent<UnityAdsScript>();
		// The gear handle has a RectTransform and no parent.
		Add<UIController>("UIController").UI_GearHandle = new GameObject("GearHandle", typeof(RectTransform));

		GameObject manager = Obj("GameManager");
		TimerScript timer = manager.AddComponent<TimerScript>();
		GameManager gm = manager.AddComponent<GameManager>();
		// Trucks 1 to 5 and levels 1 to 8 all start inactive.
		gm.Cars = Enumerable.Range(1, 5).Select(Truck).ToArray();
		gm.Levels = Enumerable.Range(1, 8).Select(Level).ToArray();
		gm.CameraMain = Obj("MainCamera");
		gm.briefingPanel = Sliding("BriefingPanel", null, false);
		gm.TrafficText = Obj("TrafficText", null, false);
		gm.SideCam = Add<Camera>("SideCamera").gameObject;
		gm.parkingImage = Add<Image>("ParkingImage", null, false).gameObject;
		gm.EngineSound = Add<AudioSource>("EngineSound");
		gm.Directional = Add<Light>("DirectionalLight");
		gm.Directional.intensity = 0.5f;
		gm.damageSlider = Add<Slider>("DamageSlider");
		gm.damageSlider.value = 1f;
		gm.Map = Obj("Map", null, false);
		gm.RadarC = Obj("Radar", null, false);
		gm.timeBar = Obj("TimeBar", null, false);
		// The timer text is a child of the hidden time bar, so it shows only when the bar does.
		timer.countDownText = Add<Text>("TimerText", gm.timeBar);
		gm.SirenSound = Add<AudioSource>("Siren");
		gm.ObjText = Add<Text>("ObjectiveText");

		StartAnimationScript intro = Add<StartAnimationScript>("LevelIntro");
		foreach (string name in new[] { "Police", "Thief", "Gangster" }) Add<Animator>(name, intro.gameObject);
		// All eight levels share the same intro object.
		gm.LvlAnimationObjects = Enumerable.Repeat(intro.gameObject, 8).ToArray();
		Add<IndicatorScript>("Indicator").gameObject.AddComponent<Renderer>();

		// The traffic car (z 20), the damage object (z 30) and the water plane (z -50) have solid
		// colliders, so a touch sends them OnCollisionEnter.
		Solid<Rigidbody>(Obj("TrafficCar", null, true, 20f), false, "TrafficCar");
		Solid<Rigidbody>(Obj("DamageObject", null, true, 30f), false, "DamageObject");
		Solid<Rigidbody>(Obj("waterPlane", null, true, -50f));

		UIManager ui = Add<UIManager>("UIManager");
		ui.liftupbtn = Add<RawImage>("LiftBtn").gameObject;
		// Index 0 is the lift-down icon and index 1 the lift-up icon.
		ui.liftText = new[] { new Texture { name = "LiftDownIcon" }, new Texture { name = "LiftUpIcon" } };
		ui.lightOn = new Texture { name = "LightOnIcon" };
		ui.lightOff = new Texture { name = "LightOffIcon" };
		Add<RawImage>("LightsBtn");
		// The engine button starts hidden, and its TweenScale goes from one to one.
		ui.engineBtn = Add<TweenScale>("EngineBtn", null, false).gameObject;
		ui.hornSound = Add<AudioSource>("Horn");
		ui.GameplayUI = Obj("GameplayUI", null, false);
		ui.PausePanel = Panel("PausePanel", 3);
		ui.LevelSuccessPanel = SuccessPanel();
		ui.LevelFailPanel = Panel("LevelFailPanel", 2);
		ui.gameoverText = Add<Text>("GameOverText", ui.LevelFailPanel);
		ui.topBar = Sliding("TopBar");
		ui.bottomBar = Sliding("BottomBar");
		ui.TextforStops = Add<Text>("TextforStops", null, false).gameObject;
	}

	/// <summary>
	/// The crane and boat scenes both start from this manager and its UI.
	/// </summary>
	static ShipGameManager ShipManager()
	{
		ShipGameManager sg = Add<ShipGameManager>("GameManager");
		sg.Ocean = Obj("Ocean");
		sg.briefingPopup = Sliding("BriefingPopup");
		sg.inGameUI = Obj("InGameUI", null, false);
		sg.pausePanel = Panel("PausePanel", 3);
		sg.LevelSuccessPanel = SuccessPanel();
		sg.LevelFailPanel = Panel("LevelFailPanel", 2);
		sg.countDownText = Add<Text>("TimerText");
		sg.RadarCam = Obj("RadarCam");
		return sg;
	}

	// The crane runs on its rail (local z 100, between 70 and 130); its arm is turned so that the
	// claw's world z steps are its local height.
	static void Crane()
	{
		ShipManager();
		CraneMovement crane = Add<CraneMovement>("Crane");
		crane.transform.localPosition = new Vector3(0, 0, 100f);
		crane.CraneParent = crane.gameObject;
		crane.LongArm = Obj("LongArm", crane.gameObject);
		crane.LongArm.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		crane.Clawobject = Obj("Claw", crane.LongArm);
		// The claw carries both claw scripts on one solid, untagged collider.
		Solid<CraneClawCollision>(crane.Clawobject).gameObject.AddComponent<ClawCollision>();
		crane.RightCollider = Solid<Rigidbody>(Obj("Right"), false).gameObject;
		crane.LeftCollider = Solid<Rigidbody>(Obj("Left"), false).gameObject;
		crane.moveRightButtn = Obj("MoveRightBtn");
		crane.moveLeftButtn = Obj("MoveLeftBtn");
		crane.turnRightBtn = Obj("TurnRightBtn");
		crane.turnLeftBtn = Obj("TurnLeftBtn");
		crane.ClawupBtn = Obj("ClawUpBtn");
		crane.clawDownbtn = Obj("ClawDownBtn");
		// Two objects share the name "Container", so Find names the second one "Container#2".
		foreach (string name in new[] { "Container", "Container", "ContainerPositionObj" }) Solid<Rigidbody>(Obj(name));
	}

	// The boat's camera is off until the boat reaches its goal; its clip plays as it turns on and
	// ends in OnCameraAnimationComplete.
	static void Boat()
	{
		ShipGameManager sg = ShipManager();
		// Only the boat scene sets a 60 s countdown.
		sg.countDownSeconds = 60f;
		sg.Boat = Obj("Boat");
		Solid<Rigidbody>(sg.Boat);
		GameObject camera = Obj("Camera", sg.Boat, false);
		// CameraFly is the first clip added, so it also becomes the Animation's default clip.
		camera.AddComponent<Animation>().AddClip(new AnimationClip { length = 2f, endEvent = "OnCameraAnimationComplete" }, "CameraFly");
		camera.AddComponent<ShipReached>();
		// The goal is a trigger at z 500, so a touch with it stays in the contact list until the
		// two part.
		Solid<ShipReached>(Obj("Goal", null, true, 500f), true);
	}
}
