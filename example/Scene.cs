/*
 * Builds the whole playing field in code. Each new GameObject joins Engine.objects at once, so the
 * scene exists before any frame, and the first Engine.frame calls each Start. Triggers are sphere
 * zones with captions, each listed in triggers. Facilities stay inactive behind purchase spots.
 * The player alone carries a Rigidbody, so it is the only body whose overlaps with triggers get
 * reported. Prefabs are taken back out of Engine.objects, and GameLogic is wired to its panels and
 * markers last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The scene, built as the editor would lay it out. On the ground (x, z), 6 units apart:
// the MissionTrigger at (0, 6); the graveyard at (-6, 0), the player at (0, 0), the pile at (6, 0);
// the purchase spots at z = -6 and behind each, at z = -12, its facility.
public class Scene {
	public GameObject player;
	public GameObject camera;
	public GameObject marker;
	public GameObject missionTrigger;
	public GameObject rocket;
	public GameObject briefingPanel;
	public GameObject debriefingPanel;
	public GameObject timeDisplay;
	public GameObject timeBar;
	public GameObject iconSet;
	public Text moneyLabel;
	public Text briefingText;
	public Text debriefingText;
	/// <summary>
	/// Filled by trigger() in creation order; Program.show and the tests search it.
	/// </summary>
	public List<InteractiveTrigger> triggers = new List<InteractiveTrigger>();
	public GameLogic gameLogic;
	public MissionGeneration missionGenerator;
	public MissionTextGenerator missionTextGenerator;
	public MissionSystemBehaviour missionSystem;
	public CoffinSpawnerBehaviour coffinSpawner;
	public Graveyard graveyard;

	public Scene() {
		// Must come first: each GameObject constructor adds to Engine.objects, so clearing
		// afterwards would drop this scene's own objects. It also empties the started set, the
		// overlaps and the input left by an earlier Scene.
		Engine.reset();
		GameObject generator = new GameObject("MissionGenerator");
		missionGenerator = generator.AddComponent<MissionGeneration>();
		missionTextGenerator = generator.AddComponent<MissionTextGenerator>();
		missionSystem = new GameObject("MissionSystem").AddComponent<MissionSystemBehaviour>();

		GameObject moneyLabelObject = new GameObject("MoneyLabel");
		moneyLabel = moneyLabelObject.AddComponent<Text>();
		// The money manager is handed the label's GameObject, not the Text.
		new GameObject("MoneyManager").AddComponent<MoneyManager>().moneyLabelObject = moneyLabelObject;

		// Spawner and pickup trigger share the pile position (6, 0); the key test expects five
		// coffins from one Q press.
		coffinSpawner = place(new GameObject("CoffinSpawner"), 6, 0).AddComponent<CoffinSpawnerBehaviour>();
		coffinSpawner.coffin = asset("Coffin", "Coffin");
		coffinSpawner.coffinSpawnNumber = 5;
		coffinSpawner.coffinDeleteNumber = 5;
		trigger("CoffinPickupTrigger", 6, 0, "X: take a coffin");
		graveyard = trigger("GraveyardTrigger", -6, 0, "X: bury the coffins").AddComponent<Graveyard>();
		missionTrigger = trigger("MissionTrigger", 0, 6, "X: ask for a mission");
		// Hidden until an offer appears, as is the marker at the same spot.
		missionTrigger.SetActive(false);
		marker = place(new GameObject("MissionMarker"), 0, 6);
		marker.SetActive(false);

		// For x = -12 the spot sits at (-12, -6) and the chapel trigger it unlocks at (-12, -12).
		facility("Chapel", -12, 1000, trigger("CathedralTrigger", -12, -12, "X: hold a ceremony in the chapel"));
		facility("Mortician", -6, 1500, trigger("MorticianTrigger", -6, -12, "X: have the mortician pimp them up"));
		facility("Zombifier", 0, 2000, trigger("ZombifierTrigger", 0, -12, "X: zombify them"));
		GameObject rocketTrigger = trigger("RocketTrigger", 6, -12, "X: send them to the sun");
		rocket = new GameObject("Rocket_Pref");
		rocket.AddComponent<RocketBehavior>();
		// As a child of the rocket trigger, the rocket is inactive in the hierarchy while that
		// trigger is hidden. Engine therefore runs neither its Start nor its Update before the
		// purchase, and its localPosition.y is its height above the trigger.
		rocket.transform.parent = rocketTrigger.transform;
		facility("Rocket", 6, 2500, rocketTrigger);
		facility("Bagger 288", 12, 3000, trigger("Bagger288Trigger", 12, -12, "X: release the Bagger 288"));

		player = new GameObject("Player");
		player.AddComponent<SphereCollider>();
		// Engine.physics tests only colliders on objects with a Rigidbody against triggers, so
		// without this body no trigger would see the player.
		player.AddComponent<Rigidbody>();
		PlayerController controller = player.AddComponent<PlayerController>();
		GameObject carriedCoffin = asset("CarriedCoffin", "Coffin");
		// The Ceremony material name is what the ceremony test looks for on carried coffins.
		carriedCoffin.AddComponent<CarriedCoffinBehavior>().ceremonificatedMaterial = new Material { name = "Ceremony" };
		controller.coffinPrefab = carriedCoffin.transform;
		camera = new GameObject("Main Camera");
		camera.transform.localRotation = Quaternion.Euler(45, 0, 0);
		// Puts the camera 100 units back along its view: Euler(45, 0, 0) turns (0, 0, -100) into
		// about (0, 70.7, -70.7), above and behind the origin.
		camera.transform.localPosition = camera.transform.localRotation * new Vector3(0, 0, -100);
		camera.AddComponent<CameraPlayerFollow>().target = player.transform;
		controller.mainCamera = camera.transform;

		timeDisplay = new GameObject("TimeDisplay");
		timeBar = new GameObject("TimeBar");
		// AddComponent replaces the Transform with this RectTransform, then parents the bar under
		// the display; Program reads its localScale.x as the share of time left.
		timeBar.AddComponent<RectTransform>().parent = timeDisplay.transform;
		iconSet = new GameObject("IconSet");
		IconManager iconManager = iconSet.AddComponent<IconManager>();
		iconManager.icons = new List<GameObject>();
		for (int i = 1; i <= 4; i++) {
			GameObject icon = new GameObject("Icon" + i);
			icon.AddComponent<Image>();
			icon.transform.parent = iconSet.transform;
			iconManager.icons.Add(icon);
		}
		iconManager.spriteChapel = new Sprite { name = "Chapel" };
		iconManager.spriteMortician = new Sprite { name = "Mortician" };
		iconManager.spriteZombifier = new Sprite { name = "Zombifier" };
		iconManager.spriteBagger288 = new Sprite { name = "Bagger288" };
		iconManager.spriteSunBurn = new Sprite { name = "SunBurn" };
		iconManager.spriteGrave = new Sprite { name = "Grave" };
		iconSet.SetActive(false);
		briefingPanel = panel("BriefingPanel", out briefingText);
		debriefingPanel = panel("DebriefingPanel", out debriefingText);

		// The game's state, which answers on its next tick what the triggers did.
		gameLogic = new GameObject("GameLogic").AddComponent<GameLogic>();
		gameLogic.timeDisplay = timeDisplay;
		gameLogic.timeBar = timeBar;
		gameLogic.missionMarker = marker;
		gameLogic.missionTrigger = missionTrigger;
		gameLogic.iconSet = iconSet;
		gameLogic.briefingPanel = briefingPanel;
		gameLogic.briefingTextObj = briefingText.gameObject;
		gameLogic.debriefingPanel = debriefingPanel;
		gameLogic.debriefingTextObj = debriefingText.gameObject;
	}

	static GameObject place(GameObject o, float x, float z) {
		// With no parent, localPosition is also the world position, and y stays 0.
		o.transform.localPosition = new Vector3(x, 0, z);
		return o;
	}

	// A prefab: kept out of the scene, as an asset is.
	static GameObject asset(string name, string material) {
		GameObject o = new GameObject(name);
		o.AddComponent<MeshRenderer>().material = new Material { name = material };
		// Out of Engine.objects, it is unseen by frames, physics and GameObject.Find, while each
		// copy made by Object.Instantiate joins the scene through the GameObject constructor.
		Engine.objects.Remove(o);
		return o;
	}

	// A place the player walks into and presses X at, with its caption.
	GameObject trigger(string name, float x, float z, string caption) {
		GameObject o = place(new GameObject(name), x, z);
		SphereCollider zone = o.AddComponent<SphereCollider>();
		zone.isTrigger = true;
		// Radius 1.5 plus the player's default 0.5 means the player is inside once the centres are
		// less than 2 units apart.
		zone.radius = 1.5f;
		InteractiveTrigger t = o.AddComponent<InteractiveTrigger>();
		t.oneShot = false;
		t.caption = new GameObject(name + "Caption");
		t.caption.AddComponent<Text>().text = caption;
		// The first test expects every caption hidden after the first frame.
		t.caption.AddComponent<DisableOnStartup>();
		triggers.Add(t);
		return o;
	}

	// The facility stays hidden until its purchase spot in front of it is bought.
	void facility(string name, float x, int price, GameObject facility) {
		// Hiding a trigger also hides its children, such as the rocket.
		facility.SetActive(false);
		GameObject spot = trigger(name + " spot", x, -6, string.Format("X: buy the {0} for ${1}", name, price));
		Purchasable purchasable = spot.AddComponent<Purchasable>();
		// The spot is its own spawnObject; after a purchase the tests find it gone.
		purchasable.spawnObject = spot;
		purchasable.purchasableObject = facility;
		purchasable.price = price;
		purchasable.isFacility = true;
	}

	static GameObject panel(string name, out Text text) {
		GameObject o = new GameObject(name);
		// Expected hidden after the first frame; the text sits on a child object.
		o.AddComponent<DisableOnStartup>();
		GameObject textObj = new GameObject(name + "Text");
		textObj.transform.parent = o.transform;
		text = textObj.AddComponent<Text>();
		return o;
	}
}
