/*
 * Declares the requirement kinds, the two ways a mission ends, and the values each mission
 * carries.
 */
using System.Collections.Generic;

public enum MissionRequirements : int
{
	Chapel,
	Mortician,
	Zombifier,
	Bagger288,
	SunBurn
}

public enum MissionEndReason
{
	Done,
	TimeLimit
}

public struct Mission
{
	public int coffinCount;
	public int reward;
	public int timeLimit;
	public List<MissionRequirements> requirements;
}
