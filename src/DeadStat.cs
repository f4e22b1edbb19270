/*
 * Records one finished run of a dead hero and converts it to and from a single pipe-delimited text
 * line. Serialize writes seventeen fields in fixed order, numbered 0 to 16, and Deserialize reads
 * them back by the same positions, so the two methods must change together. Enums are stored as
 * their integer values.
 */
using System;
using System.Globalization;
using UnityEngine;

public class DeadStat : MonoBehaviour
{
	public string Name;
	public int Level;
	public TELNODOR.typeClass DeadClass;
	public TELNODOR.AffinityTitle DeadSubClass;
	public TELNODOR.SkillLevel SubClassLevel;
	public int DungeonLevel;
	public string MobName;
	public bool isNamed;
	public int NumKill;
	public float Score;

	public TELNODOR.MonsterDiff MonsterDiff;
	public TELNODOR.typeDeath DeathType;
	public TELNODOR.Divinity HeroDivinity;
	public TELNODOR.Runes HeroFirstRune;
	public TELNODOR.ExtraItem HeroExtraItem;
	public TELNODOR.Affinity HeroAffinity;
	public bool UseHunger;

	public string Serialize(){
		// Every field ends with '|', including the last one, so splitting a full line yields
		// eighteen pieces and the final piece is empty.
		string newLine = string.Empty;
		//0
		newLine+=Name+"|";
		//1
		newLine+=Level+"|";
		//2
		newLine+=(int)DeadClass+"|";
		//3
		newLine+=DungeonLevel+"|";
		//4
		newLine+=MobName+"|";
		//5
		newLine+=NumKill+"|";
		//6
		newLine+=Score.ToString(CultureInfo.InvariantCulture)+"|";
		//7
		newLine+=(int)DeadSubClass+"|";
		//8
		newLine+=(int)SubClassLevel+"|";
		//9
		newLine+=(int)MonsterDiff+"|";
		//10
		newLine+=(int)DeathType+"|";
		//11
		newLine+=(int)HeroDivinity+"|";
		//12
		newLine+=(int)HeroFirstRune+"|";
		//13
		newLine+=(int)HeroExtraItem+"|";
		//14
		newLine+=(int)HeroAffinity+"|";
		//15
		newLine+=UseHunger+"|";
		//16
		newLine+=isNamed+"|";

		return newLine;
	}

	public void Deserialize(string fileLine){
		// Score is written and parsed with the invariant culture, so 12.5 stays "12.5" under any
		// locale and never turns into "12,5".
		string[] values = fileLine.Split('|');
		for(int i=0;i<values.Length;i++){
			// Trimming removes spaces or a trailing newline from each piece, so the exact "True"
			// comparisons below still match.
			values[i]=values[i].Trim();
		}
		//0
		Name=values[0];
		//1
		Level=Main.IntParseFast(values[1]);
		//2
		DeadClass=(TELNODOR.typeClass)Main.IntParseFast(values[2]);
		//3
		DungeonLevel=Main.IntParseFast(values[3]);
		//4
		MobName=values[4];
		//5
		NumKill=Main.IntParseFast(values[5]);
		//6
		Score=  float.Parse(values[6], System.Globalization.CultureInfo.InvariantCulture);
		//7
		DeadSubClass=(TELNODOR.AffinityTitle)Main.IntParseFast(values[7]);
		//8
		SubClassLevel=(TELNODOR.SkillLevel)Main.IntParseFast(values[8]);
		// Fields 9 to 16 are read only when the line splits into more than ten pieces. For shorter
		// lines those fields keep whatever values they already had.
		if (values.Length>10){
			//9
			MonsterDiff=(TELNODOR.MonsterDiff)Main.IntParseFast(values[9]);
			//10
			DeathType=(TELNODOR.typeDeath)Main.IntParseFast(values[10]);
			//11
			HeroDivinity=(TELNODOR.Divinity)Main.IntParseFast(values[11]);
			//12
			HeroFirstRune=(TELNODOR.Runes)Main.IntParseFast(values[12]);
			//13
			HeroExtraItem=(TELNODOR.ExtraItem)Main.IntParseFast(values[13]);
			//14
			HeroAffinity=(TELNODOR.Affinity)Main.IntParseFast(values[14]);
			//15
			if(values[15]=="True"){
				// bool.ToString writes "True" or "False", and any text other than exactly "True"
				// reads back as false.
				UseHunger=true;
			}else{
				UseHunger=false;
			}
			//16
			if(values[16]=="True"){
				isNamed=true;
			}else{
				isNamed=false;
			}
		}
	}
}
