/*
 * Eats a food item: after the base use step, it adds the item's nutrition and health values to the
 * owner's stats and logs both amounts with their sprite tags.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Items/Consumables/FoodItem")]
	public class FoodItem : Item
	{
		public override void OnUse()
		{
			base.OnUse();
			this.owner.statistics.Nutrition.Modify (this.statistics.Nutrition.Current);
			this.owner.statistics.health.Modify (this.statistics.health.Current);
			ELVAVEL_UI.instance.messageBox.AddEntry ("Restored:  "+Main.TSprite["food"]+this.statistics.Nutrition.Current+"  "+Main.TSprite["life"]+this.statistics.health.Current);
			// Turns off the UI buff at slot 3 in two ways: its Buff component flag is cleared and
			// its GameObject is deactivated.
			ELVAVEL_UI.instance.Buffs [3].GetComponent<Buff> ().isOn = false;
			ELVAVEL_UI.instance.Buffs [3].SetActive (false);
		}
	}
}
