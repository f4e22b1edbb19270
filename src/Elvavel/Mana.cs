/*
 * Restores the owner's mana by the potion's mana value plus five per level of the active hero. It
 * logs the amount and spawns a floating "+amount" effect and a sound at the item.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Items/Consumables/Mana")]
	public class Mana : Item
	{
		public override void OnUse()
		{
			base.OnUse();
			// Scales with Main.ActiveHero's level, not the owner's: a value of 10 at level 4 gives
			// 30.
			int temp = (int)(this.statistics.mana.Current + Main.ActiveHero.experienceSystem.level * 5);
			this.owner.statistics.mana.Modify (temp);
			ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["mana"]+" Restored "+temp+" Mana Points!");
			GameObject vfX = GameData.Instance.MyEffect [10];
			string mpTXT = "+" + temp;
			vfX = GameObject.Instantiate (vfX, this.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0f,0f,0f)));
			vfX.GetComponentInChildren<ChangeText>().NewText("" + mpTXT);
			AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);

		}
}
}
