using System.Collections.Generic;

// A value type: each carried coffin keeps its own set once its Start has run.
public struct CoffinState
{
	public HashSet<MissionRequirements> ceremoniesDone;
}
