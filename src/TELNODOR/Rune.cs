/*
 * Holds one spell's data as a component and converts it to and from a pipe-delimited line of
 * fifteen fields, numbered 0 to 14, in fixed order. Enums are stored as integers and multipliers
 * with the invariant culture. The sprite is stored only by its asset name, which Deserialize loads
 * again from Resources under Sprites/RUNES.
 */
using System.Globalization;
using UnityEngine;

namespace TELNODOR {
	//Rune sono gli "spells" veri e propri
	public class Rune : MonoBehaviour
	{
		//Data
		public SpellNames Name;
		public string CastString;
		public Skills Type;
		public Runes ClassRune;
		public int ManaCost;
		public int TurnCost;
		public int Power;
		public int Duration;
		public bool isKnown;
		/// <summary>
		/// This must hold an assigned sprite before Serialize runs, because field 8 is written from
		/// its name.
		/// </summary>
		public Sprite SpellSprite;
		public int Range;
		public RuneTarget myTarget;
		public RuneRange myRange;
		public float multPower = 1;
		public float multDuration = 1;
		public attackElement myAttackElement;

		public string Serialize(){
			string newLine = string.Empty;
			//0
			newLine+=(int)Name+"|";
			//1
			newLine+=CastString+"|";
			//2
			newLine+=(int)Type+"|";
			//3
			newLine+=(int)ClassRune+"|";
			//4
			newLine+=ManaCost+"|";
			//5
			newLine+=TurnCost+"|";
			//6
			newLine+=Power+"|";
			//7
			newLine+=isKnown+"|";
			//8
			newLine+=SpellSprite.name+"|";
			//9
			newLine+=Duration+"|";
			//10
			newLine+=(int)myTarget+"|";
			//11
			newLine+=(int)myRange+"|";
			//12
			newLine+=multPower.ToString(CultureInfo.InvariantCulture)+"|";
			//13
			newLine+=multDuration.ToString(CultureInfo.InvariantCulture)+"|";
			//14
			newLine+=(int)myAttackElement+"|";
			
			return newLine;
		}

		public void Deserialize(string fileLine){
			// Unlike the dead-hero record, this has no length check, so the line must split into
			// at least fifteen pieces.
			string[] values = fileLine.Split('|');
			for(int i=0;i<values.Length;i++){
				values[i]=values[i].Trim();
			}
			//0
			Name=(SpellNames)Main.IntParseFast(values[0]);
			//1
			CastString=values[1];
			//2
			Type=(Skills)Main.IntParseFast(values[2]);
			//3
			ClassRune=(Runes)Main.IntParseFast(values[3]);
			//4
			ManaCost=Main.IntParseFast(values[4]);
			//5
			TurnCost=Main.IntParseFast(values[5]);
			//6
			Power=Main.IntParseFast(values[6]);
			//7
			if(values[7]=="True"){
				// Only the exact text "True", as bool.ToString writes it, marks the rune as known;
				// any other text marks it as unknown.
				isKnown=true;
			}else{
				isKnown=false;
			}
			//8
			SpellSprite=Resources.Load <Sprite>("Sprites/RUNES/"+values[8]);
			//9
			Duration=Main.IntParseFast(values[9]);
			//10
			myTarget=(RuneTarget)Main.IntParseFast(values[10]);
			//11
			myRange=(RuneRange)Main.IntParseFast(values[11]);
			//12
			multPower=  float.Parse(values[12], System.Globalization.CultureInfo.InvariantCulture);
			//13
			multDuration=  float.Parse(values[13], System.Globalization.CultureInfo.InvariantCulture);
			//14
			myAttackElement=(attackElement)Main.IntParseFast(values[14]);
		}
	}
}
