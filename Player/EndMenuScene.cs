// The scene "EndMenu" that AI_Player.BeforeTheEnd loads when the hero wins: EndMenu with the score, the
// hero's name, the closing text and the veteran panel (what was raised, the rune totals, the skill totals).
// Its buttons call EndMenu.GoMenu and EndMenu.GoSteam. Views are blank objects.
using UnityEngine;
using static Player.SceneParts;

namespace Player
{
	public static class EndMenuScene
	{
		public static void Build()
		{
			GameObject canvas = Root("Canvas");
			canvas.AddComponent<Canvas>();
			EndMenu end = canvas.AddComponent<EndMenu>();
			Transform t = canvas.transform;
			Set(end, "myScore", Text("Score", t));
			Set(end, "myName", Text("Name", t));
			Set(end, "INFOtext", Text("Info", t));
			GameObject veteran = Child("VeteranPanel", t, false);
			Set(end, "VeteranPanel", veteran);
			Set(end, "myVeteranTXT", new[] { Text("VeteranGained", veteran.transform), Text("VeteranRunes", veteran.transform), Text("VeteranSkills", veteran.transform) });
			Child("MenuButton", t);
			Child("SteamButton", t);
			canvas.SetActive(true);
		}
	}
}
