using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The start: does the engine's part. It builds the scene, then runs frames from standard input,
// one command a line (words among x, z, q, w, left, right, up, down, and a number of frames), and
// after each line prints what changed on the screen.
public static class Program {
	public static void Main() {
		Scene scene = new Scene();
		Engine.frame();
		Dictionary<string, string> shown = show(scene, new Dictionary<string, string>());
		string line;
		while ((line = System.Console.ReadLine()) != null) {
			// Two if none: the press, then the game's next tick, which answers it.
			int frames = 2;
			float horizontal = 0, vertical = 0;
			// Input keeps what is pressed for the next frame, the first of this line's.
			foreach (string word in line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) {
				switch (word) {
				case "x": Input.press("Fire1"); break;
				case "z": Input.press("Cancel"); break;
				case "q": Input.press(KeyCode.Q); break;
				case "w": Input.press(KeyCode.W); break;
				case "left": horizontal = -1; break;
				case "right": horizontal = 1; break;
				case "up": vertical = 1; break;
				case "down": vertical = -1; break;
				default:
					if (!int.TryParse(word, out frames))
						System.Console.WriteLine("unknown: " + word);
					break;
				}
			}
			for (int i = 0; i < frames; i++) {
				Input.hold("Horizontal", horizontal);
				Input.hold("Vertical", vertical);
				Engine.frame();
			}
			shown = show(scene, shown);
		}
	}

	// Prints each part of the screen that is not as it was; an empty part is hidden.
	static Dictionary<string, string> show(Scene scene, Dictionary<string, string> before) {
		Dictionary<string, string> screen = new Dictionary<string, string>();
		screen["money"] = scene.moneyLabel.text;
		screen["briefing"] = scene.briefingPanel.activeSelf ? "\n" + scene.briefingText.text : "";
		screen["debriefing"] = scene.debriefingPanel.activeSelf ? "\n" + scene.debriefingText.text : "";
		screen["marker"] = scene.marker.activeSelf ? "shown" : "";
		screen["caption"] = string.Join(" / ", scene.triggers.Where(t => t.caption.activeSelf)
			.Select(t => t.caption.GetComponent<UnityEngine.UI.Text>().text));
		screen["icons"] = scene.iconSet.activeSelf ? string.Join(" ", scene.iconSet.GetComponent<IconManager>().icons
			.Where(i => i.activeSelf).Select(i => i.GetComponent<UnityEngine.UI.Image>().sprite.name)) : "";
		screen["time left"] = scene.timeDisplay.activeSelf ? string.Format("{0:0}%", scene.timeBar.transform.localScale.x * 100) : "";
		screen["pile"] = scene.coffinSpawner.coffinlist.Count.ToString();
		screen["carried"] = Engine.objects.Count(o => o.transform.parent == scene.player.transform).ToString();
		Vector3 position = scene.player.transform.position;
		screen["player"] = string.Format("({0:0.#}, {1:0.#})", System.Math.Round(position.x, 1) + 0, System.Math.Round(position.z, 1) + 0);
		float height = scene.rocket.transform.localPosition.y;
		screen["rocket"] = height > 0 ? string.Format("flying, {0:0} up", height) : "";
		foreach (var part in screen)
			if (part.Value != before.GetValueOrDefault(part.Key, ""))
				System.Console.WriteLine("{0}: {1}", part.Key, part.Value == "" ? "-" : part.Value);
		return screen;
	}
}
