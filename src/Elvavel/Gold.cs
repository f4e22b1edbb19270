/*
 * Turns a gold pickup into a random amount added to the owner's gold. It also adds the amount to
 * an achievement total and shows a floating "+amount" effect and a sound at the item's position.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Items/Consumables/Health Potion")]
	public class Gold : Item
	{
		string goldTXT;
		public override void OnUse()
		{
			base.OnUse();
			// Draws between the item's Current and Max+1, then truncates to int, so Max itself can
			// be rolled.
			int temp = (int)(UnityEngine.Random.Range (this.statistics.Gold.Current, this.statistics.Gold.Max+1));
			this.owner.statistics.Gold.Modify (temp,temp);
			// The total at index 8 only grows here. Once it reaches 1000, flag 9 is set.
			Main.achievNumi [8] += temp;
			if (Main.achievNumi [8] >= 1000) {
				Main.achievUnlock [9] = true;
			}
			GameObject vfX = GameData.Instance.MyEffect [8];
			goldTXT = "+" + temp;
			vfX = GameObject.Instantiate (vfX, this.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0f,0f,0f)));
			vfX.GetComponentInChildren<ChangeText>().NewText("" + goldTXT);
			AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);

		}
}
}
