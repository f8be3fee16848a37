/*
 * Drives the example scene frame by frame and checks what the game scripts do. xUnit makes a fresh
 * JobTests for each test, so each test gets a new Scene, a fixed seed and one opening frame. The
 * helpers hold axes or press buttons before calling Engine.frame, because each frame releases all
 * input at its end. Walking is traced in world units per axis, so 100 frames cross 12 units: the
 * gap between rows, or from the pile to the graveyard.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test builds the scene as the example does and plays it frame by frame, as a player would.
// The player starts at (0, 0) and walks 6 units in 50 frames.
public class JobTests {
	/// <summary>
	/// Field initializers run before the constructor body, so the Scene and its Engine.reset exist
	/// before the seed and the first frame.
	/// </summary>
	Scene scene = new Scene();

	public JobTests() {
		// A fixed seed makes the random draws, and so the missions, repeat from run to run.
		Random.InitState(7);
		// Runs every Start once, so lookups and hidden captions are in place before a test acts.
		Engine.frame();
	}

	/// <summary>
	/// Axes are held again before each frame because Engine.frame clears them; with both at 0 this
	/// just lets frames pass.
	/// </summary>
	void run(int frames, float horizontal = 0, float vertical = 0) {
		for (int i = 0; i < frames; i++) {
			Input.hold("Horizontal", horizontal);
			Input.hold("Vertical", vertical);
			Engine.frame();
		}
	}

	/// <summary>
	/// The button counts in this one frame only.
	/// </summary>
	void press(string button) {
		Input.press(button);
		Engine.frame();
	}

	GameObject trigger(string name) {
		return scene.triggers.Find(t => t.gameObject.name == name).gameObject;
	}

	List<GameObject> carried() {
		return Engine.objects.Where(o => o.transform.parent == scene.player.transform).ToList();
	}

	int money() {
		return MoneyManager.instance.getMoney();
	}

	// Walks into the MissionTrigger, shown at once, and asks for a mission.
	void brief() {
		// A chance of 1 makes the offer appear on the next tick. The walk then ends at (0, 6), and
		// the last frame lets the game answer the press.
		scene.gameLogic.newMissionChance = 1;
		run(50, 0, 1);
		press("Fire1");
		run(1);
	}

	Mission accept() {
		brief();
		press("Fire1");
		return scene.missionSystem.getCurrentMission();
	}

	static CoffinState state(IEnumerable<MissionRequirements> done) {
		return new CoffinState { ceremoniesDone = new HashSet<MissionRequirements>(done) };
	}

	static void near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 1e-3f, string.Format("{0} {1} {2}", actual.x, actual.y, actual.z));
	}

	[Fact]
	public void startResolvesLookupsAndHidesCaptionsAndPanels() {
		Assert.Same(scene.missionGenerator, scene.gameLogic.missionGenerator);
		Assert.Same(scene.missionTextGenerator, scene.gameLogic.missionTextGenerator);
		Assert.Same(scene.missionSystem, scene.gameLogic.missionSystem);
		Assert.Same(scene.coffinSpawner, scene.gameLogic.coffinSpawner);
		Assert.Same(scene.graveyard, scene.gameLogic.graveyard);
		Assert.All(scene.triggers, t => Assert.False(t.caption.activeSelf));
		Assert.False(scene.briefingPanel.activeSelf || scene.debriefingPanel.activeSelf);
		Assert.Equal("$000000", scene.moneyLabel.text);
	}

	[Fact]
	public void missionOfferAppearsAtRandomWhileIdle() {
		scene.gameLogic.newMissionChance = 0;
		// A hundred frames at chance 0 never bring an offer, while one frame at chance 1 always
		// does.
		run(100);
		Assert.False(scene.marker.activeSelf || scene.missionTrigger.activeSelf);
		scene.gameLogic.newMissionChance = 1;
		run(1);
		Assert.True(scene.marker.activeSelf && scene.missionTrigger.activeSelf);
	}

	[Fact]
	public void briefingShowsTheMissionAndHoldsThePlayer() {
		scene.gameLogic.newMissionChance = 1;
		run(50, 0, 1);
		GameObject caption = scene.missionTrigger.GetComponent<InteractiveTrigger>().caption;
		Assert.True(caption.activeSelf);
		press("Fire1");
		run(1);
		Assert.Equal(GameState.Briefing, scene.gameLogic.gameState);
		Assert.True(scene.briefingPanel.activeSelf);
		Assert.EndsWith("Press 'X' to Accept or 'Z' Cancel.", scene.briefingText.text);
		Assert.False(scene.marker.activeSelf || scene.missionTrigger.activeSelf || caption.activeSelf);
		Vector3 before = scene.player.transform.position;
		// Ten frames of diagonal input during the briefing must leave the player in place.
		run(10, 1, 1);
		near(before, scene.player.transform.position);
	}

	[Fact]
	public void cancellingGoesBackToIdleAndAcceptingStartsTheMission() {
		brief();
		press("Cancel");
		Assert.False(scene.briefingPanel.activeSelf);
		Assert.Equal(GameState.Idle, scene.gameLogic.gameState);
		// The player never left (0, 6). Hidden triggers drop out of Engine.physics, so when the
		// mission trigger shows again, the next step reports a fresh enter and Fire1 works without
		// walking.
		run(1);
		press("Fire1");
		run(1);
		press("Fire1");
		Mission mission = scene.missionSystem.getCurrentMission();
		Assert.Equal(GameState.Mission, scene.gameLogic.gameState);
		Assert.Equal(mission.coffinCount, scene.coffinSpawner.coffinlist.Count);
		bool special = mission.requirements.Contains(MissionRequirements.Bagger288) || mission.requirements.Contains(MissionRequirements.SunBurn);
		// The expected icons are the requirements in order, then Grave unless the Bagger 288 or
		// the sun is asked for.
		IEnumerable<string> icons = mission.requirements.Select(r => r.ToString()).Concat(special ? new string[0] : new[] { "Grave" });
		Assert.Equal(icons, scene.iconSet.GetComponent<IconManager>().icons.Where(i => i.activeSelf).Select(i => i.GetComponent<Image>().sprite.name));
		Assert.True(scene.iconSet.activeSelf);
	}

	[Fact]
	public void missionsScaleWithTheFacilitiesBuiltUpToFive() {
		for (int built = 0; built <= 6; built++) {
			scene.missionGenerator.facilitiesBuilt = built;
			run(1);
			// Worked case: two built gives level 3, so 25 to 46 coffins and 151 to 280 seconds.
			// Six built is capped at the level for five.
			int level = System.Math.Min(built, 5) + 1;
			for (int i = 0; i < 50; i++) {
				Mission m = scene.missionGenerator.GenerateMission();
				Assert.InRange(m.coffinCount, (int)(8 * 0.7f * (1.5f * level)), (int)(8 * 1.3f * (1.5f * level)));
				Assert.InRange(m.timeLimit, (int)(60 * 0.7f * (1.2f * level)), (int)(60 * 1.3f * (1.2f * level)));
				Assert.InRange(m.reward, (int)(m.coffinCount * 250 * 0.7f * level), (int)(m.coffinCount * 250 * 1.3f * level));
			}
		}
	}

	[Fact]
	public void requirementsComeFromTheTablesWithOneDraw() {
		run(1);
		for (int i = 0; i < 300; i++) {
			List<MissionRequirements> r = scene.missionGenerator.GenerateMission().requirements;
			// The comparisons rely on declaration order: at or past Zombifier means Zombifier,
			// Bagger288 or SunBurn. With nothing built, only Chapel and Mortician are drawn.
			Assert.DoesNotContain(r, q => q >= MissionRequirements.Zombifier);
		}
		scene.missionGenerator.facilitiesBuilt = 5;
		run(1);
		HashSet<MissionRequirements> specials = new HashSet<MissionRequirements>();
		for (int i = 0; i < 300; i++) {
			List<MissionRequirements> r = scene.missionGenerator.GenerateMission().requirements;
			if (r.Contains(MissionRequirements.Zombifier))
				Assert.Subset(new HashSet<MissionRequirements>(r), new HashSet<MissionRequirements> { MissionRequirements.Chapel, MissionRequirements.Mortician });
			Assert.True(r.Count(q => q >= MissionRequirements.Bagger288) <= 1);
			specials.UnionWith(r.Where(q => q >= MissionRequirements.Bagger288));
		}
		// At most one of the two specials per mission, yet both turn up within 300 draws.
		Assert.Equal(new[] { MissionRequirements.Bagger288, MissionRequirements.SunBurn }, specials.OrderBy(q => q));
	}

	[Fact]
	public void briefingTextIsYorickForTheFirstPlainMissionOnly() {
		Mission mission = new Mission { coffinCount = 9, reward = 2000, timeLimit = 60, requirements = new List<MissionRequirements>() };
		string first = scene.missionTextGenerator.GenerateMissionText(mission);
		Assert.StartsWith("Alas, poor Yorick!", first);
		// Nine coffins read as Yorick and his 8 fellows; a second call with the same mission gets
		// the plain text.
		Assert.EndsWith("Bury him with his 8 fellows in 60 seconds to earn 2000 Obols\n\nPress 'X' to Accept or 'Z' Cancel.", first);
		string next = scene.missionTextGenerator.GenerateMissionText(mission);
		Assert.StartsWith("It's business time!\n\nA ", next);
		Assert.EndsWith(" accident has claimed 9 unfortunate souls.\n\nBury them in 60 sec to earn 2000 Obols\n\nPress 'X' to Accept or 'Z' Cancel.", next);
		mission.requirements.Add(MissionRequirements.Chapel);
		mission.requirements.Add(MissionRequirements.SunBurn);
		string asked = scene.missionTextGenerator.GenerateMissionText(mission);
		// The requirement sentences follow list order, Chapel before the rocket.
		Assert.Contains("souls.\n\nThey are all Crustians, so you will need to perform a ceremony in the Chapel. They're northeners, so they would use a good tan. Prepare your rocket! \n\nBury them", asked);
	}

	[Fact]
	public void pickUpStacksCoffinsFromThePile() {
		scene.coffinSpawner.SpawnCoffins(3);
		// Fifty frames right reach the pile; each press takes one coffin, stacked 0.45 above the
		// last.
		run(50, 1, 0);
		press("Fire1");
		press("Fire1");
		Assert.Single(scene.coffinSpawner.coffinlist);
		Assert.Equal(new[] { 0f, 0.45f }, carried().Select(c => c.transform.localPosition.y));
	}

	[Fact]
	public void pickUpStopsAtSixAndAtAnEmptyPile() {
		scene.coffinSpawner.SpawnCoffins(7);
		run(50, 1, 0);
		for (int i = 0; i < 7; i++)
			press("Fire1");
		Assert.Equal(6, carried().Count);
		Assert.Single(scene.coffinSpawner.coffinlist);
		run(100, -1, 0);
		press("Fire1");
		run(100, 1, 0);
		press("Fire1");
		press("Fire1");
		Assert.Single(carried());
		Assert.Empty(scene.coffinSpawner.coffinlist);
	}

	[Fact]
	public void ceremoniesAddToEachCarriedCoffinOnce() {
		foreach (string name in new[] { "CathedralTrigger", "MorticianTrigger", "ZombifierTrigger" })
			trigger(name).SetActive(true);
		scene.coffinSpawner.SpawnCoffins(2);
		run(50, 1, 0);
		press("Fire1");
		press("Fire1");
		// Route: from (6, 0) diagonally to the Mortician at (-6, -12), left to the Chapel at (-12,
		// -12) with two presses, then right past the Mortician to the Zombifier at (0, -12).
		run(100, -1, -1);
		press("Fire1");
		run(50, -1, 0);
		press("Fire1");
		press("Fire1");
		run(100, 1, 0);
		press("Fire1");
		Assert.Equal(2, carried().Count);
		foreach (GameObject coffin in carried()) {
			MissionRequirements[] done = coffin.GetComponent<CarriedCoffinBehavior>().coffinState.ceremoniesDone.OrderBy(r => r).ToArray();
			// Sets hold each ceremony once, so the second press at the chapel adds nothing.
			Assert.Equal(new[] { MissionRequirements.Chapel, MissionRequirements.Mortician, MissionRequirements.Zombifier }, done);
			Assert.Equal("Ceremony", coffin.GetComponent<MeshRenderer>().material.name);
		}
	}

	[Fact]
	public void burialHandsTheCoffinsToTheGraveyardRocketOrBagger() {
		trigger("RocketTrigger").SetActive(true);
		trigger("Bagger288Trigger").SetActive(true);
		scene.coffinSpawner.SpawnCoffins(6);
		run(50, 1, 0);
		press("Fire1");
		run(100, -1, 0);
		// The first coffin goes from the pile to the graveyard; the second goes from the pile down
		// to the rocket at (6, -12).
		press("Fire1");
		Assert.Empty(carried());
		run(100, 1, 0);
		press("Fire1");
		run(100, 0, -1);
		press("Fire1");
		// The rocket's Start runs only now that it is shown, so it starts at height 0. It climbs
		// 0.4 a frame, and once past 60 up, about 151 frames in, it drops back to 0.
		run(10);
		Transform rocket = scene.rocket.transform;
		Assert.True(rocket.localPosition.y > 0);
		run(200);
		Assert.Equal(0, rocket.localPosition.y);
		run(100, 0, 1);
		press("Fire1");
		run(50, 1, -1);
		run(50, 0, -1);
		// The third coffin goes up to the pile, then via (12, -6) to the Bagger at (12, -12). The
		// graveyard list is expected to hold all three coffins in delivery order.
		press("Fire1");
		Assert.Empty(carried());
		Assert.Equal(new[] { "", "SunBurn", "Bagger288" }, scene.graveyard.coffins.Select(c => string.Join(" ", c.ceremoniesDone)));
	}

	[Fact]
	public void emptyHandsAtTheRocketDoNothing() {
		trigger("RocketTrigger").SetActive(true);
		// Half input on x and full input on z end at (6, -12), the rocket trigger.
		run(100, 0.5f, -1);
		press("Fire1");
		run(10);
		Assert.Equal(0, scene.rocket.transform.localPosition.y);
		Assert.Empty(scene.graveyard.coffins);
	}

	[Fact]
	public void missionEndsWithTheDebriefingAndThePayout() {
		Mission mission = accept();
		scene.gameLogic.newMissionChance = 0;
		// Every coffin carries exactly the asked ceremonies, so the debriefing shows no penalty.
		for (int i = 0; i < mission.coffinCount; i++)
			scene.graveyard.disposeCoffin(state(mission.requirements));
		run(1);
		Assert.True(scene.debriefingPanel.activeSelf);
		Assert.Equal(string.Format("Debriefing time!\n\nBase payout: ${0}\nTotal: ${0}\n\nI'm diggin' it!", mission.reward), scene.debriefingText.text);
		Assert.Equal(mission.reward, money());
		press("Fire1");
		Assert.Equal(GameState.Idle, scene.gameLogic.gameState);
		Assert.False(scene.debriefingPanel.activeSelf);
		Assert.True(scene.missionTrigger.activeSelf);
	}

	[Fact]
	public void timeUpChargesEachCoffinNotBuried() {
		Mission mission = accept();
		for (int i = 1; i < mission.coffinCount; i++)
			scene.graveyard.disposeCoffin(state(mission.requirements));
		// At 0.02 seconds a frame, the limit is timeLimit * 50 frames. Five frames short it has
		// not run out; five past it has, with one coffin missing and 500 charged.
		run(mission.timeLimit * 50 - 5);
		Assert.False(scene.debriefingPanel.activeSelf);
		run(10);
		Assert.Equal(string.Format("Time's up!\n\nBase payout: ${0}\nPenalty: -$500\nTotal: ${1}\n\nI'm diggin' it!", mission.reward, mission.reward - 500), scene.debriefingText.text);
		Assert.Equal(mission.reward - 500, money());
	}

	[Fact]
	public void eachCoffinWhoseCeremoniesDifferIsCharged() {
		Mission mission = accept();
		List<MissionRequirements> asked = mission.requirements;
		MissionRequirements other = new[] { MissionRequirements.Chapel, MissionRequirements.Mortician, MissionRequirements.Zombifier, MissionRequirements.Bagger288 }.First(r => !asked.Contains(r));
		scene.graveyard.disposeCoffin(state(asked.Concat(new[] { other })));
		// Worked case: asked {Chapel} with other Mortician gives {Chapel, Mortician} and
		// {Mortician}. Both differ from what was asked, so 2 × 500 is charged.
		scene.graveyard.disposeCoffin(state(asked.Count > 0 ? asked.Skip(1).Concat(new[] { other }) : new[] { other }));
		for (int i = 2; i < mission.coffinCount; i++)
			scene.graveyard.disposeCoffin(state(asked));
		run(1);
		Assert.Equal(string.Format("Debriefing time!\n\nBase payout: ${0}\nPenalty: -$1000\nTotal: ${1}\n", mission.reward, mission.reward - 1000), scene.debriefingText.text);
		Assert.Equal(mission.reward - 1000, money());
	}

	[Fact]
	public void timeBarShowsTheShareOfTimeLeftDuringAMission() {
		Assert.False(scene.timeDisplay.activeSelf);
		Mission mission = accept();
		// 500 frames are 10 seconds; with a 60 second limit the bar would be 1 - 10/60, about
		// 0.833.
		run(500);
		Assert.True(scene.timeDisplay.activeSelf);
		Assert.Equal(1 - 10f / mission.timeLimit, scene.timeBar.transform.localScale.x, 3);
	}

	[Fact]
	public void moneyLabelShowsSixDigitsEveryFrame() {
		MoneyManager.instance.earn(1234);
		run(1);
		Assert.Equal("$001234", scene.moneyLabel.text);
		MoneyManager.instance.earn(-234);
		run(1);
		Assert.Equal("$001000", scene.moneyLabel.text);
	}

	[Fact]
	public void purchaseNeedsTheMoneyThenShowsTheFacilityAndRaisesTheDifficulty() {
		trigger("Chapel spot").GetComponent<InteractiveTrigger>().oneShot = true;
		MoneyManager.instance.earn(999);
		// Goes to the Chapel spot at (-12, -6). With 999 against a 1000 price, the press buys
		// nothing, and the spot stays even though it is one-shot.
		run(100, -1, -0.5f);
		press("Fire1");
		run(1);
		Assert.NotNull(GameObject.Find("Chapel spot"));
		Assert.False(trigger("CathedralTrigger").activeSelf);
		Assert.Equal(999, money());
		MoneyManager.instance.earn(201);
		// With 1200 the purchase goes through: 200 is left and one facility is built, so missions
		// are drawn at level 2, with 16 to 31 coffins.
		press("Fire1");
		run(1);
		Assert.Null(GameObject.Find("Chapel spot"));
		Assert.True(trigger("CathedralTrigger").activeSelf);
		Assert.Equal(200, money());
		Assert.Equal(1, scene.missionGenerator.facilitiesBuilt);
		Assert.InRange(scene.missionGenerator.GenerateMission().coffinCount, 16, 31);
	}

	[Fact]
	public void arrowsWalkTurnedByTheCameraYaw() {
		run(50, 1, 0);
		near(new Vector3(6, 0, 0), scene.player.transform.position);
		// Walking right faces yaw 270; once the camera yaws 90, up moves along +x, to (12, 0).
		Assert.Equal(270, scene.player.transform.eulerAngles.y, 2);
		scene.camera.transform.localRotation = Quaternion.Euler(45, 90, 0);
		run(50, 0, 1);
		near(new Vector3(12, 0, 0), scene.player.transform.position);
	}

	[Fact]
	public void cameraClosesATenthOfTheGapEachTick() {
		run(50, 1, 0);
		Vector3 camera = scene.camera.transform.localPosition;
		Vector3 desired = scene.player.transform.position + scene.camera.transform.localRotation * new Vector3(0, 0, -100);
		run(1);
		// Each tick the camera closes a tenth of the gap: 0.9 of the old position plus 0.1 of the
		// desired one.
		near(camera * 0.9f + desired * 0.1f, scene.camera.transform.localPosition);
	}

	[Fact]
	public void debugKeysSpawnAndRemoveCoffins() {
		scene.coffinSpawner.coffinDeleteNumber = 3;
		Input.press(KeyCode.Q);
		run(1);
		Assert.Equal(5, scene.coffinSpawner.coffinlist.Count);
		Input.press(KeyCode.W);
		run(1);
		// Q adds five coffins; W removes coffinDeleteNumber, here 3, which leaves 2.
		Assert.Equal(2, scene.coffinSpawner.coffinlist.Count);
	}

	[Fact]
	public void triggerCaptionShowsWhileInsideAndOneShotFiresOnce() {
		GameObject graveCaption = trigger("GraveyardTrigger").GetComponent<InteractiveTrigger>().caption;
		run(50, -1, 0);
		Assert.True(graveCaption.activeSelf);
		run(50, 1, 0);
		Assert.False(graveCaption.activeSelf);
		InteractiveTrigger pickup = trigger("CoffinPickupTrigger").GetComponent<InteractiveTrigger>();
		pickup.oneShot = true;
		scene.coffinSpawner.SpawnCoffins(3);
		run(50, 1, 0);
		Assert.True(pickup.caption.activeSelf);
		Input.press("Fire1");
		// Engine.frame(0) runs no physics step, so nothing enters or exits. The one-shot trigger
		// still takes one coffin, and the next press takes none.
		Engine.frame(0);
		Assert.Single(carried());
		press("Fire1");
		Assert.Single(carried());
		Assert.False(pickup.caption.activeSelf);
		// The twin, on a one-shot purchase spot: pressed in frames with no physics step, it stays
		// ready when the purchase fails.
		GameObject spot = new GameObject("Marker spot");
		// Placed on the player, so run(1) below reports the enter. The first press fails with no
		// money; the second, after earning 1500, buys.
		spot.transform.localPosition = scene.player.transform.position;
		spot.AddComponent<SphereCollider>().isTrigger = true;
		spot.AddComponent<MissionMarkerTrigger>().caption = new GameObject("Marker spot caption");
		Purchasable purchasable = spot.AddComponent<Purchasable>();
		purchasable.spawnObject = spot;
		purchasable.purchasableObject = trigger("MorticianTrigger");
		purchasable.price = 1500;
		run(1);
		Input.press("Fire1");
		Engine.frame(0);
		MoneyManager.instance.earn(1500);
		Input.press("Fire1");
		Engine.frame(0);
		Assert.True(trigger("MorticianTrigger").activeSelf);
		Assert.Equal(0, money());
	}
}
