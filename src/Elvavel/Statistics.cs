#define STRING_LOAD_USE_SERIALIZATION
using UnityEngine;

namespace Elvavel {
	[System.Serializable]
	public class Statistics {
		#region Attributes
		/// <summary>
		/// Health of an Actor. Once it reaches its minimum value, the Actor will die.
		/// </summary>
		[Tooltip("Health of an Actor. Once it reaches its minimum value, the Actor will die.")]
		public Attribute health 					= new Attribute();
		/// <summary>
		/// Attack power of an Actor. Its value represents how much health to take away from an enemy Actor.
		/// </summary>
		[Tooltip("Attack power of an Actor. Its value represents how much health to take away from an enemy Actor.")]
		public Attribute attack						= new Attribute();
		[Tooltip("Attack power of an Actor. Its value represents how much health to take away from an enemy Actor.")]
		public Attribute defense					= new Attribute();
		[Tooltip("Attack power of an Actor. Its value represents how much health to take away from an enemy Actor.")]
		public Attribute attackSkill				= new Attribute();
		[Tooltip("Attack power of an Actor. Its value represents how much health to take away from an enemy Actor.")]
		public Attribute defenseSkill				= new Attribute();
		/// <summary>
		/// Mana of an Actor. It is automatically depleted when using Actions which consume Mana.
		/// </summary>
		[Tooltip("Mana of an Actor. It is automatically depleted when using Actions which consume Mana.")]
		public Attribute mana 						= new Attribute();
		/// <summary>
		/// Change to dodge an incoming attack. Should range from 0% to 100%.
		/// </summary>
		[Tooltip("Change to dodge an incoming attack. Should range from 0% to 100%.")]
		public Attribute evasionChance 				= new Attribute();
		/// <summary>
		/// Chance to land a critical when attacking. Should range from 0% to 100%.
		/// </summary>
		[Tooltip("Chance to land a critical when attacking. Should range from 0% to 100%.")]
		public Attribute criticalChance 			= new Attribute();
		/// <summary>
		/// How much damage is increased by when a critical hit is landed. A value of 1 means 1% more damage.
		/// </summary>
		[Tooltip("How much damage is increased by when a critical hit is landed. A value of 1 means 1% more damage.")]
		public Attribute criticalDamage 			= new Attribute();
		/// <summary>
		/// How fast an Actor moves around the map (Default value should be 100).
		/// </summary>
		[Tooltip("How fast an Actor moves around the map (Default value should be 100).")]
		public Attribute movementSpeed 				= new Attribute();
		/// <summary>
		/// An Actor's energy value is looked at closely by the turn-based system. Do not manually modify unless you know what you're doing.
		/// </summary>
		[Tooltip("An Actor's energy value is looked at closely by the turn-based system. Do not manually modify unless you know what you're doing.")]
		public Attribute energy 					= new Attribute();
		/// <summary>
		/// How much experience this Actor yields when it dies.
		/// </summary>
		[Tooltip("How much experience this Actor yields when it dies.")]
		public Attribute experienceYield 			= new Attribute();
		/// <summary>
		/// How much powerfull is your poison.
		/// </summary>
		[Tooltip("How much powerfull is your poison.")]
		public Attribute poisonChance 				= new Attribute();
		/// <summary>
		/// How much powerfull is your poison.
		/// </summary>
		[Tooltip("How much powerfull is your poison.")]
		public Attribute poisonDamage 				= new Attribute();
		public Attribute curseChance 				= new Attribute();
		public Attribute cursePower 				= new Attribute();
		public Attribute magicChance 				= new Attribute();
		public Attribute magicDamage 				= new Attribute();
		public Attribute drainDamage 				= new Attribute();
		public Attribute Strength				 	= new Attribute();
		public Attribute Dexterity				 	= new Attribute();
		public Attribute Constitution			 	= new Attribute();
		public Attribute Intelligence			 	= new Attribute();
		public Attribute Wisdom					 	= new Attribute();
		public Attribute Nutrition				 	= new Attribute();
		public Attribute myPoison				 	= new Attribute();
		public Attribute myPoisonDuration		 	= new Attribute();
		public Attribute myCurse				 	= new Attribute();
		public Attribute myCurseDuration		 	= new Attribute();
		public Attribute CurseResistance		 	= new Attribute();
		public Attribute PoisonResistance		 	= new Attribute();
		public Attribute MagicResistance		 	= new Attribute();
		public Attribute FireResistance			 	= new Attribute();
		public Attribute Retribution			 	= new Attribute();
		public Attribute Gold			 			= new Attribute();
		public Attribute bleedChance	 			= new Attribute();
		public Attribute bleedDamage	 			= new Attribute();
		public Attribute myBleed	 				= new Attribute();
		public Attribute myBleedDuration 			= new Attribute();
		public Attribute ArmorBreaker			 	= new Attribute();
		public Attribute DarkAura				 	= new Attribute();
		public Attribute myFire 					= new Attribute();
		public Attribute myFireDuration 			= new Attribute();
		public Attribute FireChance 				= new Attribute();
		public Attribute FireDuration 				= new Attribute();
		#endregion

		public Statistics(){}

		/// <summary>
		/// Sets this Statistics object's stats from the passed-in Statistics.
		/// </summary>
		/// <param name="a">The Statistics object to get stats from (Value) to assign to this Statistics' stats.</param>
		public void Set(Statistics a){
			//Copy.
			health.Set(a.health);
			attack.Set(a.attack);
			defense.Set(a.defense);
			attackSkill.Set(a.attackSkill);
			defenseSkill.Set(a.defenseSkill);
			mana.Set(a.mana);
			evasionChance.Set(a.evasionChance);
			criticalChance.Set(a.criticalChance);
			criticalDamage.Set(a.criticalDamage);
			movementSpeed.Set(a.movementSpeed);
			experienceYield.Set(a.experienceYield);
			Strength.Set(a.Strength);
			Dexterity.Set(a.Dexterity);
			Constitution.Set(a.Constitution);
			Intelligence.Set(a.Intelligence);
			Wisdom.Set(a.Wisdom);
			Nutrition.Set(a.Nutrition);
			poisonChance.Set (a.poisonChance);
			poisonDamage.Set (a.poisonDamage);
			curseChance.Set (a.curseChance);
			cursePower.Set (a.cursePower);
			magicChance.Set (a.magicChance);
			magicDamage.Set (a.magicDamage);
			drainDamage.Set (a.drainDamage);
			myPoison.Set (a.myPoison);
			myPoisonDuration.Set (a.myPoisonDuration);
			myCurse.Set (a.myCurse);
			myCurseDuration.Set (a.myCurseDuration);
			CurseResistance.Set (a.CurseResistance);
			PoisonResistance.Set (a.PoisonResistance);
			MagicResistance.Set (a.MagicResistance);
			FireResistance.Set (a.FireResistance);
			Gold.Set (a.Gold);
			Retribution.Set (a.Retribution);
			bleedChance.Set (a.bleedChance);
			bleedDamage.Set (a.bleedDamage);
			myBleed.Set (a.myBleed);
			myBleedDuration.Set (a.myBleedDuration);
			ArmorBreaker.Set (a.ArmorBreaker);
			DarkAura.Set (a.DarkAura);
			myFire .Set (a.myFire );
			myFireDuration .Set (a.myFireDuration);
			FireChance .Set (a.FireChance );
			FireDuration .Set (a.FireDuration );
		}

		/// <summary>
		/// Adds the Statistics' stats with this Statistics object's own set of stats.
		/// </summary>
		/// <param name="a">The Statistics object to get stats from (Value) to add to this Statistics'.</param>
		public void Add(Statistics a){
			//Add.
			health 			+= a.health;
			attack 			+= a.attack;
			defense			+= a.defense;
			attackSkill 	+= a.attackSkill;
			defenseSkill	+= a.defenseSkill;
			mana 			+= a.mana;
			evasionChance 	+= a.evasionChance;
			criticalChance	+= a.criticalChance;
			criticalDamage	+= a.criticalDamage;
			movementSpeed	+= a.movementSpeed;
			experienceYield += a.experienceYield;
			Strength 		+= a.Strength;
			Dexterity		+= a.Dexterity;
			Constitution	+= a.Constitution;
			Intelligence	+= a.Intelligence;
			Wisdom			+= a.Wisdom;
			Nutrition		+= a.Nutrition;
			poisonChance 	+= a.poisonChance;
			poisonDamage 	+= a.poisonDamage;
			curseChance 	+= a.curseChance;
			cursePower 		+= a.cursePower;
			magicChance 	+= a.magicChance;
			magicDamage 	+= a.magicDamage;
			drainDamage 	+= a.drainDamage;
			myPoison		+= a.myPoison;
			myPoisonDuration+= a.myPoisonDuration;
			myCurse			+= a.myCurse;
			myCurseDuration	+= a.myCurseDuration;
			CurseResistance += a.CurseResistance;
			PoisonResistance+= a.PoisonResistance;
			MagicResistance	+= a.MagicResistance;
			FireResistance	+= a.FireResistance;
			Gold			+= a.Gold;
			Retribution		+= a.Retribution;
			bleedChance		+= a.bleedChance;
			bleedDamage		+= a.bleedDamage;
			myBleed			+= a.myBleed;
			myBleedDuration	+= a.myBleedDuration;
			ArmorBreaker	+= a.ArmorBreaker;
			DarkAura		+= a.DarkAura;
			myFire 			+= a.myFire ;
			myFireDuration 	+= a.myFireDuration;
			FireChance 		+= a.FireChance ;
			FireDuration 	+= a.FireDuration ;

		}

		/// <summary>
		/// Serializes these Statistics for loading/saving.
		/// </summary>
		/// <param name="loadStyle">Load style.</param>
		public string Serialize(Framework.LoadStyle loadStyle){
			#if STRING_LOAD_USE_SERIALIZATION
			string ret = "";
			//Add the fields.
			ret += health.Serialize (loadStyle);
			ret += attack.Serialize (loadStyle);
			ret += defense.Serialize (loadStyle);
			ret += attackSkill.Serialize (loadStyle);
			ret += defenseSkill.Serialize (loadStyle);
			ret += mana.Serialize (loadStyle);
			ret += evasionChance.Serialize (loadStyle);
			ret += criticalChance.Serialize (loadStyle);
			ret += criticalDamage.Serialize (loadStyle);
			ret += movementSpeed.Serialize (loadStyle);
			ret += energy.Serialize (loadStyle);
			ret += experienceYield.Serialize (loadStyle);
			ret += Strength.Serialize (loadStyle);
			ret += Dexterity.Serialize (loadStyle);
			ret += Constitution.Serialize (loadStyle);
			ret += Intelligence.Serialize (loadStyle);
			ret += Wisdom.Serialize (loadStyle);
			ret += Nutrition.Serialize (loadStyle);
			ret += poisonChance.Serialize (loadStyle);
			ret += poisonDamage.Serialize (loadStyle);
			ret += curseChance.Serialize (loadStyle);
			ret += cursePower.Serialize (loadStyle);
			ret += magicChance.Serialize (loadStyle);
			ret += magicDamage.Serialize (loadStyle);
			ret += drainDamage.Serialize (loadStyle);
			ret += myPoison.Serialize (loadStyle);
			ret += myPoisonDuration.Serialize (loadStyle);
			ret += myCurse.Serialize (loadStyle);
			ret += myCurseDuration.Serialize (loadStyle);
			ret += CurseResistance.Serialize (loadStyle);
			ret += PoisonResistance.Serialize (loadStyle);
			ret += MagicResistance.Serialize (loadStyle);
			ret += FireResistance.Serialize (loadStyle);
			ret += Gold.Serialize (loadStyle);
			ret += Retribution.Serialize (loadStyle);
			ret += bleedChance.Serialize (loadStyle);
			ret += bleedDamage.Serialize (loadStyle);
			ret += myBleed.Serialize (loadStyle);
			ret += myBleedDuration.Serialize (loadStyle);
			ret += ArmorBreaker.Serialize (loadStyle);
			ret += DarkAura.Serialize (loadStyle);
			ret += myFire .Serialize (loadStyle);
			ret += myFireDuration .Serialize (loadStyle);
			ret += FireChance .Serialize (loadStyle);
			ret += FireDuration .Serialize (loadStyle);
			ret += " | ";
			return(ret);
			#endif
		}

		/// <summary>
		/// Serializes these Statistics for loading/saving INVENTORY SAVE EDIT.
		/// </summary>
		/// <param name="loadStyle">Load style.</param>
		public string SerializeInv(Framework.LoadStyle loadStyle){
			#if STRING_LOAD_USE_SERIALIZATION
			string ret = "";
			//Add the fields.
			ret += health.Serialize (loadStyle);
			ret += attack.Serialize (loadStyle);
			ret += defense.Serialize (loadStyle);
			ret += attackSkill.Serialize (loadStyle);
			ret += defenseSkill.Serialize (loadStyle);
			ret += mana.Serialize (loadStyle);
			ret += evasionChance.Serialize (loadStyle);
			ret += criticalChance.Serialize (loadStyle);
			ret += criticalDamage.Serialize (loadStyle);
			ret += movementSpeed.Serialize (loadStyle);
			ret += energy.Serialize (loadStyle);
			ret += experienceYield.Serialize (loadStyle);
			ret += Strength.Serialize (loadStyle);
			ret += Dexterity.Serialize (loadStyle);
			ret += Constitution.Serialize (loadStyle);
			ret += Intelligence.Serialize (loadStyle);
			ret += Wisdom.Serialize (loadStyle);
			ret += Nutrition.Serialize (loadStyle);
			ret += poisonChance.Serialize (loadStyle);
			ret += poisonDamage.Serialize (loadStyle);
			ret += curseChance.Serialize (loadStyle);
			ret += cursePower.Serialize (loadStyle);
			ret += magicChance.Serialize (loadStyle);
			ret += magicDamage.Serialize (loadStyle);
			ret += drainDamage.Serialize (loadStyle);
			ret += myPoison.Serialize (loadStyle);
			ret += myPoisonDuration.Serialize (loadStyle);
			ret += myCurse.Serialize (loadStyle);
			ret += myCurseDuration.Serialize (loadStyle);
			ret += CurseResistance.Serialize (loadStyle);
			ret += PoisonResistance.Serialize (loadStyle);
			ret += MagicResistance.Serialize (loadStyle);
			ret += FireResistance.Serialize (loadStyle);
			ret += Gold.Serialize (loadStyle);
			ret += Retribution.Serialize (loadStyle);
			ret += bleedChance.Serialize (loadStyle);
			ret += bleedDamage.Serialize (loadStyle);
			ret += myBleed.Serialize (loadStyle);
			ret += myBleedDuration.Serialize (loadStyle);
			ret += ArmorBreaker.Serialize (loadStyle);
			ret += DarkAura.Serialize (loadStyle);
			ret += myFire .Serialize (loadStyle);
			ret += myFireDuration .Serialize (loadStyle);
			ret += FireChance .Serialize (loadStyle);
			ret += FireDuration .Serialize (loadStyle);
			ret += " $ ";
			return(ret);
			#endif
		}

		/// <summary>
		/// Deserializes a line from a file into these Statistics.
		/// </summary>
		/// <param name="loadStyle">Load style.</param>
		/// <param name="fileLine">File line.</param>
		public void Deserialize(Framework.LoadStyle loadStyle, string fileLine){
			#if STRING_LOAD_USE_SERIALIZATION
			string[] values = fileLine.Split(' ');
			int counter = 0;
			//Split into fields.
			health.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			attack.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			defense.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			attackSkill.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			defenseSkill.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			mana.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			evasionChance.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			criticalChance.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			criticalDamage.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			movementSpeed.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			energy.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			experienceYield.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			Strength.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			Dexterity.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			Constitution.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			Intelligence.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			Wisdom.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			Nutrition.Deserialize(loadStyle, values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++] + " " + values[counter++]);
			poisonChance.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			poisonDamage.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			curseChance.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			cursePower.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			magicChance.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			magicDamage.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			drainDamage.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			myPoison.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			myPoisonDuration.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			myCurse.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			myCurseDuration.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			CurseResistance.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			PoisonResistance.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			MagicResistance.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			FireResistance.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			Gold.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			Retribution.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			bleedChance.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			bleedDamage.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			myBleed.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			myBleedDuration.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			ArmorBreaker.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			DarkAura.Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			myFire .Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			myFireDuration .Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			FireChance .Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			FireDuration .Deserialize (loadStyle, values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++] + " " + values [counter++]);
			#endif
		}
	}
}
