// The scene "EndMenu" that AI_Player.BeforeTheEnd loads when the hero wins: EndMenu with the score, the
// hero's name, the closing text and the veteran panel (what was raised, the rune totals, the skill totals).
// Its buttons call EndMenu.GoMenu and EndMenu.GoSteam. Views are blank objects.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;

namespace Player
{
	public static class EndMenuScene
	{
		public static void Build()
		{
			var canvas = new GameObject("Canvas");
			canvas.SetActive(false);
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

		static GameObject Child(string name, Transform parent, bool active = true)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent, false);
			go.SetActive(active);
			return go;
		}

		static TextMeshProUGUI Text(string name, Transform parent) => Child(name, parent).AddComponent<TextMeshProUGUI>();

		// Sets a serialized field by name, as the scene file does.
		static void Set(object target, string field, object value)
		{
			FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) throw new MissingFieldException(target.GetType().Name, field);
			f.SetValue(target, value);
		}
	}
}
