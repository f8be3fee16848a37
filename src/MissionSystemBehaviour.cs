/*
 * Holds the accepted mission for other scripts to read, starting from a small default mission set
 * in Start. setCurrentMission copies each field, so the requirements list itself is shared with
 * the mission passed in.
 */
using UnityEngine;
using System.Collections.Generic;
public class MissionSystemBehaviour : MonoBehaviour {
	public Mission currentMissionState;
	// Use this for initialization
	void Start () {
		currentMissionState.coffinCount = 3;
		currentMissionState.reward = 1000;
		currentMissionState.timeLimit = 30;
		currentMissionState.requirements = new List<MissionRequirements>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public Mission getCurrentMission(){
		return currentMissionState;
	}

	public void setCurrentMission(Mission newMission){
		currentMissionState.coffinCount = newMission.coffinCount;
		currentMissionState.reward = newMission.reward;
		currentMissionState.timeLimit = newMission.timeLimit;
		currentMissionState.requirements = newMission.requirements;
	}
	
}
