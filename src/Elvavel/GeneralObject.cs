using System.Security.Cryptography.X509Certificates;
using UnityEngine;

namespace Elvavel {
	[AddComponentMenu("Scripts/Elvavel/GeneralObject/GeneralObject")]
	[RequireComponent(typeof(MapObject))]
	public class GeneralObject : MonoBehaviour
	{


		public enum Behaviour {
			Teleport,
			FillWater,
			FillLife,
			FillMana,
			Uncurse,
			Damage,
			Fall,
			Curse,
			Slow,
			Nothing

		}

		public Behaviour behaviour;
		public int amount; // Indicates magnitude for behaviours below(ie how much water does a FillWater GO have)

		// TELEPORT BEHAVIOUR
		// These are values assigned to a GeneralObject that is a portal(staircase, well etc)
		public enum TeleportType {
			Nothing,
			Up,
			Down,
		}
		public TeleportType teleportType;

		public enum Teleport_MapLoadOption {
			Next,		// Based on our current map ID, load therefore next Map
			Previous,	// Based on our current map ID, load therefore previous Map
			Explicit,	// Based on an explicit Map ID, load therefore the said Map
			Same,		// Reload current map and force a map reset
			Inactive	// This warp will do nothing, such as stopping player movement automatically. Use this to prevent a player from going down a wrong staircase.
		}
		public Teleport_MapLoadOption teleport_mapLoadOption;

		public int teleport_loadMapID; 		// If Teleport_MapLoadOption is explicit, we can optionally define the map ID we will teleport to. If -1, current map will be reloaded
		public bool teleport_randomizeSpawnPosition;	// If true, during map load, the player will spawn at a randomly available(non block) tile on the map
		[Tooltip("Position to spawn the actor that interacted with this teleport. Only used if 'randomizeSpawnPosition' is false.")]
		public Vector2 teleport_spawnPosition;	// Position to spawn the player if randomizePlayerSpawn is false

		private MapObject mapObjectRef;

		// ==================================================================================================================
		// MapObject
		// ==================================================================================================================
		public MapObject GetMapObject() {
			// The MapObject is looked up once and cached, so Serialize can be called before Awake.
			if (this.mapObjectRef == null) {
				this.mapObjectRef = GetComponent<MapObject>();
			}
			return this.mapObjectRef;
		}


		// ==================================================================================================================
		// Save System
		// ==================================================================================================================

		public string Serialize(Framework.LoadStyle loadStyle) {
			string mapObjectSave = GetMapObject().Serialize(loadStyle);

			// The order of words here must match the word indexes read in Deserialize.
			string generalObjectSave = string.Empty;

			// Exactly one of these matches, so the first word is always the load option name.
			if (teleport_mapLoadOption == Teleport_MapLoadOption.Explicit) generalObjectSave += "Explicit ";
			if (teleport_mapLoadOption == Teleport_MapLoadOption.Next) generalObjectSave += "Next ";
			if (teleport_mapLoadOption == Teleport_MapLoadOption.Previous) generalObjectSave += "Previous ";
			if (teleport_mapLoadOption == Teleport_MapLoadOption.Same) generalObjectSave += "Same ";
			if (teleport_mapLoadOption == Teleport_MapLoadOption.Inactive) generalObjectSave += "Inactive ";
			// A loadMapID of -1 is written as "-1" and parses back unchanged.
			generalObjectSave += string.Empty + ((int)teleport_loadMapID) + " ";
			generalObjectSave += (teleport_randomizeSpawnPosition ? "True" : "False") + " ";
			// Spawn coordinates are cut to whole numbers, so 3.7 is saved as 3 and loads back as
			// 3.
			generalObjectSave += string.Empty + ((int)teleport_spawnPosition.x) + " " + ((int)teleport_spawnPosition.y) + " ";
			generalObjectSave += string.Empty + ((int)amount) + " ";

			// The trailing " | " closes this object's field, so Deserialize reads it back as field
			// index 2 after the MapObject part.
			return mapObjectSave + generalObjectSave + " | ";
		}

		public void Deserialize(Framework.LoadStyle loadStyle, string fileLine) {
			GetMapObject().Deserialize(loadStyle, fileLine);

			// Takes the third '|' field, so the MapObject part is assumed to fill the first two
			// fields; a line with fewer than two '|' throws here.
			string restOfLine = fileLine.Split('|')[2].Trim();
			string[] words = restOfLine.Split(' ');
			// An unrecognized first word leaves teleport_mapLoadOption unchanged, so an unknown
			// value is not an error.
			if (words[0] == "Explicit") this.teleport_mapLoadOption = Teleport_MapLoadOption.Explicit;
			if (words[0] == "Next") this.teleport_mapLoadOption = Teleport_MapLoadOption.Next;
			if (words[0] == "Previous") this.teleport_mapLoadOption = Teleport_MapLoadOption.Previous;
			if (words[0] == "Same") this.teleport_mapLoadOption = Teleport_MapLoadOption.Same;
			if (words[0] == "Inactive") this.teleport_mapLoadOption = Teleport_MapLoadOption.Inactive;
			// Words must be single spaces apart; a doubled space gives an empty word and int.Parse
			// throws.
			teleport_loadMapID = int.Parse(words[1]);
			// Anything other than "True", even "true", loads as false.
			this.teleport_randomizeSpawnPosition = (words[2] == "True");
			teleport_spawnPosition.x = int.Parse(words[3]);
			teleport_spawnPosition.y = int.Parse(words[4]);
			this.amount = int.Parse(words[5]);
		}
	}

}
