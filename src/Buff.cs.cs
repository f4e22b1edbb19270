/*
 * Tracks one timed status icon for the active hero and undoes its effect when it runs out. InitMe
 * records the type, turn count and strength, writes the two labels and, for most types, spawns an
 * effect object parented to Main.ActiveHero. OnActorTurnEnd is the per-turn tick: it counts down
 * and applies the Starving health loss. At zero it clears the hero stat, flag or attack element
 * tied to the type, hides the icon and destroys the spawned effect. StopIt ends a buff early by
 * running that tick once, and InitMe must run before any tick, since the tick reads the type and
 * duration it sets.
 */
using Elvavel;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

/// <summary>
/// Keeps only the turn count, strength and type of one buff; the bonus itself sits on
/// Main.ActiveHero's statistics or on Main.ActiveHeroStats, and this class only resets those values
/// when the buff expires.
/// </summary>
public class Buff : MonoBehaviour
{
	/// <summary>
	/// Prefab cloned by InitMe for the types that show an effect on the hero; the same prefab is
	/// used whatever the type, so the reference set on each icon decides what appears.
	/// </summary>
	[SerializeField]
	private GameObject BuffEffect;
	/// <summary>
	/// Turns left, decremented before the expiry check, so a value of N expires on the Nth tick.
	/// For Starving and Weak it can keep falling below zero, because those types hide only when
	/// nutrition allows.
	/// </summary>
	public int duration;
	/// <summary>
	/// Strength passed to InitMe; in this class it is used only to build the bonus label, e.g. 5
	/// becomes "+5" for Strength.
	/// </summary>
	public int power;
	/// <summary>
	/// Selects both the label format in InitMe and the cleanup branch in OnActorTurnEnd, so a new
	/// type needs a case in both switches.
	/// </summary>
	public TELNODOR.Buffs myType;
	[SerializeField]
	private Image myImage;
	/// <summary>
	/// Turn label, rewritten by InitMe and again on every tick.
	/// </summary>
	[SerializeField]
	private TextMeshProUGUI mydurationTXT;
	/// <summary>
	/// Bonus label, written only by InitMe and never updated by the tick.
	/// </summary>
	[SerializeField]
	private TextMeshProUGUI myBonusTXT;
	/// <summary>
	/// Set by InitMe and cleared by the type's expiry branch; Starving and Weak can leave it true
	/// after the count has passed zero.
	/// </summary>
	public bool isOn;
	/// <summary>
	/// Live clone of BuffEffect, parented to the hero so it moves with it. Deactivating this icon
	/// does not deactivate the clone, which is why each expiry branch for an effect-spawning type
	/// destroys it explicitly.
	/// </summary>
	private GameObject BuffEffectI;
	
	/// <summary>
	/// Does nothing; Unity creates the component and InitMe does all the setup.
	/// </summary>
	public Buff()
	{
		
	}
	
	/// <summary>
	/// Sets up the icon for a new buff. Fields are written first, then any earlier effect is
	/// destroyed, then the switch may spawn a new one, so calling this again on the same icon
	/// replaces the effect rather than stacking a second one. Only text and visuals change here; no
	/// hero stat is modified.
	/// </summary>
	public void InitMe(int newduration, TELNODOR.Buffs mynewType, int newpower)
	{
		// Concatenating with string.Empty turns the int into its text, e.g. 3 becomes "3".
		this.mydurationTXT.text = string.Empty + newduration;
		this.duration = newduration;
		this.myType = mynewType;
		this.power = newpower;
		this.isOn = true;
		// Removes the clone from an earlier InitMe call so each icon keeps at most one effect
		// attached to the hero.
		if (this.BuffEffectI != null)
		{
			UnityEngine.Object.Destroy(this.BuffEffectI);
		}
		// A type with no case here keeps whatever bonus text the label already had and spawns no
		// effect.
		switch (this.myType)
		{
		// Per-turn loss label: power 5 gives "-5/T". No effect is spawned for this type or for
		// Cursed, OnFire and Starving.
		case TELNODOR.Buffs.Poisoned:
			this.myBonusTXT.text = "-" + newpower + "/T";
			break;
		// Percent label: power 10 gives "-10%".
		case TELNODOR.Buffs.Cursed:
			this.myBonusTXT.text = "-" + newpower + "%";
			break;
		case TELNODOR.Buffs.OnFire:
			this.myBonusTXT.text = string.Empty + newpower;
			break;
		// Fixed "-1" matches the single health point taken on each tick in OnActorTurnEnd; power
		// is ignored. Every call for this type also sets entry 10 of Main.achievUnlock.
		case TELNODOR.Buffs.Starving:
			this.myBonusTXT.text = "-1";
			Main.achievUnlock[10] = true;
			break;
		case TELNODOR.Buffs.Divine_Armor:
			this.myBonusTXT.text = "+" + newpower;
			// Effect placed at the hero's x, 0.2 units below the hero's y, at z 0, with the
			// rotation built from the (-90, 0, 0) vector; every effect-spawning case below repeats
			// exactly this placement.
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			// Parenting makes the effect follow the hero; SetParent with one argument keeps the
			// world position just computed.
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Retribution:
			// No sign is added, so power 15 shows "15%".
			this.myBonusTXT.text = string.Empty + newpower + "%";
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Divine_Sword:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Angel_Strength:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Armor_Breaker:
			// Shown with a minus sign, as for Dark_Aura and Divine_Presence; power 4 gives "-4".
			this.myBonusTXT.text = "-" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Blood_Thirst:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Dark_Aura:
			this.myBonusTXT.text = "-" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Soul_Blade:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Evil_Eye:
			// Raw number without a sign, so power 2 shows "2".
			this.myBonusTXT.text = string.Empty + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Heat_Weapon:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Fire_Blade:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Bulls_Eye:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Elven_Bow:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Lucky_Shots:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Sylvan_Strength:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Wind_Shield:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Benediction:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Cure_Weakness:
			// The label carries its own prefix: power 20 gives "Resist +20%".
			this.myBonusTXT.text = "Resist +" + newpower + "%";
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Cells_Vibration:
			// Per-turn gain label: power 2 shows "+2/T".
			this.myBonusTXT.text = "+" + newpower + "/T";
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Protection_Bubble:
			// Label cleared; this type shows only the icon and the effect.
			this.myBonusTXT.text = string.Empty;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Air_Walk:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Poison_Weapon:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Shadow_Weapon:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Moon_Shadow:
			this.myBonusTXT.text = "+" + newpower + "%";
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Weakness:
			// Raw number with no effect spawned; a negative power would show its own minus sign,
			// e.g. -3 gives "-3".
			this.myBonusTXT.text = string.Empty + newpower;
			break;
		case TELNODOR.Buffs.Strength:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Weak:
			// Fixed "-20%" whatever power is, and no effect is spawned.
			this.myBonusTXT.text = "-20%";
			break;
		case TELNODOR.Buffs.Sleeping:
			// Shows the hero's lifeRegen cast to int, so 3.7 appears as 3, followed by the food
			// sprite from Main.TSprite. The value is read once here; later ticks do not refresh
			// it.
			this.myBonusTXT.text = string.Concat(new object[]
			{
				"+",
				(int)Main.ActiveHeroStats.lifeRegen,
				"/T ",
				Main.TSprite["food"],
				"-32/T"
			});
			break;
		case TELNODOR.Buffs.Running:
			// Fixed label; power is not used and no effect is spawned.
			this.myBonusTXT.text = "X2 " + Main.TSprite["food"] + "-32/T";
			break;
		case TELNODOR.Buffs.Bleeding:
			this.myBonusTXT.text = string.Empty + newpower;
			break;
		case TELNODOR.Buffs.Dark_Repulsor:
			// The text is cleared after the effect is spawned; the order does not change the
			// result.
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			this.myBonusTXT.text = string.Empty;
			break;
		case TELNODOR.Buffs.Bone_Armor:
			this.myBonusTXT.text = string.Empty + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Peace:
			this.myBonusTXT.text = string.Empty + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Chaotic_Force:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Hide_In_Shadow:
			this.myBonusTXT.text = string.Empty;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Larceny:
			// No sign, so power 10 shows "10%".
			this.myBonusTXT.text = string.Empty + newpower + "%";
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Elven_Speed:
			this.myBonusTXT.text = "+" + newpower + "%";
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Poisonous_Leaf:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Ice_Arrows:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Divine_Presence:
			this.myBonusTXT.text = "-" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Turn_Undead:
			// Two numbers are built from power: power 10 gives "-10% ", then the curse sprite,
			// then "40%" from 30 + power.
			this.myBonusTXT.text = string.Concat(new object[]
			{
				"-",
				newpower,
				"% ",
				Main.TSprite["curse"],
				30 + newpower,
				"%"
			});
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Entropic_Balance:
			// Four element sprites followed by the bonus: power 25 gives the sprites then " +25%".
			this.myBonusTXT.text = string.Empty + Main.TSprite["curse"] + Main.TSprite["poison"] + Main.TSprite["magic"] + Main.TSprite["fire"] + " +" + newpower + "%";
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Mirror_Image:
			this.myBonusTXT.text = string.Empty + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Blockade:
			this.myBonusTXT.text = "+" + newpower;
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		case TELNODOR.Buffs.Haste:
			this.myBonusTXT.text = "+" + newpower + "%";
			this.BuffEffectI = UnityEngine.Object.Instantiate<GameObject>(this.BuffEffect, new Vector3(Main.ActiveHero.gameObject.transform.position.x, Main.ActiveHero.gameObject.transform.position.y - 0.2f, 0f), Quaternion.EulerRotation(new Vector3(-90f, 0f, 0f)));
			this.BuffEffectI.transform.SetParent(Main.ActiveHero.gameObject.transform);
			break;
		}
	}
	
	/// <summary>
	/// Ends a buff at once instead of waiting: with duration 1, the decrement in OnActorTurnEnd
	/// reaches 0 and the type's cleanup runs in the same call. For Starving the tick still takes
	/// its one health point first, and Starving and Weak still hide only when nutrition allows.
	/// </summary>
	public void StopIt()
	{
		duration = 1;
		OnActorTurnEnd();
	}
	
	/// <summary>
	/// Called once per turn end. The order is decrement, refresh the turn label, apply per-turn
	/// damage, then check for expiry; a buff started with duration 3 shows 2, 1 and 0, and is
	/// cleaned up on the third call.
	/// </summary>
	public void OnActorTurnEnd()
	{
		this.duration--;
		this.mydurationTXT.text = string.Empty + this.duration;
		// Poisoned, Cursed and OnFire have empty cases, so their per-turn damage is not applied in
		// this method; only Starving acts here.
		switch (this.myType)
		{
		case TELNODOR.Buffs.Poisoned:
			break;
		case TELNODOR.Buffs.Cursed:
			break;
		case TELNODOR.Buffs.OnFire:
			break;
		case TELNODOR.Buffs.Starving:
			// Costs the hero one health point on each tick while Main.ActiveHero.isActive,
			// including the tick on which the buff expires.
			if (Main.ActiveHero.isActive)
			{
				Main.ActiveHero.statistics.health.Modify(-1f);
				ELVAVEL_UI.instance.ShowDamage(Main.ActiveHero.gameObject, true, 1);
				// The death check reads the total statistics rather than the raw value just
				// changed; at 0 or below, the Main kill fields are filled before OnDeath is
				// called.
				if (Main.ActiveHero.GetTotalStatistics().health.Current <= 0f)
				{
					Main.KillingMob = "KillingEffect";
					Main.KillingEffect = "Starvation";
					Main.KillingMobNamed = true;
					Main.ActiveHero.OnDeath(Main.ActiveHero, ELVAVEL_UI.instance.KillingEffect);
				}
				// Refreshes the display whether or not the hero died.
				ELVAVEL_UI.instance.UpdateUI();
			}
			break;
		}
		// Uses <= rather than == so that an icon left running past zero, as Starving and Weak can
		// be, runs its branch again on every later tick.
		if (this.duration <= 0)
		{
			// Called for every type that reaches zero, including types whose branch below leaves
			// the icon on and types that have no branch at all.
			ELVAVEL_UI.instance.HideInfoBuff();
			switch (this.myType)
			{
			case TELNODOR.Buffs.Poisoned:
				// The damage-over-time types clear their flag and zero both the amount and
				// duration stats, then call ChangeFace; among the expiry branches only these four
				// and Running call it.
				Main.ActiveHero.isPoisoned = false;
				Main.ActiveHero.statistics.myPoison.Set(0f, 0f);
				Main.ActiveHero.statistics.myPoisonDuration.Set(0f, 0f);
				ELVAVEL_UI.instance.ChangeFace();
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				break;
			case TELNODOR.Buffs.Bleeding:
				Main.ActiveHero.isBleeding = false;
				Main.ActiveHero.statistics.myBleed.Set(0f, 0f);
				Main.ActiveHero.statistics.myBleedDuration.Set(0f, 0f);
				ELVAVEL_UI.instance.ChangeFace();
				this.isOn = false;
                // The bleed and fire objects are held by ELVAVEL_UI, not by this icon, which is why
                // they are checked and destroyed through ELVAVEL_UI here rather than through
                // BuffEffectI.
                if (ELVAVEL_UI.instance.myBleedEffect != null)
                {
                    UnityEngine.Object.Destroy(ELVAVEL_UI.instance.myBleedEffect);
                }
                this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				break;
			case TELNODOR.Buffs.OnFire:
				Main.ActiveHero.isOnFire = false;
				Main.ActiveHero.statistics.myFire.Set(0f, 0f);
				Main.ActiveHero.statistics.myFireDuration.Set(0f, 0f);
				ELVAVEL_UI.instance.ChangeFace();
				this.isOn = false;
                if (ELVAVEL_UI.instance.myFireEffect != null)
                {
                    UnityEngine.Object.Destroy(ELVAVEL_UI.instance.myFireEffect);
                }
                this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				break;
			case TELNODOR.Buffs.Cursed:
				Main.ActiveHero.isCursed = false;
				Main.ActiveHero.statistics.myCurse.Set(0f, 0f);
				Main.ActiveHero.statistics.myCurseDuration.Set(0f, 0f);
				ELVAVEL_UI.instance.ChangeFace();
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				break;
			case TELNODOR.Buffs.Starving:
				// Stays on while Nutrition is 0, so duration keeps falling below zero and this
				// check repeats each turn. Nutrition above 0 hides the icon, but hungryPenalty is
				// cleared only from 250 up, e.g. 100 hides the icon and keeps the penalty.
				if (Main.ActiveHero.statistics.Nutrition.Current > 0f)
				{
					this.isOn = false;
					if (Main.ActiveHero.statistics.Nutrition.Current >= 250f)
					{
						Main.hungryPenalty = 0f;
					}
					this.gameObject.SetActive(false);
				}
				ELVAVEL_UI.instance.UpdateUI();
				break;
			case TELNODOR.Buffs.Weak:
				// Needs Nutrition of at least 250 both to hide and to clear hungryPenalty; below
				// that the icon stays on and the check repeats next turn.
				if (Main.ActiveHero.statistics.Nutrition.Current >= 250f)
				{
					this.isOn = false;
					Main.hungryPenalty = 0f;
					this.gameObject.SetActive(false);
				}
				ELVAVEL_UI.instance.UpdateUI();
				break;
			case TELNODOR.Buffs.Divine_Armor:
				// Common expiry pattern: reset the buff part of the stat with SetBuff(0f), switch
				// the icon off, refresh the UI, destroy the spawned effect. SetBuff is given 0
				// rather than minus power, so the stored power plays no part in the reset.
				Main.ActiveHero.statistics.defense.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Retribution:
				Main.ActiveHero.statistics.Retribution.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Divine_Sword:
				Main.ActiveHero.statistics.magicDamage.SetBuff(0f);
				Main.ActiveHero.statistics.magicChance.SetBuff(0f);
				// Restores the attack element to the main-hand weapon's element if one is
				// equipped, otherwise to Basic.
				if (Main.ActiveHero.inventory.mainHand != null)
				{
					Main.ActiveHero.AttackElement = Main.ActiveHero.inventory.mainHand.AttackElement;
				}
				else
				{
					Main.ActiveHero.AttackElement = TELNODOR.attackElement.Basic;
				}
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Angel_Strength:
				Main.ActiveHero.statistics.attack.SetBuff(0f);
				Main.ActiveHero.statistics.Strength.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				// CalcModifiedStats runs before UpdateUI so the recalculated values are the ones
				// drawn; the other Strength and Bone_Armor branches follow the same order.
				ELVAVEL_UI.instance.CalcModifiedStats();
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Armor_Breaker:
				Main.ActiveHero.statistics.ArmorBreaker.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Blood_Thirst:
				// Both the chance and damage parts of bleeding are reset together.
				Main.ActiveHero.statistics.bleedChance.SetBuff(0f);
				Main.ActiveHero.statistics.bleedDamage.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Dark_Aura:
				Main.ActiveHero.statistics.DarkAura.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Soul_Blade:
				// Resets drainDamage, then restores the element from the main hand the same way as
				// Divine_Sword.
				Main.ActiveHero.statistics.drainDamage.SetBuff(0f);
				if (Main.ActiveHero.inventory.mainHand != null)
				{
					Main.ActiveHero.AttackElement = Main.ActiveHero.inventory.mainHand.AttackElement;
				}
				else
				{
					Main.ActiveHero.AttackElement = TELNODOR.attackElement.Basic;
				}
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Evil_Eye:
				// Clears a plain field on Main.ActiveHeroStats instead of a statistic with a buff
				// part; several later types do the same.
				Main.ActiveHeroStats.EvilEye = 0;
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Heat_Weapon:
				// Here isOn and SetActive come before the stat reset; within one call this order
				// does not change the outcome.
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.attack.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Fire_Blade:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.magicDamage.SetBuff(0f);
				Main.ActiveHero.statistics.magicChance.SetBuff(0f);
				
				if (Main.ActiveHero.inventory.mainHand != null)
				{
					Main.ActiveHero.AttackElement = Main.ActiveHero.inventory.mainHand.AttackElement;
				}
				else
				{
					Main.ActiveHero.AttackElement = TELNODOR.attackElement.Basic;
				}
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Bulls_Eye:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.attackSkill.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Elven_Bow:
				this.isOn = false;
				this.gameObject.SetActive(false);
				// Ends InfiniteArrow and restores the element from the ranged slot rather than the
				// main hand, falling back to Basic.
				Main.ActiveHeroStats.InfiniteArrow = false;
				if (Main.ActiveHero.inventory.ranged != null)
				{
					Main.ActiveHero.AttackElement = Main.ActiveHero.inventory.ranged.AttackElement;
				}
				else
				{
					Main.ActiveHero.AttackElement = TELNODOR.attackElement.Basic;
				}
				Main.ActiveHero.statistics.magicDamage.SetBuff(0f);
				Main.ActiveHero.statistics.magicChance.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Lucky_Shots:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.criticalChance.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Sylvan_Strength:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.Strength.SetBuff(0f);
				ELVAVEL_UI.instance.CalcModifiedStats();
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Wind_Shield:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.defense.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Benediction:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.defenseSkill.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Cure_Weakness:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.CurseResistance.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Cells_Vibration:
				this.isOn = false;
				this.gameObject.SetActive(false);
				// Sets BonusRegen back to 0 on Main.ActiveHeroStats.
				Main.ActiveHeroStats.BonusRegen = 0;
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Protection_Bubble:
				this.isOn = false;
				this.gameObject.SetActive(false);
				// Turns the ProtectionBubble flag off; this type showed no number in its label.
				Main.ActiveHeroStats.ProtectionBubble = false;
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Air_Walk:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.movementSpeed.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Poison_Weapon:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.poisonChance.SetBuff(0f);
				Main.ActiveHero.statistics.poisonDamage.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Shadow_Weapon:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.magicChance.SetBuff(0f);
				Main.ActiveHero.statistics.magicDamage.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Moon_Shadow:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.criticalChance.SetBuff(0f);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Weakness:
				this.isOn = false;
				this.gameObject.SetActive(false);
				// Resets the same Strength buff part as the Strength, Sylvan_Strength and
				// Chaotic_Force branches.
				Main.ActiveHero.statistics.Strength.SetBuff(0f);
				ELVAVEL_UI.instance.CalcModifiedStats();
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Strength:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.Strength.SetBuff(0f);
				ELVAVEL_UI.instance.CalcModifiedStats();
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Running:
				// Resets the movementSpeed buff part and ends the run through the hero's AI_Player
				// component before changing the face and hiding the icon.
				Main.ActiveHero.statistics.movementSpeed.SetBuff(0f);
				Main.ActiveHero.gameObject.GetComponent<AI_Player>().EndRun();
				ELVAVEL_UI.instance.ChangeFace();
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Dark_Repulsor:
				Main.ActiveHeroStats.DarkRepulsor = false;
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Bone_Armor:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.defense.SetBuff(0f);
				ELVAVEL_UI.instance.CalcModifiedStats();
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Peace:
				Main.ActiveHeroStats.Peace = false;
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Chaotic_Force:
				this.isOn = false;
				this.gameObject.SetActive(false);
				Main.ActiveHero.statistics.Strength.SetBuff(0f);
				ELVAVEL_UI.instance.CalcModifiedStats();
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Hide_In_Shadow:
				Main.ActiveHeroStats.Peace = false;
				// Restores the first sprite renderer on the hero's MapObject to white.
				Main.ActiveHero.GetComponent<MapObject>().spriteRendererRef[0].color = Color.white;
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Larceny:
				Main.ActiveHeroStats.Larceny = 0;
				// Larceny also restores the first sprite renderer's color to white, besides
				// zeroing its field.
				Main.ActiveHero.GetComponent<MapObject>().spriteRendererRef[0].color = Color.white;
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Elven_Speed:
				// Clears both the ElvenSpeed flag and the movementSpeed buff part.
				Main.ActiveHeroStats.ElvenSpeed = false;
				Main.ActiveHero.statistics.movementSpeed.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Poisonous_Leaf:
				Main.ActiveHero.statistics.poisonChance.SetBuff(0f);
				Main.ActiveHero.statistics.poisonDamage.SetBuff(0f);
				// Restores the element from the ranged slot, falling back to Basic, after
				// resetting both poison stats.
				if (Main.ActiveHero.inventory.ranged != null)
				{
					Main.ActiveHero.AttackElement = Main.ActiveHero.inventory.ranged.AttackElement;
				}
				else
				{
					Main.ActiveHero.AttackElement = TELNODOR.attackElement.Basic;
				}
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Ice_Arrows:
				// Zeroes IceArrows and resets both magic stats.
				Main.ActiveHeroStats.IceArrows = 0;
				Main.ActiveHero.statistics.magicDamage.SetBuff(0f);
				Main.ActiveHero.statistics.magicChance.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Divine_Presence:
				Main.ActiveHeroStats.DivinePresence = 0;
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Turn_Undead:
				// Clears both curse stats and the TurnUndead field, matching the two numbers its
				// label showed.
				Main.ActiveHero.statistics.curseChance.SetBuff(0f);
				Main.ActiveHero.statistics.cursePower.SetBuff(0f);
				Main.ActiveHeroStats.TurnUndead = 0;
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Entropic_Balance:
				// Resets the resistance buff of all four elements whose sprites appeared in its
				// label.
				Main.ActiveHero.statistics.CurseResistance.SetBuff(0f);
				Main.ActiveHero.statistics.PoisonResistance.SetBuff(0f);
				Main.ActiveHero.statistics.FireResistance.SetBuff(0f);
				Main.ActiveHero.statistics.MagicResistance.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Mirror_Image:
				Main.ActiveHeroStats.MirrorImage = 0;
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(this.BuffEffectI);
				break;
			case TELNODOR.Buffs.Blockade:
				Main.ActiveHero.statistics.defenseSkill.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(BuffEffectI);
				break;
			case TELNODOR.Buffs.Haste:
				// Clears both the Haste field and the movementSpeed buff part.
				Main.ActiveHeroStats.Haste = 0;
				Main.ActiveHero.statistics.movementSpeed.SetBuff(0f);
				this.isOn = false;
				this.gameObject.SetActive(false);
				ELVAVEL_UI.instance.UpdateUI();
				UnityEngine.Object.Destroy(BuffEffectI);
				break;
			}
		}

	}
}
