/*
 * Composes the briefing text for a mission. The first mission without requirements gets a fixed
 * quotation. Every other briefing names a random accident and the coffin count, then adds one
 * sentence per requirement in a fixed order, the time and reward, and the accept/cancel prompt.
 */
using UnityEngine;

public class MissionTextGenerator : MonoBehaviour {
	
	/// <summary>
	/// Cleared once the quotation is used, so it appears at most once in this component's lifetime.
	/// </summary>
	private bool isFirstMission;

	private string[] accidentText = new string[10]{"brooming", "russian roulette","lego train","lion taming","plane theft","axis violation","bullet-proof vest test","underwater basket weaving","Candy Mountain","premature optimization"};
	
	private string chapelText = "They are all Crustians, so you will need to perform a ceremony in the Chapel. ";
	private string morticianText = "They were fabulous, pimp them up at your mortician's. ";
	private string zombieficationText = "Dayum boy, these poor hill billies fancied to be zombies. Zombiefy them! ";
	private string baggerText = "This was down to the earth folk, so let's take them as low as we can get. Release the Mighty Bagger 288. ";
	private string sunBurnText = "They're northeners, so they would use a good tan. Prepare your rocket! ";
	private string actionText = "Press 'X' to Accept or 'Z' Cancel.";

	// Use this for initialization
	void Start () {
		isFirstMission = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public string GenerateMissionText(Mission mission){
		string missionText;
		// A first mission that has requirements skips the quotation and leaves the flag set, so a
		// later requirement-free mission can still get it.
		if (mission.requirements.Count == 0 && isFirstMission){
			missionText = string.Format("Alas, poor Yorick! I knew him well, Horatio; a fellow of infinite jest, of most excellent fancy; Where be your gibes now? Your gambols? Your songs? Your flashes of merriment, that were wont to set the table on a roar?\n\nBury him with his {0} fellows in {1} seconds to earn {2} Obols",
			                            mission.coffinCount-1, mission.timeLimit, mission.reward);
			missionText += "\n\n" + actionText;
			isFirstMission = false;
			return missionText;
		}
		else{
			string timeToEarn = string.Format("Bury them in {0} sec to earn {1} Obols", 
			                            mission.timeLimit, mission.reward);
			// Integer Random.Range excludes its upper bound, so every index 0–9 can be picked.
			missionText = string.Format("It's business time!\n\nA {0} accident has claimed {1} unfortunate souls.", accidentText[Random.Range(0,accidentText.Length)],mission.coffinCount);
			// The blank line is added only when requirement sentences follow it.
			if (mission.requirements.Count > 0)
				missionText += "\n\n";

			// The sentences always appear in this order, whatever order the requirement list has.
			if (mission.requirements.Contains(MissionRequirements.Chapel)){
				missionText += chapelText;
			}
			if (mission.requirements.Contains(MissionRequirements.Mortician)){
				missionText += morticianText;
			}
			if (mission.requirements.Contains(MissionRequirements.Zombifier)){
				missionText += zombieficationText;
			}
			if (mission.requirements.Contains(MissionRequirements.Bagger288)){
				missionText += baggerText;
			}
			if (mission.requirements.Contains(MissionRequirements.SunBurn)){
				missionText += sunBurnText;
			}
			missionText += "\n\n" + timeToEarn;
			missionText += "\n\n" + actionText;
			return missionText;
		}
	}
}
