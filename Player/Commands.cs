// The Player's typed commands, one a line: what a person at the keyboard and the mouse, or a UI control,
// does, and the frames that pass meanwhile. Start() boots the game; Run(line) does one command and returns
// what it printed (the game's log included).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
	public class Commands
	{
		// The fixed time step of the frame loop.
		public const float FrameTime = 0.02f;

		public const string Help =
			"press BUTTON | hold BUTTON | release BUTTON   an input button (MoveUp, Take, Ranged, Inventory...)\n" +
			"key KEY                                     a key (A, D, S, W: the map editor's camera)\n" +
			"mouse X Y | click [BUTTON]                  move the mouse, click (0 left, 1 right)\n" +
			"point NAME                                  the pointer over an object on the screen (an inventory slot, an info area)\n" +
			"call Component.Method [ARGS]                what a UI button calls, e.g. call UIStart.ChoiceStartSlot 1\n" +
			"call OBJECT.SetActive on                    a button that switches an object on, e.g. call Settings.SetActive on\n" +
			"set CONTROL VALUE                           a dropdown (index or option), slider, toggle (on/off) or input field\n" +
			"drag FROM TO                                drag the item of an inventory slot onto another (slot or zone names)\n" +
			"wait SECONDS | frames N                     let time pass\n" +
			"show                                        what the screen shows\n" +
			"help | quit                                 (# starts a comment)";

		public bool Quit => Engine.QuitRequested;

		// A new run of the program: a clean engine and game state, then the first scene.
		public string Start(string firstScene = Scenes.First)
		{
			Engine.Reset();
			ResetMain();
			Engine.SceneBuilder = Scenes.Build;
			return Run(() =>
			{
				SceneManager.LoadScene(firstScene);
				Frame();
			});
		}

		public string Run(string line) => Run(() => Do(Split(line)));

		string Run(System.Action action)
		{
			var output = new StringWriter();
			TextWriter before = Engine.LogWriter;
			Engine.LogWriter = output;
			try { action(); }
			catch (CommandException e) { output.WriteLine(e.Message); }
			finally { Engine.LogWriter = before; }
			return output.ToString();
		}

		void Do(List<string> words)
		{
			int comment = words.FindIndex(w => w.StartsWith("#"));
			if (comment >= 0) words.RemoveRange(comment, words.Count - comment);
			if (words.Count == 0) return;
			string arg = words.Count > 1 ? words[1] : null;
			switch (words[0].ToLowerInvariant())
			{
				case "press": Need(arg, "press BUTTON"); Input.SetButton(arg, true); Frame(); Input.SetButton(arg, false); Frame(); break;
				case "hold": Need(arg, "hold BUTTON"); Input.SetButton(arg, true); Frame(); break;
				case "release": Need(arg, "release BUTTON"); Input.SetButton(arg, false); Frame(); break;
				case "key":
					KeyCode key = Parse<KeyCode>(arg, "key KEY");
					Input.SetKey(key, true); Frame(); Input.SetKey(key, false); Frame();
					break;
				case "mouse":
					if (words.Count < 3) throw new CommandException("mouse X Y");
					Input.SetMouse(new Vector3(Number(words[1]), Number(words[2]), 0f));
					Frame();
					break;
				case "click":
					int button = arg == null ? 0 : (int)Number(arg);
					Input.SetMouseButton(button, true); Frame(); Input.SetMouseButton(button, false); PointerClick(); Frame();
					break;
				case "point": Point(Need(arg, "point NAME")); Frame(); break;
				case "call": Call(words); Frame(); break;
				case "set": SetControl(words); Frame(); break;
				case "drag": Drag(words); Frame(); break;
				case "wait": Frames((int)Math.Ceiling(Number(arg) / FrameTime - 1e-4)); break;
				case "frames": Frames((int)Number(arg)); break;
				case "show": Debug.Log(Show()); break;
				case "quit": Engine.Quit(); break;
				case "help": Debug.Log(Help); break;
				default: throw new CommandException("Unknown command \"" + words[0] + "\". Commands:\n" + Help);
			}
		}

		static void Frame() => Engine.Step(FrameTime);

		static void Frames(int count)
		{
			for (int i = 0; i < count && !Engine.QuitRequested; i++) Frame();
		}

		// call Component.Method args: the method of the component of that type, in the active objects
		// first (an inactive one can still be the target of a button), or of the object of that name, with
		// the arguments converted.
		static void Call(List<string> words)
		{
			string[] target = words.Count > 1 ? words[1].Split('.') : new string[0];
			if (target.Length != 2) throw new CommandException("call Component.Method [ARGS]");
			object component = (object)FindComponent(target[0]) ?? Roots().SelectMany(r => r.GetComponentsInChildren<Transform>(true))
				.Select(t => t.gameObject).FirstOrDefault(go => go.name == target[0]) ?? throw new CommandException("No component or object " + target[0] + " in the scene.");
			string[] args = words.Skip(2).ToArray();
			MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == args.Length)
				?? throw new CommandException("No method " + target[0] + "." + target[1] + " with " + args.Length + " argument(s).");
			ParameterInfo[] parameters = method.GetParameters();
			var values = new object[args.Length];
			for (int i = 0; i < args.Length; i++) values[i] = Convert(args[i], parameters[i].ParameterType);
			try { method.Invoke(component, values); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}

		static Component FindComponent(string type)
		{
			bool Is(Component c) => c != null && (c.GetType().Name == type || c.GetType().FullName == type);
			return UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(Is)
				?? Roots().SelectMany(r => r.GetComponentsInChildren<Component>(true)).FirstOrDefault(Is);
		}

		// set CONTROL VALUE: what the player does to a dropdown, slider, toggle or input field of that name.
		static void SetControl(List<string> words)
		{
			if (words.Count < 2) throw new CommandException("set CONTROL VALUE");
			string value = string.Join(" ", words.Skip(2));
			Selectable control = Active().Where(go => go.name == words[1])
				.Select(go => go.GetComponent<Selectable>()).FirstOrDefault(s => s != null)
				?? throw new CommandException("No control " + words[1] + " on the screen.");
			switch (control)
			{
				case Slider slider: slider.value = Number(value); break;
				case Toggle toggle: toggle.isOn = (bool)Convert(value, typeof(bool)); break;
				case TMP_Dropdown dropdown:
					string[] options = Scenes.Options.TryGetValue(dropdown, out string[] o) ? o : new string[0];
					int index = Array.FindIndex(options, x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase));
					dropdown.value = index >= 0 ? index : (int)Number(value);
					break;
				case TMP_InputField field: field.text = value; break;
				default: throw new CommandException(words[1] + " is not a dropdown, slider, toggle or input field.");
			}
			if (Scenes.OnChange.TryGetValue(control, out System.Action onChange)) onChange();
		}

		// drag FROM TO: the mouse takes the item of one inventory slot and lets it go over another: the item's
		// OnBeginDrag, a frame, the target's OnDrop and the item's OnEndDrag. A slot is named by its object or
		// by a zone that holds it.
		static void Drag(List<string> words)
		{
			if (words.Count < 3) throw new CommandException("drag FROM TO");
			InventorySlot from = Slot(words[1]), to = Slot(words[2]);
			DragWHandler item = from.item?.GetComponent<DragWHandler>() ?? throw new CommandException("Nothing in " + words[1] + ".");
			var pointer = new UnityEngine.EventSystems.PointerEventData(null);
			item.OnBeginDrag(pointer);
			Frame();
			to.OnDrop(pointer);
			item.OnEndDrag(pointer);
		}

		// point NAME: the pointer over the object of that name: what its pointer-enter event calls, an inventory
		// slot's or an info area's OnShowInfo.
		static void Point(string name)
		{
			Component target = Active().Where(go => go.name == name).SelectMany(go => go.GetComponents<Component>())
				.FirstOrDefault(c => c is InventorySlot || c is InfoItem) ?? throw new CommandException("Nothing to point at named " + name + " on the screen.");
			(target as InventorySlot)?.OnShowInfo();
			(target as InfoItem)?.OnShowInfo();
		}

		// A click where the mouse is: the objects that take it (IPointerClickHandler) and whose rect holds it.
		static void PointerClick()
		{
			var pointer = new UnityEngine.EventSystems.PointerEventData(null) { pressPosition = Input.mousePosition };
			foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
				if (mb is UnityEngine.EventSystems.IPointerClickHandler h && mb.transform is RectTransform r && r.InverseTransformPoint(Input.mousePosition) is Vector3 at
					&& Math.Abs(at.x) <= r.sizeDelta.x / 2f && Math.Abs(at.y) <= r.sizeDelta.y / 2f)
					h.OnPointerClick(pointer);
		}

		static InventorySlot Slot(string name) =>
			Active().Where(go => go.name == name).Select(go => go.GetComponentInChildren<InventorySlot>()).FirstOrDefault(s => s != null)
			?? throw new CommandException("No inventory slot " + name + " on the screen.");

		// What the screen shows: the scene, the active panels (the parts of a canvas, and the windows with a
		// CanvasGroup in them) with their texts and controls, in the order of the hierarchy.
		public static string Show()
		{
			var sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name);
			foreach (GameObject root in Roots())
				Show(root, 0, root.GetComponent<Canvas>() != null, sb);
			string map = CrawlerScenes.MapText();
			if (map.Length > 0) sb.Append("\n" + map);
			// A patch cut from the map: its size, and each cell's tiles and objects at their places in it.
			foreach (Elvavel.MapPatch patch in UnityEngine.Object.FindObjectsOfType<Elvavel.MapPatch>())
				sb.Append("\npatch " + patch.name + " " + patch.width + "x" + patch.height + ": " + string.Join("; ", Enumerable.Range(0, patch.transform.childCount)
					.Select(i => patch.transform.GetChild(i)).Select(c => c.name + " " + (int)c.localPosition.x + "," + (int)c.localPosition.y)));
			return sb.ToString();
		}

		static void Show(GameObject go, int depth, bool canvas, StringBuilder sb)
		{
			if (!go.activeInHierarchy) return;
			if (depth == 1 && canvas || depth > 1 && go.GetComponent<CanvasGroup>() != null) sb.Append("\n[" + go.name + "]");
			string indent = depth >= 1 && canvas ? "  " : "";
			string shown = null;
			foreach (Component c in go.GetComponents<Component>())
				switch (c)
				{
					case InventorySlot s when Held(s) is string held: shown = held; break;
					case TMP_Text t when t.enabled && !string.IsNullOrWhiteSpace(t.text): shown = Clean(t.text); break;
					case Text t when t.enabled && !string.IsNullOrWhiteSpace(t.text): shown = Clean(t.text); break;
					case Slider s: shown = s.value.ToString(CultureInfo.InvariantCulture); break;
					case Toggle t: shown = t.isOn ? "on" : "off"; break;
					case UnityEngine.EventSystems.EventTrigger when go.GetComponent<Image>().sprite is Sprite rune: shown = rune.name; break;
					case TMP_InputField f: shown = "\"" + f.text + "\""; break;
					case TMP_Dropdown d:
						shown = d.value + (Scenes.Options.TryGetValue(d, out string[] o) && d.value < o.Length ? " " + o[d.value] : "");
						break;
				}
			if (shown != null)
				sb.Append("\n" + indent + go.name + ": " + string.Join("\n", shown.Split('\n').Select((l, i) => i == 0 || l.Length == 0 ? l : indent + "    " + l)));
			if (go.GetComponent<InventorySlot>()?.item != null) return;
			for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, canvas, sb);
		}

		// The item in an inventory slot (or that a shortcut points to): its name, a potion or a scroll of an
		// unknown kind by its look, other unknown items with a ?, and the count on its icon.
		static string Held(InventorySlot slot)
		{
			Elvavel.Item item = slot.item != null ? slot.item.GetComponent<DragWHandler>()?.myItem : slot.itemRef;
			if (item == null) return null;
			string name = item.Name + (item.isIdentified ? "" : "?");
			if (Main.potionBool.TryGetValue(item.Name, out bool known) && item.myType == Elvavel.Item.EquipmentType.Potion)
				name = known ? item.Name : Main.potionDico[item.Name] + " potion";
			else if (Main.scrollBool.TryGetValue(item.Name, out known) && item.myType == Elvavel.Item.EquipmentType.Scroll)
				name = known ? item.Name : Main.scrollDico[item.Name] + " scroll";
			string count = slot.item?.GetComponentInChildren<TMP_Text>()?.text;
			return name + (string.IsNullOrEmpty(count) ? "" : " x" + count);
		}

		// A text as shown: colours and styles drop, an icon shows as its name in brackets.
		static string Clean(string text)
		{
			text = Regex.Replace(text, "<sprite=(\\d+)>", m =>
			{
				string name = Main.TSprite?.FirstOrDefault(p => p.Value == m.Value).Key;
				return "[" + (name ?? "sprite " + m.Groups[1].Value) + "]";
			});
			text = Regex.Replace(text, "</?(color|b|i|u|size|alpha)(=[^>]*)?>", "");
			return Regex.Replace(text, "[ \t]+(?=\n|$)", "").TrimEnd();
		}

		static IEnumerable<GameObject> Roots() =>
			UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => go.transform.parent == null);

		static IEnumerable<GameObject> Active() =>
			UnityEngine.Object.FindObjectsOfType<GameObject>();

		// ---- words and values ----

		// The words of a line; "double quotes" keep spaces ("" is an empty word).
		static List<string> Split(string line)
		{
			var words = new List<string>();
			foreach (Match m in Regex.Matches(line ?? "", "\"([^\"]*)\"|(\\S+)"))
				words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
			return words;
		}

		static object Convert(string value, Type type)
		{
			try
			{
				if (type == typeof(string)) return value;
				if (type == typeof(bool))
					return value.ToLowerInvariant() switch { "on" or "1" or "yes" => true, "off" or "0" or "no" => false, _ => bool.Parse(value) };
				if (type.IsEnum) return Enum.Parse(type, value, true);
				return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
			{
				throw new CommandException("\"" + value + "\" is not a " + type.Name + ".");
			}
		}

		static float Number(string value) => (float)Convert(Need(value, "a number"), typeof(float));

		static T Parse<T>(string value, string usage) where T : struct =>
			Enum.TryParse(Need(value, usage), true, out T v) && Enum.IsDefined(typeof(T), v) ? v : throw new CommandException("Unknown " + typeof(T).Name + " \"" + value + "\".");

		static string Need(string value, string usage) => value ?? throw new CommandException("Missing argument: " + usage);

		class CommandException : Exception
		{
			public CommandException(string message) : base(message) { }
		}

		// ---- a fresh process ----

		// Main's static fields (the game's state between scenes) as a new run of the program has them:
		// kept by the first Start (or before, by KeepFreshState), then put back by each later Start, so
		// that the tests can boot the game again in the same process.
		static List<KeyValuePair<FieldInfo, object>> mainState;

		public static void KeepFreshState()
		{
			if (mainState == null)
				mainState = typeof(Main).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(f => !f.IsLiteral && !f.IsInitOnly)
					.Select(f => new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null)))).ToList();
		}

		static void ResetMain()
		{
			KeepFreshState();
			foreach (KeyValuePair<FieldInfo, object> p in mainState) p.Key.SetValue(null, Copy(p.Value));
		}

		// A new array, list or dictionary with the same items; any other value as it is.
		static object Copy(object value)
		{
			if (value is Array array) return array.Clone();
			if (!(value is System.Collections.IList || value is System.Collections.IDictionary) || !value.GetType().IsGenericType) return value;
			object copy = Activator.CreateInstance(value.GetType());
			if (value is System.Collections.IDictionary d)
				foreach (System.Collections.DictionaryEntry e in d) ((System.Collections.IDictionary)copy)[e.Key] = e.Value;
			else
				foreach (object item in (System.Collections.IList)value) ((System.Collections.IList)copy).Add(item);
			return copy;
		}
	}
}
