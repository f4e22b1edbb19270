/*
 * Heals the owner by the potion's health value plus five per level of the active hero. It logs the
 * amount and spawns a floating "+amount" effect and a sound at the item.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Items/Consumables/Health Potion")]
	public class Life : Item
	{
		public override void OnUse()
		{
			base.OnUse();
			// Scales with Main.ActiveHero's level, not the owner's: a value of 20 at level 3 gives
			// 35.
			int temp = (int)(this.statistics.health.Current + Main.ActiveHero.experienceSystem.level * 5);
			this.owner.statistics.health.Modify (temp);
			ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["life"]+" Restored "+temp+" Hit Points!");
			GameObject vfX = GameData.Instance.MyEffect [9];
			string hpTXT = "+" + temp;
			vfX = GameObject.Instantiate (vfX, this.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0f,0f,0f)));
			vfX.GetComponentInChildren<ChangeText>().NewText("" + hpTXT);
			AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);

		}
}
}
