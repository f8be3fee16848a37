/*
 * Fills up to four UI icon slots for a mission. Each requirement gets one slot in list order, a
 * grave icon follows when the mission has neither Bagger288 nor SunBurn, and the remaining slots
 * are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class IconManager : MonoBehaviour {
	public List<GameObject> icons; 
	public Sprite spriteChapel;
	public Sprite spriteMortician;
	public Sprite spriteZombifier;
	public Sprite spriteBagger288;
	public Sprite spriteSunBurn;
	public Sprite spriteGrave;
	
	// Use this for initialization	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private Sprite getSprite(MissionRequirements req){
		switch(req){
		case  MissionRequirements.Chapel:
			return spriteChapel;
		case MissionRequirements.Mortician:
			return spriteMortician;
		case MissionRequirements.Zombifier:
			return spriteZombifier;
		case MissionRequirements.Bagger288:
			return spriteBagger288;
		case MissionRequirements.SunBurn:
			return spriteSunBurn;
		}
		// Any requirement not listed above gets a null sprite.
		return null;
	}

	public void setForMission(Mission mission){
		// The Bagger288 and SunBurn triggers send coffins straight to the graveyard list, so only
		// missions without them show a grave step.
		bool hasGraveOnly = true;
		foreach(MissionRequirements req in mission.requirements){
			if (req == MissionRequirements.Bagger288 || req == MissionRequirements.SunBurn){
				hasGraveOnly = false;
			}
		}
		int iconCounter = 0;

		foreach(MissionRequirements req in mission.requirements){
			icons[iconCounter].SetActive(true);
			icons[iconCounter].GetComponent<Image>().sprite = getSprite(req);
			iconCounter++;
		}
			

		if (hasGraveOnly){
			icons[iconCounter].SetActive(true);
			icons[iconCounter].GetComponent<Image>().sprite = spriteGrave;
			iconCounter++;	
		}

		// Hides the leftover slots up to index 3: two requirements plus the grave fill slots 0–2
		// and hide slot 3.
		for(;iconCounter < 4; iconCounter++){
			icons[iconCounter].SetActive(false);
		}
	}

}
