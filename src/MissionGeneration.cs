/*
 * Builds random missions scaled by a difficulty level derived from the number of facilities built.
 * While no mission is taken, Update converts the facility count into a difficulty every frame.
 * GenerateMission turns that difficulty into linear multipliers for coffin count, reward and time,
 * then rolls ceremony requirements from per-level probability tables. Start sets the base
 * multipliers that GenerateMission scales.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionGeneration : MonoBehaviour {
	public int facilitiesBuilt;
	public bool isMissionTaken;


	public struct DifficultyMods
	{
		public float coffin;
		public float time;
		public float reward;
	}

	/// <summary>
	/// Values start at 1, so a level doubles as a multiplier and, minus 1, as an index into the
	/// tables below.
	/// </summary>
	enum Difficulty : int
	{
		VEASY = 1,
		EASY,
		MEDIUM,
		HARD,
		VHARD,
		IMPOSSIBRU
	}


	/// <summary>
	/// Chance of each requirement at each difficulty, indexed VEASY through IMPOSSIBRU.
	/// </summary>
	float[] chapelDiffMods = new float[6]{0.4f,0.5f,0.6f,0.7f,0.8f,0.9f};
	float[] morticianDiffMods = new float[6]{0.2f,0.35f,0.5f,0.6f,0.65f,0.7f};
	float[] zombifierDiffMods = new float[6]{0f,0.05f,0.2f,0.3f,0.4f,0.5f};
	float[] specialBurialDiffMods = new float[6]{0f,0f,0.1f,0.3f,0.5f,0.7f};

	private Difficulty currentDifficulty;

	private DifficultyMods baseDifficultyMods;
	private DifficultyMods currentDifficultyMods;

	// Use this for initialization
	void Start () {
		baseDifficultyMods.coffin = 1.5f;
		baseDifficultyMods.time = 1.2f;
		baseDifficultyMods.reward = 1f;

		currentDifficultyMods = new DifficultyMods();
	}
	
	// Update is called once per frame
	void Update () {
		if (!isMissionTaken)
		{
			DetermineDifficulty();
		}
	}

	public Mission GenerateMission()
	{
		Mission mission = new Mission();
		
		SetCurrentDifficultyMods((int)currentDifficulty);

		// Each quantity draws its own random factor, and the casts truncate. At VEASY with factors
		// of 1.0 this gives 8 × 1.5 = 12 coffins, a reward of 12 × 250 × 1 = 3000 and a time limit
		// of 60 × 1.2 = 72 s.
		mission.coffinCount = (int)(8 * Random.Range(0.7f, 1.3f) * currentDifficultyMods.coffin);
		
		
		mission.reward = (int)(mission.coffinCount * 250 * Random.Range(0.7f, 1.3f) * currentDifficultyMods.reward);
		
		mission.timeLimit = (int)(60 * Random.Range(0.7f, 1.3f) * currentDifficultyMods.time);
		
		mission.requirements = new List<MissionRequirements>();
		GenerateRequirements(mission.requirements);
		return mission;
	}

	private void GenerateRequirements(List<MissionRequirements> list)
	{
		int difficultyIndex = (int)currentDifficulty - 1;
		// One roll decides every requirement, and at every level chapel ≥ mortician ≥ zombifier,
		// so a roll that earns Zombifier also earns Chapel and Mortician. At MEDIUM, a roll of
		// 0.15 yields those three but not a special burial (0.1).
		float random = Random.Range(0f,1f);
		if (random < chapelDiffMods[difficultyIndex]){
			list.Add(MissionRequirements.Chapel);
		}
		if (random < morticianDiffMods[difficultyIndex]){
			list.Add(MissionRequirements.Mortician);
		}
		if (random < zombifierDiffMods[difficultyIndex]){
			list.Add(MissionRequirements.Zombifier);
		}
		if (random < specialBurialDiffMods[difficultyIndex]){
			// Integer Random.Range excludes its upper bound, so this casts either 3 or 4 to a
			// requirement.
			list.Add((MissionRequirements) Random.Range(3,5));
		}
	}

	private void SetCurrentDifficultyMods(int difficultyLevel)
	{
		// difficultyLevel is the Difficulty value 1–6, so each scale grows linearly: coffin 1.5 at
		// VEASY, 9 at IMPOSSIBRU.
		currentDifficultyMods.coffin = baseDifficultyMods.coffin * difficultyLevel;
		currentDifficultyMods.reward = baseDifficultyMods.reward * difficultyLevel;
		currentDifficultyMods.time = baseDifficultyMods.time * difficultyLevel;
	}

	void DetermineDifficulty()
	{
		// Counts above 5 match no case and keep the level set previously.
		switch (facilitiesBuilt){
		case 0:
			currentDifficulty = Difficulty.VEASY;
			break;
		case 1:
			currentDifficulty = Difficulty.EASY;
			break;
		case 2:
			currentDifficulty = Difficulty.MEDIUM;
			break;
		case 3:
			currentDifficulty = Difficulty.HARD;
			break;
		case 4:
			currentDifficulty = Difficulty.VHARD;
			break;
		case 5:
			currentDifficulty = Difficulty.IMPOSSIBRU;
			break;
		}
	}
}
