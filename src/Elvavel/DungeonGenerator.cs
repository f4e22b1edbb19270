using UnityEngine;
using System.Collections.Generic;
using TELNODOR;
using Elvavel;

namespace Elvavel {
	[AddComponentMenu("Scripts/Elvavel/Generators/Map/DungeonGenerator")]
	public partial class DungeonGenerator: MapGenerator {
				/// <summary>
				/// Holds a minimum and maximum pair, as do the width and height below.
				/// Ranges are read as x = minimum and y = maximum, both inclusive, and cast to int.
				/// </summary>
				public Vector2 roomCount;
				public Vector2 roomWidth;
				public Vector2 roomHeight;

				/// <summary>
				/// The different things you might find in the room.
				/// </summary>
				public List < RoomArcheType > roomArchetype = new List < RoomArcheType>();
		/// <summary>
		/// Holds one weight per archetype, with the first entry standing for no archetype, so this
		/// list should be one longer than roomArchetype. Range keeps each entry within 0 to 100.
		/// </summary>
		[SerializeField]
		[Tooltip("First Chance=empty.")]
		[Range(0.0f,100.0f)]
		public List <float> ChanceArchetype = new List<float>();//chance for room archetype

				/// <summary>
				/// "Hazards" to look out for in a room, like ditches, pits, unlit parts etc.
				/// </summary>
				public List < RoomHazard> roomHazard = new List < RoomHazard>();
		/// <summary>
		/// One weight per hazard, with the first entry standing for no hazard, so it should hold
		/// one more entry than roomHazard.
		/// </summary>
		[SerializeField]
		[Tooltip("First Chance=empty.")]
		[Range(0.0f, 100.0f)]
		public List<float> ChanceHazard = new List<float>();//chance for hazard

				public List < MapObject> Doors = new List < MapObject>();
		
				bool PlaceDoor = false;

				public List < Room> myRooms = new List < Room>();

				List < Vector2> roomCenters = new List < Vector2>();

	}//class

}//namespace
