/*
 * Runs the mission loop as a state machine advanced each physics tick. In Idle, a random roll
 * reveals a mission marker, and a request from the marker generates a mission and shows its
 * briefing. Accepting the briefing spawns coffins and starts the timer. The mission ends when the
 * graveyard holds the mission's coffin count or time runs out, and a debriefing then pays out.
 * Start finds its collaborators by scene object name, and other scripts reach this object through
 * the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public enum GameState : int
{
	Mission,
	Debriefing,
	Idle,
	Briefing
}


public class GameLogic : MonoBehaviour {

	public GameState gameState = GameState.Idle;
	public MissionGeneration missionGenerator;
	public MissionTextGenerator missionTextGenerator;
	public MissionSystemBehaviour missionSystem;
	public CoffinSpawnerBehaviour coffinSpawner;
	public Graveyard graveyard;
	
	public GameObject timeDisplay;
	public GameObject timeBar;
	public GameObject missionMarker;
	public GameObject missionTrigger;  
	public GameObject iconSet;
	public GameObject debriefingPanel;
	public GameObject debriefingTextObj;
	public GameObject briefingPanel;
	public GameObject briefingTextObj;
	
	/// <summary>
	/// Seconds spent in the current state: FixedUpdate adds fixedDeltaTime each tick, and
	/// transitionState zeroes it.
	/// </summary>
	public float timeInGameState;
	private Mission currentMission;

	public static GameLogic instance;
	public float newMissionChance = 0.004f;	// Mean 250 tick until next mission


	/// <summary>
	/// PlayerController reads this, so the avatar stands still while a briefing or debriefing panel
	/// is open.
	/// </summary>
	public bool shouldHaveControlOverAvatar() {
		return gameState == GameState.Mission || gameState == GameState.Idle;
	}

	private void transitionState(GameState newState)
	{
		gameState = newState;
		timeInGameState = 0;
	}

	/// <summary>
	/// MissionGeneration maps facility counts 0–5 to its difficulty levels, so each purchase can
	/// raise later missions' difficulty.
	/// </summary>
	public void onFacilityPurchased() {
		GameObject.Find("MissionGenerator").GetComponent<MissionGeneration>().facilitiesBuilt++;
	}
	// Use this for initialization
	void Start () {
		instance = this;
		missionGenerator = GameObject.Find("MissionGenerator").GetComponent<MissionGeneration>();
		missionTextGenerator = GameObject.Find("MissionGenerator").GetComponent<MissionTextGenerator>();
		missionSystem = GameObject.Find("MissionSystem").GetComponent<MissionSystemBehaviour>();
		coffinSpawner = GameObject.Find("CoffinSpawner").GetComponent<CoffinSpawnerBehaviour>();
		graveyard = GameObject.Find ("GraveyardTrigger").GetComponent<Graveyard>();
	}

	/// <summary>
	/// Set through requestNewMission and consumed only in the Idle branch of FixedUpdate, so a
	/// request made in another state waits until the game is Idle.
	/// </summary>
	private bool wantNewMission;
	public void requestNewMission()
	{
		wantNewMission = true;
	}

	private void startMission()
	{
		transitionState(GameState.Mission);
		coffinSpawner.SpawnCoffins(currentMission.coffinCount);
		iconSet.GetComponent<IconManager>().setForMission(currentMission);
		iconSet.SetActive(true);
	}
	
	private Mission getNewMission()
	{
		return missionGenerator.GenerateMission();
	}
	
	private void startBriefing(Mission mission)
	{
		briefingTextObj.GetComponent<Text>().text = missionTextGenerator.GenerateMissionText(mission);
		briefingPanel.SetActive(true);
	}

	/// <summary>
	/// A coffin matches only when its ceremony set equals the requirements: same count and every
	/// requirement present. For example, requirements [Chapel] against ceremonies {Chapel,
	/// Mortician} fail on the count.
	/// </summary>
	private bool coffinMatchesRequirements(CoffinState cs, Mission m){
		if (m.requirements.Count != cs.ceremoniesDone.Count)
			return false;
		foreach(MissionRequirements req in m.requirements){
			if (!cs.ceremoniesDone.Contains(req))
				return false;
		}
		return true;
	}
	
	private void finishMission(MissionEndReason reason)
	{
		iconSet.SetActive(false);
		int penalty = 0;
		int penaltyPerSin = 500;
		// Each missing coffin costs 500, and so does each delivered coffin whose ceremonies don't
		// match. For example, 10 required and 8 delivered with one mismatch gives 2×500 + 500 =
		// 1500.
		penalty += (currentMission.coffinCount - graveyard.coffins.Count) * penaltyPerSin;
		foreach(CoffinState cs in graveyard.coffins){
			if (!coffinMatchesRequirements(cs, currentMission)){
				penalty += penaltyPerSin;
			}
		}

		// The payout goes negative when penalties exceed the reward, which lowers the balance.
		int payout = currentMission.reward - penalty;
		MoneyManager.instance.earn(payout);
		// Clearing the graveyard here keeps the next mission's count check from seeing this
		// mission's coffins.
		graveyard.resetCoffins();
		
		string reasonText;
		switch (reason)
		{
		case MissionEndReason.Done:
			reasonText = "Debriefing time!\n\n";
			break;
		case MissionEndReason.TimeLimit:
			reasonText = "Time's up!\n\n";
			break;
		default:
			reasonText = string.Empty;
			break;
		}
		reasonText += string.Format("Base payout: ${0}\n", currentMission.reward);
		if (penalty > 0){
			reasonText += string.Format("Penalty: -${0}\n", penalty);
		}
		reasonText += string.Format("Total: ${0}\n", payout);
		// The praise line appears only when the penalty is at most one sin's worth.
		if (penalty <= penaltyPerSin){
			reasonText += "\nI'm diggin' it!";
		}
		debriefingTextObj.GetComponent<Text>().text = reasonText;
		debriefingPanel.SetActive(true);
		
		transitionState(GameState.Debriefing);
	}
	
	private void updateMission()
	{
		// Determine if we've successfully finished the mission.
		if (currentMission.coffinCount == graveyard.coffins.Count)
		{
			// YAY! Requirements met.
			finishMission(MissionEndReason.Done);
		}
		else if (timeInGameState > currentMission.timeLimit)
		{
			finishMission(MissionEndReason.TimeLimit);
		}
	}

	private void updateTimeBar()
	{
		if (gameState == GameState.Mission)
		{
			timeDisplay.SetActive(true);
			// The fraction of time left, clamped at 0: 15 s into a 60 s limit scales the bar to
			// 0.75.
			float normTimeLeft = Mathf.Max(0, 1 - timeInGameState / currentMission.timeLimit);
			var rectTransform = timeBar.GetComponent<RectTransform>();
			rectTransform.localScale = new Vector3(normTimeLeft, 1, 1);
		}
		else
		{
			timeDisplay.SetActive(false);
		}
	}
	
	// Update is called once per tick
	void FixedUpdate () {
		// Time advances before the state update, so the time-limit check sees this tick's elapsed
		// time.
		timeInGameState += Time.fixedDeltaTime;
		updateTimeBar();
		switch (gameState)
		{
		case GameState.Mission:
			updateMission();
			break;
		
		case GameState.Debriefing:
			// Did someone press 'X'?
			if (Input.GetButtonDown("Fire1"))
			{
				debriefingPanel.SetActive(false);
				transitionState(GameState.Idle);
				// Only the trigger comes back here; the marker reappears through the random roll
				// in Idle.
				missionTrigger.SetActive(true);
			}
			break;
		
		case GameState.Idle:
			// Small chance to a new mission.
			if (newMissionChance > Random.value)
			{
				missionMarker.SetActive(true);
				missionTrigger.SetActive(true);
			}
			if (wantNewMission){
				wantNewMission = false;
				currentMission = getNewMission();
				// The trigger is switched off and its caption hidden, so it can't fire again while
				// the briefing is open.
				missionTrigger.SetActive(false);
				missionTrigger.GetComponent<InteractiveTrigger>().deactivate();
				missionTrigger.GetComponent<InteractiveTrigger>().caption.SetActive(false);
				missionMarker.SetActive(false);
				startBriefing(currentMission);
				transitionState(GameState.Briefing);	
			}
			break;
		
		case GameState.Briefing:
			// Did someone press 'X'?
			if (Input.GetButtonDown("Fire1"))
			{
				// The mission system receives the mission only on accept, so a cancelled briefing
				// leaves it unchanged.
				missionSystem.setCurrentMission(currentMission);
				briefingPanel.SetActive(false);
				startMission();
			}
			// Cancelling leaves the trigger and marker off, so another mission can be requested
			// only after the Idle roll shows them again.
			if (Input.GetButtonDown("Cancel")){
				briefingPanel.SetActive(false);
				transitionState(GameState.Idle);
			}
			break;
		}
	}
}
